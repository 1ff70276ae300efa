/*
 * Builds drive web addresses by appending fixed relative paths to EnvironmentParams.ServerUrl on
 * every read, so a changed server URL applies to the next call. Help is the only absolute address,
 * and it does not depend on the server.
 */
namespace PrilaDex.PWF.Defs
{
    public class SDriveLinks
    {
        private static string registration_with_sage_ID = "/mc/registration?opco=poland&lang=pl";
        private static string registration_without_sage_ID = "/mc/signup?opco=poland&lang=pl";
        /// <summary>
        /// login and managment_center hold the same path, so Login and MangmentCenter return the
        /// same address.
        /// </summary>
        private static string login = "/mc?opco=poland&lang=pl";
        private static string managment_center = "/mc?opco=poland&lang=pl";

        private static string help = "http://support.example/pomoc/drive";

        /// <summary>
        /// Signup appends registration_without_sage_ID and Register appends
        /// registration_with_sage_ID; both start from the current server URL.
        /// </summary>
        public static string Signup
        {
            get { return EnvironmentParams.ServerUrl + SDriveLinks.registration_without_sage_ID; }
        }
        public static string Register
        {
            get { return EnvironmentParams.ServerUrl + SDriveLinks.registration_with_sage_ID; }
        }
        public static string Login
        {
            get { return EnvironmentParams.ServerUrl + SDriveLinks.login; }
        }
        public static string MangmentCenter
        {
            get { return EnvironmentParams.ServerUrl + SDriveLinks.managment_center; }
        }

        public static string Help
        {
            get { return SDriveLinks.help; }
        }
    }
}
