/*
 * Keeps client settings as strings in one key-value dictionary, behind typed properties that parse
 * on every read and replace the entry on every write. Getters with no fallback throw
 * KeyNotFoundException when their key is absent. Merge pulls server values into this instance, and
 * ShouldBeRefreshed decides from the server timestamp and the refresh interval whether the
 * settings are stale.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace PrilaDex.Puchatek.AppClient
{
    public class Configuration
    {
        #region Constants
        /// <summary>
        /// Dictionary keys used by the typed properties below; a container built elsewhere must use
        /// these exact strings.
        /// </summary>
        internal const string TIMEOUT = "TIMEOUT";
        internal const string REFRESH_TIME = "REFRESH_TIME";
        internal const string SERVER_TIMESTAMP = "SERVER_TIMESTAMP";
        internal const string CONFIG_REFRESH = "CONFIG_REFRESH";
        internal const string CONTRACTOR_UUID = "CONTRACTOR_UUID";
        internal const string WEBFRONT_REGISTRATION_URL = "WEBFRONT_REGISTRATION_URL";
        internal const string WEBFRONT_DATAMODIFICATION_URL = "WEBFRONT_DATAMODIFICATION_URL";
        internal const string DOCUMENTS_UPDATE_SINCEID = "DOCUMENTS_UPDATE_SINCEID";
        internal const string CAN_SEND_DOCUMENT_TO_EXTERNAL_USER = "CAN_SEND_DOCUMENT_TO_EXTERNAL_USER";
        #endregion

        #region Private fields
        private JsonSerializer jsonSerializer;
        private readonly IDictionary<string, string> container;
        #endregion 

        #region Constructors
        /// <summary>
        /// Seeds every key except CONTRACTOR_UUID, WEBFRONT_DATAMODIFICATION_URL and
        /// DOCUMENTS_UPDATE_SINCEID, so WebfrontDataModificationUrl still throws when read on a
        /// fresh instance.
        /// </summary>
        public Configuration() {
            this.container = new Dictionary<string, string>();
            this.jsonSerializer = new JsonSerializer();
            this.ConfigRefresh = 0;
            this.RefreshTime = 60000;
            this.ServerTimestamp = DateTime.MinValue;
            this.Timeout = 0;
            this.WebfrontRegistrationUrl = string.Empty;
            this.CanSendDocumentToExternalUser = false;
        }

        /// <summary>
        /// Exposes the live backing dictionary; entries written here are what the typed getters
        /// parse, so they must be in the formats the setters produce.
        /// </summary>
        public IDictionary<string, string> Container {
            get { return container; }
        }

        /// <summary>
        /// Wraps the given dictionary as-is with no defaults, so the throwing getters can read only
        /// keys already present.
        /// </summary>
        public Configuration(IDictionary<string, string> container) {
            this.container = container;
        }
        #endregion

        #region Public properties
        public int Timeout {
            // int.Parse of the stored string throws KeyNotFoundException when the key is absent
            // and FormatException when the text is not numeric.
            get => int.Parse(container[TIMEOUT]);
            set {
                if (container.ContainsKey(TIMEOUT)) {
                    container.Remove(TIMEOUT);
                }
                container[TIMEOUT] = value.ToString();
            }
        }

        public int RefreshTime {
            get => int.Parse(container[REFRESH_TIME]);
            set {
                if (container.ContainsKey(REFRESH_TIME)) {
                    container.Remove(REFRESH_TIME);
                }
                container[REFRESH_TIME] = value.ToString();
            }
        }

        public bool CanSendDocumentToExternalUser {
            get => bool.Parse(container[CAN_SEND_DOCUMENT_TO_EXTERNAL_USER]);
            set {
                if (container.ContainsKey(CAN_SEND_DOCUMENT_TO_EXTERNAL_USER)) {
                    container.Remove(CAN_SEND_DOCUMENT_TO_EXTERNAL_USER);
                }
                container[CAN_SEND_DOCUMENT_TO_EXTERNAL_USER] = value.ToString();
            }
        }

        public DateTime ServerTimestamp {
            get => DateTime.Parse(container[SERVER_TIMESTAMP], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            set {
                if (container.ContainsKey(SERVER_TIMESTAMP)) {
                    container.Remove(SERVER_TIMESTAMP);
                }
                // The RFC 1123 "R" pattern keeps whole seconds only, so a value read back loses
                // any fraction of a second.
                container[SERVER_TIMESTAMP] = value.ToString("R"); 
            }
        }

        public int ConfigRefresh {
            get => int.Parse(container[CONFIG_REFRESH]);
            set {
                if (container.ContainsKey(CONFIG_REFRESH)) {
                    container.Remove(CONFIG_REFRESH);
                }
                container[CONFIG_REFRESH] = value.ToString();
            }
        }

        public TimeSpan ConfigRefreshTimeSpan {
            get {
                // Treats ConfigRefresh as milliseconds: 300000 gives 5 minutes, and the default 0
                // gives a zero span.
                return new TimeSpan(0,0,0,0, this.ConfigRefresh);
            }
        }

        public bool ShouldBeRefreshed {
            get {
                // With the defaults, MinValue plus zero, this is true at once; a stamp of 12:00:00
                // with ConfigRefresh 300000 turns true after 12:05:00 local time.
                return (this.ServerTimestamp.Add(this.ConfigRefreshTimeSpan) < DateTime.Now);
            }
        }

        public Guid? ContractorUUID {
            get {
                // An absent key yields null; a stored string that is not a valid GUID makes new
                // Guid throw FormatException.
                var result = (container.ContainsKey(CONTRACTOR_UUID)) ?
                    new Guid(container[CONTRACTOR_UUID]) : (Guid?)null;
                return result;
            }
            set {
                if (container.ContainsKey(CONTRACTOR_UUID)) {
                    container.Remove(CONTRACTOR_UUID);
                }
                // Assigning null only removes the entry, so the getter returns null again.
                if (value != null) {
                    container[CONTRACTOR_UUID] = value.ToString(); 
                }
            }
        }

        public string WebfrontRegistrationUrl {
            get => container[WEBFRONT_REGISTRATION_URL];
            set {
                if (container.ContainsKey(WEBFRONT_REGISTRATION_URL)) {
                    container.Remove(WEBFRONT_REGISTRATION_URL);
                }
                container[WEBFRONT_REGISTRATION_URL] = value;
            }
        }

        public string WebfrontDataModificationUrl {
            get => container[WEBFRONT_DATAMODIFICATION_URL];
            set {
                if (container.ContainsKey(WEBFRONT_DATAMODIFICATION_URL)) {
                    container.Remove(WEBFRONT_DATAMODIFICATION_URL);
                }
                container[WEBFRONT_DATAMODIFICATION_URL] = value;
            }
        }
        #endregion

        #region Public methods
        public void Merge(Configuration serverConfiguration) {
            // Copies six server values in this order; ContractorUUID,
            // CanSendDocumentToExternalUser and DocumentsUpdateSinceID keep their local values. A
            // key missing on the server side throws after the earlier values have already been
            // copied.
            this.Timeout = serverConfiguration.Timeout;
            this.RefreshTime = serverConfiguration.RefreshTime;
            this.ServerTimestamp = serverConfiguration.ServerTimestamp;
            this.ConfigRefresh = serverConfiguration.ConfigRefresh;
            this.WebfrontRegistrationUrl = serverConfiguration.WebfrontRegistrationUrl;
            this.WebfrontDataModificationUrl = serverConfiguration.WebfrontDataModificationUrl;
        }
        #endregion

        public long DocumentsUpdateSinceID {
            // Unlike most getters here, an absent key returns 0 instead of throwing.
            get => container.ContainsKey(DOCUMENTS_UPDATE_SINCEID) ? long.Parse(container[DOCUMENTS_UPDATE_SINCEID]) : 0;
            set {
                if (container.ContainsKey(DOCUMENTS_UPDATE_SINCEID)) {
                    container.Remove(DOCUMENTS_UPDATE_SINCEID);
                }
                container[DOCUMENTS_UPDATE_SINCEID] = value.ToString();
            }
        }
    }
}
