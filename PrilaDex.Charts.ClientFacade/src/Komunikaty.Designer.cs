namespace PrilaDex.Charts.ClientFacade
{
    /// <summary>The facade's messages (Komunikaty.resx).</summary>
    internal class Komunikaty
    {
        static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("PrilaDex.Charts.ClientFacade.Komunikaty", typeof(Komunikaty).Assembly);
                return resourceMan;
            }
        }

        internal static string BrakRejZdarzObslugiWykonaniaWykresow { get { return ResourceManager.GetString("BrakRejZdarzObslugiWykonaniaWykresow"); } }
        internal static string BrakRejZdarzObslugiWykonaniaWykresowDlaWszystkichWKart { get { return ResourceManager.GetString("BrakRejZdarzObslugiWykonaniaWykresowDlaWszystkichWKart"); } }
        internal static string BrakZarejZdarzObslugZapisLubBrakDanychZapisu { get { return ResourceManager.GetString("BrakZarejZdarzObslugZapisLubBrakDanychZapisu"); } }
        internal static string BrakZarejZdarzObslugZapisLubNieprawidGUIDOkreslZesta { get { return ResourceManager.GetString("BrakZarejZdarzObslugZapisLubNieprawidGUIDOkreslZesta"); } }
        internal static string ListaWykresow { get { return ResourceManager.GetString("ListaWykresow"); } }
        internal static string NieMaNicWPivocieBrakDataSet { get { return ResourceManager.GetString("NieMaNicWPivocieBrakDataSet"); } }
        internal static string NieMaNicWPivocieDataSetPusty { get { return ResourceManager.GetString("NieMaNicWPivocieDataSetPusty"); } }
    }
}
