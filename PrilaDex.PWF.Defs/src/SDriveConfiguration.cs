/*
 * Drive connection settings persisted as XML. Passwords are stored encrypted by Encryption in the
 * serialized receiverPassword and senderPassword. SmfReceiverPassword and SmfSenderPassword
 * decrypt them on first read into cached SecureStrings and drop the cache when set.
 * LoggedUserPassword chooses between the two by SeatTypeForSession. Url and the seat type are not
 * serialized, so after loading they hold whatever the constructor set.
 */
using PrilaDex.SDrive.Defs;
using System;
using System.Linq;
using System.Security;
using System.Xml.Serialization;

namespace PrilaDex.PWF.Defs
{
    public class SDriveConfiguration
    {
        /// <summary>
        /// Cache of the decrypted passwords; null means the next read must decrypt the stored
        /// string.
        /// </summary>
        private SecureString receiverSecurePassword = null;
        private SecureString senderSecurePassword = null;

        [XmlIgnore]
        public string Url { get; set; }

        [XmlElement]
        public string LoggedUser { get; set; }

        [XmlIgnore]
        public string LoggedUserPassword
        {
            // FK seats use the receiver password and HM seats the sender password. Any other seat
            // type takes the sender password if it is non-empty, else the receiver password if
            // non-empty, else null.
            get
            {
                if (this.SeatTypeForSession == SeatTypes.FK)
                    return this.SmfReceiverPassword;
                if (this.SeatTypeForSession == SeatTypes.HM)
                    return this.SmfSenderPassword;
                return new string[] { this.SmfSenderPassword, this.SmfReceiverPassword }.FirstOrDefault<string>((Func<string, bool>)(x => !string.IsNullOrEmpty(x)));
            }
        }

        [XmlIgnore]
        public bool IsUserLogged { get; set; }

        [XmlElement]
        public SDCompany Company { get; set; }

        [XmlIgnore]
        public TimeSpan SynchronizationInterval { get; set; }

        [XmlIgnore]
        public double SynchronizationTotalMillisecondsInterval
        {
            get
            {
                // A zero or negative interval returns int.MaxValue milliseconds, about 24.8 days,
                // instead of zero.
                if (SynchronizationInterval.TotalMilliseconds > 0.0)
                {
                    return SynchronizationInterval.TotalMilliseconds;
                }
                return int.MaxValue;
            }
        }

        /// <summary>
        /// Stores the interval in XML as a tick count under the element name
        /// SynchronizationInterval; for example, 5 minutes is 3,000,000,000 ticks.
        /// </summary>
        [XmlElement(ElementName = "SynchronizationInterval")]
        public long SynchronizationIntervalTicks
        {
            get { return SynchronizationInterval.Ticks; }
            set { SynchronizationInterval = TimeSpan.FromTicks(value); }
        }

        /// <summary>
        /// In XML this property is written under the name UseEDS.
        /// </summary>
        [XmlElement(ElementName = "UseEDS")]
        public bool UseEDSRead { get; set; }

        [XmlElement]
        public bool AutomaticSynchronization { get; set; }

        [XmlElement]
        public DateTime LastCleaningDate { get; set; }

        [XmlElement]
        public int FilesExpirationPeriod{ get; set; }

        /// <summary>
        /// XmlSerializer uses this constructor, so a loaded instance has SeatTypeForSession
        /// Unknown. Only code in this assembly can change it, because the setter is internal.
        /// </summary>
        public SDriveConfiguration() : this(SeatTypes.Unknown) { }

        public SDriveConfiguration(SeatTypes seatTypeForSession)
        {
            SeatTypeForSession = seatTypeForSession;
            // Url is read from EnvironmentParams.ServerUrl at construction and never serialized,
            // so a loaded instance always gets the current server URL.
            Url = EnvironmentParams.ServerUrl;
            LoggedUser = string.Empty;
            IsUserLogged = false;
            Company = new SDCompany();
            SynchronizationInterval = TimeSpan.Zero;
            AutomaticSynchronization = false;
            UseEDSRead = false;
            SmfAdminUser = string.Empty;
            // These assignments go through the password setters, so the stored fields receive
            // whatever Encryption.Encrypt returns for an empty string.
            SmfReceiverPassword = string.Empty;
            SmfReceiverUser = string.Empty;
            SmfSenderPassword = string.Empty;
            SmfSenderUser = string.Empty;
            // The expiration period defaults to 30.
            FilesExpirationPeriod = 30;
        }

        public string SmfAdminUser { get; set; }

        public string SmfReceiverUser { get; set; }

        [XmlIgnore]
        public string SmfReceiverPassword
        {
            get
            {
                // On first read, the stored string is decrypted into a new SecureString that is
                // cached. Later reads only copy the cached secret back into a plain string.
                if (receiverSecurePassword == null)
                {
                    receiverSecurePassword = new SecureString();
                    var c = new Encryption();
                    var decryptedPassword = c.Decrypt(receiverPassword);
                    SecureHelpers.ConvertToSecureString(receiverSecurePassword, decryptedPassword);
                }
                return receiverSecurePassword.ConvertToUnsecureString();
            }
            set
            {
                // Encrypts the new value at once and drops the cache, so the next read decrypts
                // the new value.
                receiverPassword = new Encryption().Encrypt(value);
                receiverSecurePassword = null;
            }
        }

        /// <summary>
        /// Holds the encrypted receiver password as written to XML. Assigning it directly does not
        /// clear receiverSecurePassword, so a password read earlier stays cached.
        /// </summary>
        [XmlElement]
        public string receiverPassword { get; set; }

        [XmlElement]
        public string SmfSenderUser { get; set; }

        [XmlIgnore]
        public string SmfSenderPassword
        {
            get
            {
                if (senderSecurePassword == null)
                {
                    senderSecurePassword = new SecureString();
                    var c = new Encryption();
                    var decryptedPassword = c.Decrypt(senderPassword);
                    SecureHelpers.ConvertToSecureString(senderSecurePassword, decryptedPassword);
                }
                return senderSecurePassword.ConvertToUnsecureString();
            }
            set
            {
                // Encrypts the new value at once and drops the cache, so the next read decrypts
                // the new value.
                senderPassword = new Encryption().Encrypt(value);
                senderSecurePassword = null;
            }
        }

        /// <summary>
        /// Holds the encrypted sender password. It is serialized because it is public, even without
        /// an attribute, and assigning it directly leaves any cached senderSecurePassword in place.
        /// </summary>
        public string senderPassword { get; set; }

        [XmlIgnore]
        public SeatTypes SeatTypeForSession { get; internal set; }
    }
}
