/*
 * Holds the application's fixed identity strings, which are set once in the static constructor,
 * and two settable properties. The running path starts empty and is filled later by the activation
 * code, either from the registry or from the entry assembly's folder. The file version is read
 * from this assembly's own file when the type loads. Other classes read these values to configure
 * the licensing component and to find install.ini.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace PrilaDex.EDK.Activation
{
    /// <summary>
    /// Definiuje ciągi znaków wejściowych dla aplikacji.
    /// </summary>
    public class AppSymbols
    {
        /// <summary>
        /// Zwraca nazwę programu.
        /// </summary>
        public static readonly string APP_NAME;
        /// <summary>
        /// Zwraca przedrostek nazwy programu.
        /// </summary>
        public static readonly string APP_PREFIX;
        /// <summary>
        /// Zwraca wersję danej aplikacji.
        /// </summary>
        public static readonly string APP_VERSION;
        /// <summary>
        /// Zwraca nazwę pliku wykonywalnego dla danej aplikacji.
        /// </summary>
        public static readonly string APP_EXEFILE;
        /// <summary>
        /// Zwraca nazwę programu wykonywalnego dla danej aplikacji.
        /// </summary>
        public static readonly string APP_EXENAME;
        /// <summary>
        /// Zwraca nazwę katalogu aplikacji.
        /// </summary>
        public static readonly string APP_DIR;
        /// <summary>
        /// Zwraca nazwę aplikacji w wersji DEMO, jej numer seryjny i kod aktywujący do eDeklaracji.
        /// </summary>
        public static readonly string APP_DEMO;

        /// <summary>
        /// Starts empty. EDKSecurObject.ReadConfiguration fills it only while it is still null or
        /// empty, so a value that any caller set earlier is kept.
        /// </summary>
        public static string APP_RUNING_PATH { get; set; }
        /// <summary>
        ///  Wersja pliku bieżącego zestawu.
        /// </summary>
        public static string APP_VERFILE { get; set; }

        /// <summary>
        /// Wykonuje inicjalizację statycznych obiektów klasy.
        /// </summary>
        static AppSymbols()
        {
            APP_NAME = "Lorvomex e-Deklaracje";
            APP_PREFIX = "EDK210";
            APP_VERSION = "2023.0";
            APP_EXEFILE = "EDK.exe";
            APP_EXENAME = "EDK";
            APP_DIR = "EDK";
            // Holds a serial number and an activation code joined by a single backslash, which is
            // the shape EDKSecurObject.SerialSegment splits.
            APP_DEMO = @"EDK210-00000\DEMO-ACTIVATION-CODE-PLACEHOLDER";
            // Setting it here to empty is what makes the first ReadConfiguration call look the
            // install directory up.
            APP_RUNING_PATH = String.Empty;

            // Reads the version resource of the file this assembly was loaded from.
            // ReadConfiguration later parses the string with Version, so it must be dotted and
            // numeric, such as 2023.0.1.5.
            FileVersionInfo info = FileVersionInfo.GetVersionInfo(typeof(AppSymbols).Assembly.Location);
            APP_VERFILE = info.FileVersion;
        }
    }
}
