namespace PrilaDex.Common.Localization
{
    /// <summary>
    /// Stałe listy wykresów: the name of the folder that holds every chart (choosing it shows the whole list) and
    /// the field of the list that a folder filters on.
    /// </summary>
    public static class StaleLista
    {
        public const string NazwaRoota = "Wszystkie";

        public const string Grupowanie = "GroupName";
    }
}
