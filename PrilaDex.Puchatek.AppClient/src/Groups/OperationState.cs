namespace PrilaDex.Puchatek.AppClient.Groups
{
    // Obsługiwane operacje na danych. Tworzenie, usuwanie, nie wykonanie operacji.
    public enum OperationState
    {
        /// <summary>
        /// Numeric values are fixed explicitly, so reordering members keeps their meaning.
        /// </summary>
        DELETE = 0,
        ADD = 1,
        STAY = 2
    }
}
