/*
 * Configures the licensing component this class inherits from. Initialize first finds the install
 * directory and the serial number with its activation code, then subscribes to the component's
 * events, copies the application identity into it, creates local registration data if there is
 * none and loads it. The install directory is cached in AppSymbols.APP_RUNING_PATH, which
 * InstallIni also reads, so ReadConfiguration must run before any install.ini lookup. Failures are
 * collected into result objects, and two licence error codes are first raised as an exception and
 * then caught by Initialize.
 */
using PrilaDex.EDK.Definition;
using PrilaDex.EDK.Service.File;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace PrilaDex.EDK.Activation
{
    /// <summary>
    /// Wrapper object for component implementations.
    /// </summary>
    public class EDKSecurObject : LocalSecur
    {
        /// <summary>
        /// Both fields are filled by ReadConfiguration and copied into the component by
        /// LoadAndInitializeLocalSecur, so those two calls must run in that order.
        /// </summary>
        private string serialNumber;
        private string activationCode;

        /// <summary>
        /// Initializes new instance of this class but does nothing.
        /// </summary>
        public EDKSecurObject()
        { }

        /// <summary>
        /// Initializes the object. The result of the initialization is returned by the reutn value.
        /// </summary>
        public IResult Initialize()
        {
            var result = new SResult(SecureRes.InitializeSecure);
            try
            {
                // ReadConfiguration runs first because the load step copies its serialNumber and
                // activationCode fields into the component.
                Result.Verify(ReadConfiguration());

                Result.Verify(LoadAndInitializeLocalSecur());
            }
            catch (Exception ex)
            {
                // Anything thrown by either step ends up in the returned result instead of
                // propagating to the caller. This includes the time-limit exception raised by
                // LoadAndInitializeLocalSecur.
                result.Add(ex);
            }
            return result;
        }

        /// <summary>
        /// Function takes serial number and activation code from INI file.
        /// </summary>
        private IResult ReadConfiguration()
        {
            var result = new SResult(SecureRes.ReadConfiguration);
            try
            {
                //Potrzebna do poprawnego działania architektury 64-bitowej
                if (String.IsNullOrEmpty(AppSymbols.APP_RUNING_PATH))
                {
                    string wow6432node = string.Empty;

                    // On a 64-bit system the path goes through the Wow6432Node branch, where
                    // settings for 32-bit programs are kept.
                    if (Environment.Is64BitOperatingSystem)
                        wow6432node = @"\Wow6432Node";

                    var vers = new Version(AppSymbols.APP_VERFILE);

                    // Only the major and minor parts of the file version are used. For example,
                    // version 2023.0.1.5 gives a key ending in 2023.0 followed by the APP_DIR
                    // value.
                    string pathRegEdit = string.Format("HKEY_LOCAL_MACHINE\\SOFTWARE{0}\\Sage\\Lorvomex\\{1}.{2}\\{3}",
                                                        wow6432node,
                                                        vers.Major,
                                                        vers.Minor,
                                                        AppSymbols.APP_DIR);

                    // Registry.GetValue returns null when the key is missing and the given empty
                    // default when only the value is missing. Both cases fall through to the entry
                    // assembly's folder.
                    string appRunningPath = (string)Registry.GetValue(pathRegEdit, "InstallDir", string.Empty);
                    if (!String.IsNullOrEmpty(appRunningPath))
                        AppSymbols.APP_RUNING_PATH = appRunningPath;
                    else
                    {
                        AppSymbols.APP_RUNING_PATH = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                    }

                }

                // If there is no install.ini, or its Serial Number entry for APP_PREFIX is empty,
                // the built-in APP_DEMO serial is used.
                var serial = File.Exists(Path.Combine(AppSymbols.APP_RUNING_PATH, "install.ini")) ? ReadSerial() : string.Empty;

                if (string.IsNullOrEmpty(serial))
                {
                    serial = AppSymbols.APP_DEMO;
                }

                // A serial with no backslash, or with more than one, gives empty strings for both
                // parts.
                serialNumber = SerialSegment(serial, 0);
                activationCode = SerialSegment(serial, 1);
            }
            catch (Exception ex)
            {
                // Only the message of the original exception is kept in the wrapped error.
                result.Add(new ReadConfigurationErrorException(ex.Message));
            }
            return result;
        }

        /// <summary>
        /// Reads the key named by APP_PREFIX from the Serial Number section of install.ini in the
        /// running path.
        /// </summary>
        private string ReadSerial()
        {
            var install = new InstallIni();
            return install.GetProfileString("Serial Number", AppSymbols.APP_PREFIX);
        }

        /// <summary>
        /// Splits on backslash and returns the requested part only when there are exactly two
        /// parts. For example, "A\B" gives "A" for index 0 and "B" for index 1, while "A\B\C", or
        /// index 2, gives an empty string.
        /// </summary>
        private string SerialSegment(string serial, int index)
        {
            var segments = serial.Split('\\');
            if ((segments.Length == 2) && (index >= 0) && (index < 2))
            {
                return segments[index];
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Initializes the wrapper.
        /// </summary>
        private IResult LoadAndInitializeLocalSecur()
        {
            var result = new SResult(SecureRes.LoadAndInitializeLocalSecur);
            try
            {
                // The handlers are attached before any setting is written and before Exists,
                // Create and Load run, so component events raised during that setup already reach
                // them.
                ForceClose += secur_ForceClose;
                GetIsAdmin += secur_GetIsAdmin;
                SendRegister += secur_SendRegister;
            }
            catch (COMException)
            {
                // A COM failure while subscribing is reported as a load failure, and the early
                // return below then skips all configuration.
                result.Add(new CannotLoadSecureObjectException());
            }
            if (!result.Success) 
                return result;
            try
            {
                // NoMessage is set first. AppVersion and TitleMsgBox are read back from AppVer and
                // AppName, so those two setters must run before them.
                NoMessage = true;
                AppPrefix = AppSymbols.APP_PREFIX;
                AppVer = AppSymbols.APP_VERSION;
                AppName = AppSymbols.APP_NAME;
                AppVersion = AppVer;
                TitleMsgBox = AppName;
                RegKey = 1;
                Type = 4; // teDeclaration;
                Dir = AppSymbols.APP_DIR;
                SubDir = AppPrefix;
                // Copies the two parts parsed by ReadConfiguration. With the demo serial these are
                // its two backslash-separated halves.
                SerialNumber = serialNumber;
                ActivationCode = activationCode;
                // Ustawienie Rodziny karty i jej nazwa.
                Family = 5; // class Family
                FamilyName = "Other";
                ExeInfo = Path.GetFileNameWithoutExtension(AppSymbols.APP_EXEFILE);
                ExePath = AppSymbols.APP_RUNING_PATH;
                // Local registration data is created only when Exists reports none, and it is
                // loaded in both cases.
                if (!Exists())
                {
                    Create();
                }
                Load();
            }
            catch (SecurException e)
            {
                // These two component error codes become TimeLimitedLisenseExpiredException, which
                // leaves this method and is caught by Initialize. Every other code is added to the
                // result as a SecureObjectInitializationErrorException.
                if ((e.Error == 0x1AB) || (e.Error == 0x1AD))
                {
                    throw new TimeLimitedLisenseExpiredException();
                }
                result.Add(new SecureObjectInitializationErrorException(e.Error));
            }
            return result;
        }

        /// <summary>
        /// Runs when the component raises SendRegister and opens the activation card dialog through
        /// Karta. Any error is shown to the user and written to the log, and is not thrown back
        /// into the component.
        /// </summary>
        void secur_SendRegister(object sender, EventArgs a)
        {
            try
            {
                Karta();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                etdTrace.WriteExToLogFile(ex);
            }
        }

        /// <summary>
        /// Sets IsAdmin to true on every request, so the component is always told the user is an
        /// administrator.
        /// </summary>
        void secur_GetIsAdmin(object sender, GetIsAdminEventArgs e)
        {
            e.IsAdmin = true;
        }

        /// <summary>
        /// Ends the Windows Forms application when the component asks for a forced close.
        /// </summary>
        void secur_ForceClose(object sender, ForceCloseEventArgs e)
        {
            Application.Exit();
        }
    }
}
