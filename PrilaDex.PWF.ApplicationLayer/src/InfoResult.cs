namespace PrilaDex.PWF.ApplicationLayer
{
    /// <summary>
    /// Answer to the host's question (e.g. whether the session may close).
    /// </summary>
    public class InfoResult
    {
        public bool Result { get; set; }
    }
}
