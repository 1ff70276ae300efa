/*
 * Reads single values from the install.ini file in the application's running path through the
 * Windows GetPrivateProfileString function. The file path is fixed when the object is built, so
 * AppSymbols.APP_RUNING_PATH must be set before construction.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace PrilaDex.EDK.Activation
{
    /// <summary>
    /// Służy do każdorazowego odczytu wartości zawartych w dowolnym pliku *.ini,
    /// </summary>
    public class InstallIni
    {
        // Deklaracja funkcji systemowej
        [DllImport("KERNEL32.DLL")]
        private static extern int GetPrivateProfileString(String lpAppName,
            String lpKeyName, String lpString, StringBuilder lpReturnedString, int nSize, String lpFileName);

        private string iniFile;

        /// <summary>
        /// Tworzy nowe wystąpienie klasy dla pliku install.ini.
        /// </summary>
        public InstallIni()
        {
            // With an empty running path, Path.Combine gives just the file name, and
            // GetPrivateProfileString then looks for it in the Windows directory rather than the
            // current folder.
            iniFile = Path.Combine(AppSymbols.APP_RUNING_PATH, "install.ini");
        }

        /// <summary>
        /// Zwaraca dowolny klucz z poszczególnych sekcji pliku *.ini
        /// </summary>
        /// <param name="section">sekcja w pliku *.ini (np.: Serial Number)</param>
        /// <param name="key">klucz w sekcji (np.: Prefix)</param>
        public string GetProfileString(string section, string key)
        {
            // The buffer holds 255 characters including the terminating null, so longer values are
            // cut to 254. A missing file, section or key yields the empty default.
            StringBuilder szBuf = new StringBuilder(255);
            GetPrivateProfileString(section, key, "", szBuf, 255, iniFile);
            return szBuf.ToString();
        }
    }
}
