/*
 * Keeps per-session settings that the constructors fill in: user and licence details, application
 * line and version names, GenerateAllFields and two button visibility flags. Both constructors set
 * WidocznyPrzyciskWykonaj to true and WidocznyPrzyciskWykonajDlaZaznaczonych to false. IsDialog is
 * never set by them, so it starts as false.
 */
namespace PrilaDex.Charts
{
    /// <summary>
    /// Przechowuje dane o sesji aplikacji 
    /// IsSuperUser - zawiera informację czy jest to super użytkownik
    /// UserFullName - zawiera pełną nazwę użytkownika
    /// LicenseType - zawiera typ licencji 
    /// </summary>
    public class AppSessionData
    {
        /// <summary>
        /// Sets only the user flag and defaults, so UserFullName, LicenseType, ShortFirmName,
        /// AppLineName and AppVerName stay null.
        /// </summary>
        public AppSessionData(bool isSuperUser)
        {
            IsSuperUser = isSuperUser;
            GenerateAllFields = false;
            WidocznyPrzyciskWykonaj = true;
            WidocznyPrzyciskWykonajDlaZaznaczonych = false;
        }

        /// <summary>
        /// Passes false for generateAllFields to the full constructor.
        /// </summary>
        public AppSessionData(bool isSuperUser, string userFullName, string licenseType, string shortFirmName, string appLineName, string appVerName)
            : this(isSuperUser, userFullName, licenseType, shortFirmName, appLineName, appVerName, false)
        {
        }

        public AppSessionData(bool isSuperUser, string userFullName, string licenseType, string shortFirmName, string appLineName, string appVerName, bool generateAllFields)
        {
            IsSuperUser = isSuperUser;
            UserFullName = userFullName;
            LicenseType = licenseType;
            ShortFirmName = shortFirmName;
            AppLineName = appLineName;
            AppVerName = appVerName;
            GenerateAllFields = generateAllFields;
            WidocznyPrzyciskWykonaj = true;
            WidocznyPrzyciskWykonajDlaZaznaczonych = false;
        }

        public bool WidocznyPrzyciskWykonaj { get; set; }

        public bool WidocznyPrzyciskWykonajDlaZaznaczonych { get; set;}

        /// <summary>
        /// No constructor assigns this, so it stays false until set from outside.
        /// </summary>
        public bool IsDialog { get; set; }

        public bool IsSuperUser { get; set; }

        public string UserFullName {get; set; }

        /// <summary>
        /// Typ licencji: Handlowe, Profit, ERP, Rachmistrz
        /// </summary>
        public string LicenseType { get; set; }

        public string ShortFirmName { get; set; }

        public bool GenerateAllFields { get; set;}

        public string AppLineName { get; set;}

        public string AppVerName { get; set;}

        public string AppFullName
        {
            get
            {
                // string.Format prints null arguments as empty text, so AppLineName "X" and
                // AppVerName "2" give "X 2", while two nulls give a single space.
                return string.Format("{0} {1}", AppLineName, AppVerName);
            }
        }
    }
}
