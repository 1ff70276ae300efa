using PrilaDex.SDrive.Defs;
using System;
using System.IO;
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Xml.Serialization;

namespace PrilaDex.PWF.Defs
{
    /// <summary>
    /// Service configuration stored as XML; only SDriveConfig is written, and the XmlIgnore members
    /// are rebuilt at run time.
    /// </summary>
    public class ConfigInfo
    {

        /// <summary>
        /// ustawiona konfiguracja usługi SDrive
        /// </summary>
        public SDriveConfiguration SDriveConfig { get; set; }

        [XmlIgnore]
        public string LocalFolder { get; set; }

        [XmlIgnore]
        public string edsAssemblyFullName;

        [XmlIgnore]
        public bool edsAssemblyLoaded = false;

        /// <summary>
        /// True only when the stored configuration asks for EDS and the EDS assembly is actually
        /// loaded.
        /// </summary>
        [XmlIgnore]
        public bool UseEDS
        {
            get
            {
                return SDriveConfig.UseEDSRead && edsAssemblyLoaded;
            }

            // The private setter writes edsAssemblyLoaded, not any stored flag.
            private set
            {
                edsAssemblyLoaded = value;
            }
        }

        [XmlIgnore]
        public SeatTypes SeatTypeForSession { get; private set; }

        public ConfigInfo()
            : this(SeatTypes.Inherit)
        {
        }

        /// <summary>
        /// Reset builds SDriveConfig from the seat type, so the seat type has to be set first.
        /// </summary>
        public ConfigInfo(SeatTypes seatType)
        {
            SeatTypeForSession = seatType;
            Reset();
        }

        /// <summary>
        /// Do uzycia tylko w DMT
        /// </summary>
        /// <returns></returns>
        public static string ToXML(ConfigInfo info)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ConfigInfo));

            using (StringWriter textWriter = new StringWriter())
            {
                serializer.Serialize(textWriter, info);
                return textWriter.ToString();
            }
        }

        /// <summary>
        /// Pobiera konfigurację z właściwości service z Repository
        /// </summary>
        /// <returns></returns>
        public static ConfigInfo FromXML(string configuration, SeatTypes seatType)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ConfigInfo));
                using (StringReader textWriter = new StringReader(configuration))
                {
                    var info = serializer.Deserialize(textWriter) as ConfigInfo;
                    // The serializer goes through the parameterless constructors, which know no
                    // seat, so the session's seat is set on the configuration read.
                    info.SeatTypeForSession = info.SDriveConfig.SeatTypeForSession = seatType;
                    return info;
                }
            }

            catch (Exception)
            {
                // Text that cannot be parsed gives a default configuration for the given seat type
                // instead of an error.
                return new ConfigInfo(seatType);
            }
        }

        public void Reset()
        {
            SDriveConfig = new SDriveConfiguration(this.SeatTypeForSession);
            LocalFolder = string.Empty;
        }
        /// <summary>
        /// Sprawdza czy użytkownik ma prawa zapisu w lokalnym folderze SD
        /// </summary>
        public void CheckUserAccess2SynchroFolder()
        {
            if (string.IsNullOrEmpty(LocalFolder))
            {
                throw new Exception("Folder wymiany plików z usługą Connect nie został ustawiony.");
            }

            DirectoryInfo di = new DirectoryInfo(LocalFolder);
            DirectorySecurity acl;
            try
            {
                acl = di.GetAccessControl();
            }
            catch (PlatformNotSupportedException)
            {
                // No ACLs on this platform (Mono on Unix): the folder must be there and writable.
                if (di.Exists && (di.Attributes & FileAttributes.ReadOnly) == 0)
                {
                    return;
                }
                throw new Exception(string.Format("Brak uprawnień do folderu wymiany plików z usługą Connect '{0}'.", LocalFolder));
            }

            // Takes the explicit and inherited rules of the current user and of the user's groups.
            var rules = acl.GetAccessRules(true, true, typeof(SecurityIdentifier));
            var user = WindowsIdentity.GetCurrent();
            bool allowed = false;
            foreach (FileSystemAccessRule rule in rules)
            {
                if (rule.IdentityReference != user.User && !user.Groups.Contains(rule.IdentityReference))
                {
                    continue;
                }

                // A Deny rule with any Write bit fails the check; otherwise an Allow rule that has
                // all Write bits passes it.
                if ((rule.FileSystemRights & FileSystemRights.Write) != 0 && (rule.AccessControlType == AccessControlType.Deny))
                {
                    allowed = false;
                    break;
                }
                if ((rule.FileSystemRights & FileSystemRights.Write) == FileSystemRights.Write && (rule.AccessControlType == AccessControlType.Allow))
                {
                    allowed = true;
                }
            }

            if (allowed)
            {
                return;
            }

            throw new Exception(string.Format("Brak uprawnień do folderu wymiany plików z usługą Connect '{0}'.", LocalFolder));
        }

        /// <summary>
        /// Same check as above, but a failure of any kind, including a missing folder, returns
        /// false.
        /// </summary>
        public bool CheeckUserAccess2SynchroFolder()
        {
            try
            {
                this.CheckUserAccess2SynchroFolder();
                return true;
            }

            catch (Exception)
            {
                return false;
            }
        }
    }
}
