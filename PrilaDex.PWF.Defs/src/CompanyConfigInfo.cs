/*
 * Extends CompanyInfo (NIP and Name) with a company's connection settings: client id, exchange
 * folder, server address, logged user, synchronization options and the EDS switch. Each of these
 * setters stores the value and calls NotifyPropertyChanged with the property name only when the
 * value differs, so assigning an equal value raises nothing. Copy assigns through those setters,
 * so copying into an existing object notifies just the fields that change. SeatTypeFromSession and
 * IsNameChanged are plain properties with no notification.
 */
using PrilaDex.SDrive.Defs;
using System.ComponentModel;

namespace PrilaDex.PWF.Defs
{
    public class CompanyConfigInfo : CompanyInfo, INotifyPropertyChanged
    {
        private string clientId;
        private string folder;
        private string serverUrl;
        private bool useEDS = false;
        private string loggedUser;


        private DefaultInterval synchroInterval;
        /// <summary>
        /// synchronizacja w tle
        /// </summary>
        private bool automaticSynchro;
        /// <summary>
        /// uzytkownik zalogował się w SD
        /// </summary>
        private bool isUserLoggedIn = false;
        /// <summary>
        /// Editable has no setter; only the bool constructor and Copy change this field, and it
        /// starts as true.
        /// </summary>
        private bool editable = true;

        public bool Editable => editable;

        public CompanyConfigInfo()
        {

        }

        public CompanyConfigInfo(bool editable)
        {
            this.editable = editable;
        }

        /// <summary>
        /// Takes only NIP and Name from the source; all connection settings keep their defaults and
        /// Editable stays true.
        /// </summary>
        public CompanyConfigInfo(CompanyInfo companyInfo)
            : base(companyInfo.NIP, companyInfo.Name)
        {
        }

        /// <summary>
        /// Copies every notified setting plus Editable from the source, but not SeatTypeFromSession
        /// or IsNameChanged.
        /// </summary>
        public CompanyConfigInfo(CompanyConfigInfo companyInfo)
        {
            this.Copy(companyInfo);
        }

        public string ClientId
        {
            get
            {
                return clientId;
            }
            set
            {
                if (clientId != value)
                {
                    clientId = value;
                    NotifyPropertyChanged("ClientId");
                }
            }
        }

        public string Folder
        {
            get
            {
                return folder;
            }
            set
            {
                if (folder != value)
                {
                    folder = value;
                    NotifyPropertyChanged("Folder");
                }
            }
        }

        public bool IsUserLoggedIn
        {
            get { return isUserLoggedIn; }
            set
            {
                if (isUserLoggedIn != value)
                {
                    isUserLoggedIn = value;
                    NotifyPropertyChanged("IsUserLoggedIn");
                }
            }
        }

        public string LoggedUser
        {
            get { return loggedUser; }
            set
            {
                if (loggedUser != value)
                {
                    loggedUser = value;
                    NotifyPropertyChanged("LoggedUser");
                }
            }
        }

        public string ServerUrl
        {
            get { return serverUrl; }
            set
            {
                if (serverUrl != value)
                {
                    serverUrl = value;
                    NotifyPropertyChanged("ServerUrl");
                }
            }
        }

        public DefaultInterval SynchroInterval
        {
            get { return synchroInterval; }
            set
            {
                if (synchroInterval != value)
                {
                    synchroInterval = value;
                    NotifyPropertyChanged("SynchroInterval");
                }
            }
        }

        public bool AutomaticSynchro
        {
            get { return automaticSynchro; }
            set
            {
                if (automaticSynchro != value)
                {
                    automaticSynchro = value;
                    NotifyPropertyChanged("AutomaticSynchro");
                }
            }
        }

        public bool UseEDS
        {
            get { return useEDS; }
            set
            {
                if (useEDS != value)
                {
                    useEDS = value;
                    NotifyPropertyChanged("UseEDS");
                }
            }
        }

        public SeatTypes SeatTypeFromSession { get; set; }

        public bool IsNameChanged { get; set; }

        public void Copy(CompanyConfigInfo companyInfo)
        {
            NIP = companyInfo.NIP;
            Name = companyInfo.Name;
            ClientId = companyInfo.ClientId;
            Folder = companyInfo.Folder;
            IsUserLoggedIn = companyInfo.IsUserLoggedIn;
            LoggedUser = companyInfo.LoggedUser;
            ServerUrl = companyInfo.ServerUrl;
            SynchroInterval = companyInfo.SynchroInterval;
            AutomaticSynchro = companyInfo.AutomaticSynchro;
            UseEDS = companyInfo.UseEDS;
            // Written to the field directly because Editable is read-only, so no change
            // notification is raised for it.
            editable = companyInfo.Editable;

        }

        public void SetCompanyInfo(CompanyInfo companyInfo)
        {
            // Updates only the inherited identity; connection settings and login state are left as
            // they are.
            this.NIP = companyInfo.NIP;
            this.Name = companyInfo.Name;
        }

        /// <summary>
        /// Ustawia informację o uzytkowniku logującym się w SD
        /// </summary>
        /// <returns></returns>
        public void SetLoggedUserInfo(string userName)
        {
            LoggedUser = userName;
            // Runs after LoggedUser is assigned because it reads that property: a null or empty
            // name gives false, any other name true, so SetLoggedUserInfo("") clears the login
            // flag.
            IsUserLoggedIn = string.IsNullOrEmpty(LoggedUser) ? false : true;
        }

    }
}
