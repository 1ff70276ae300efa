/*
 * Runs one session's exchange of documents with a remote drive: it holds the configuration,
 * creates and authorizes the drive client, reports connection state to subscribers, and schedules
 * synchronization, download and cleanup work as tasks in a TasksManager. The expected order has
 * four steps. The public constructor sets the session parameters, seat type and API address.
 * Initialize stores the repositories and loads the stored configuration, and InitiateSmf builds
 * the client, authorizes it, runs the task manager and starts the timers; Deinitialize or Dispose
 * tears all of this down. A three-minute timer rechecks the connection and restarts automatic
 * synchronization, while a second timer runs the seat-specific synchronization, and
 * ConfigurationInfo, the drive client, the last reported state and the synchronization start date
 * are shared by all these paths. The remaining public members back the configuration and
 * account-setup screens and report their outcomes in message boxes.
 */
namespace PrilaDex.PWF.ApplicationLayer
{
    using Microsoft.Win32;

    using PrilaDex.Common.Styles.Generic.Services;
    using PrilaDex.Internal.Tools;
    using PrilaDex.Puchatek.AppClient.Company;
    using PrilaDex.PWF.ApplicationLayer.TasksManagement;
    using PrilaDex.PWF.Defs;
    using PrilaDex.PWF.Defs.Repository;
    using PrilaDex.PWF.UI.UserControls;
    using PrilaDex.SDrive.Defs;
    using PrilaDex.SmfDrive;

    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net.NetworkInformation;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows;

    using Timer = System.Timers.Timer;

    public class Pwf : ISmfBusiness, IDisposable
    {
        /// <summary>
        /// Cache behind the DocumentService property; it stays null until that getter first runs
        /// and is never reset afterwards.
        /// </summary>
        private DocumentService documentService;
        public ConfigInfo ConfigurationInfo { get; private set; }

        public SessionParameters SessionParameters { get; private set; }

        public IPwfTaskRepository TaskRepository => taskRepository;

        public IPwfConfigRepository ConfigRepository => configRepository;

        public ISdFileRepository FileRepository => fileRepository;

        public ILogRepository LogRepository => logRepository;

        /// <summary>
        /// Built on first access from the values held at that moment: configuration, module name,
        /// task manager, repositories, drive client and security service. The constructor arguments
        /// are read only once, so assigning a new repository or drive to this object's fields
        /// afterwards does not change what was passed to the cached service. SessionParameters must
        /// already be set, since its ModuleName, CompanyId and EdsInfo are read here.
        /// </summary>
        public DocumentService DocumentService
        {
            get
            {
                if (documentService == null)
                {
                    documentService = new DocumentService(ConfigurationInfo, SessionParameters.ModuleName,
                        TasksManager, fileRepository, taskRepository, importedDocuments, logRepository, drive, this.SecurityService);

                    // Company id and EDS credentials are set after construction; SetEdsCredentials
                    // later replaces EdsInfo on this same instance.
                    documentService.CompanyId = SessionParameters.CompanyId;
                    documentService.EdsInfo = SessionParameters.EdsInfo;
                }
                return documentService;
            }
        }

        /// <summary>
        /// Built on first access with the drive client, configuration and seat type current at that
        /// time; the first access inside InitializeSdriveClient comes after the client is created.
        /// ValidateAdminSmfAccount overwrites the cached field directly when it has to create the
        /// client itself.
        /// </summary>
        public SecurityService SecurityService
        {
            get
            {
                if (securityService == null)
                {
                    securityService = new SecurityService(drive, ConfigurationInfo, SeatTypeFromSession);
                }
                return securityService;
            }
        }

        public TasksManager TasksManager => tasksManager;

        /// <summary>
        /// Drive client. It is null until InitializeSdriveClient creates it, which happens only
        /// while the field is null, and it is disposed in Deinitialize. Most members dereference it
        /// without a null check, so they need InitiateSmf or the internal constructor to have run
        /// first.
        /// </summary>
        private ISmfDrive drive { get; set; }

        private SecurityService securityService;

        private TasksManager tasksManager;

        private string _edsAssemblyFullName;
        private IPwfTaskRepository taskRepository;
        private IPwfConfigRepository configRepository;
        private ISdFileRepository fileRepository;
        private IImportedDocuments importedDocuments;
        private ILogRepository logRepository;
        private Timer testTimer;
        private Timer synchronizationTimer;
        /// <summary>
        /// Set by Initialize; when true, InitializeSdriveClient leaves communication suspended and
        /// Save never lifts the suspension.
        /// </summary>
        private bool suspendComunication;
        private string apiUrl;
        /// <summary>
        /// Optional smfFilePeriod application setting; when present, InitiateSmf uses it in place
        /// of the stored files expiration period.
        /// </summary>
        private int? filePeriod;
        private bool disposed;
        /// <summary>
        /// Last state pushed to listeners by driverStateChanged, used to skip notifications that
        /// would repeat it.
        /// </summary>
        private StateSdConnection sdConnectionState;
        private SeatTypes seatTypeForSession;
        /// <summary>
        /// Midnight lower bound for file creation dates. Synchronization lists only files created
        /// from this day on, and ReduceData deletes accepted files created on or before it.
        /// ReadConfig and InitiateSmf derive it from FilesExpirationPeriod.
        /// </summary>
        private DateTime SdSynchronzationStartDate;
        private bool ignoreMissingFiles;
        /// <summary>
        /// Set when StopSmfTasks stopped the task manager, so that StartSmfTasks knows to run it
        /// again.
        /// </summary>
        private bool taskManagerStoped;
        /// <summary>
        /// Task collections shared by every task control of this session; the first control getter
        /// creates them and Deinitialize disposes them.
        /// </summary>
        private SessionTasksCollection mySessionTasks;
        private SessionTasksCollection otherSessionsTasks;

        public event EventHandler Deinitializing;
        public event SessionEndingEventHandler OnSystemLogout;
        /// <summary>
        /// Listener list for StateSdConnectionChanged; the list object is also the lock that guards
        /// adds, removes and the notification loop.
        /// </summary>
        private List<StateSdConnectionEventHandler> stateChangedHandlers = new List<StateSdConnectionEventHandler>();

        public event StateSdConnectionEventHandler StateSdConnectionChanged
        {
            // A null delegate, or one already in the list, is ignored, so subscribing the same
            // handler twice still delivers one notification per change; delegate equality compares
            // both target and method.
            add
            {
                if (value != null)
                {
                    try
                    {
                        lock (stateChangedHandlers)
                        {
                            if (!this.stateChangedHandlers.Contains(value))
                            {
                                this.stateChangedHandlers.Add(value);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        this.logRepository.SaveException(e);
                    }
                }
            }

            // Removing a handler that is not in the list, or null, does nothing; failures in
            // either accessor are logged instead of reaching the subscriber.
            remove
            {
                if (value != null)
                {
                    try
                    {
                        lock (stateChangedHandlers)
                        {
                            if (this.stateChangedHandlers.Contains(value))
                            {
                                this.stateChangedHandlers.Remove(value);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        this.logRepository.SaveException(e);
                    }
                }
            }
        }

        /// <summary>
        /// this() runs first, so the task manager, both timers and the pl-PL culture of the calling
        /// thread already exist. ConfigurationInfo stays null here until Initialize loads it
        /// through ReadConfig, and no drive client exists until InitiateSmf.
        /// </summary>
        public Pwf(SessionParameters parameters, SynchronizationContext syncContext)
            : this()
        {
            SynchroContextTool.Initialize(syncContext, parameters);

            // Store the session parameters
            this.SessionParameters = parameters;

            // Set SageDrive seat type basing on session seat kind
            if (string.IsNullOrEmpty(SessionParameters.ModuleName))
            {
                // An empty module name gives SeatTypes.Unknown. The seat-specific branches
                // elsewhere treat it as neither HM nor FK: it runs no synchronization and uses the
                // receiver credentials for the client.
                seatTypeForSession = SeatTypes.Unknown;
            }
            else
            {
                // ToUpper uses the current culture, which this() has just set to pl-PL.
                var moduleMarker = SessionParameters.ModuleName.ToUpper();
                // Markers are checked on the upper-cased module name. The receiver test runs
                // second, so a name that holds markers of both kinds becomes a receiver; a name
                // with none stays Unknown.
                if (moduleMarker.Contains(ModuleMarkers.HM) || moduleMarker.Contains(ModuleMarkers.FA))
                {
                    seatTypeForSession = SeatTypes.HM;
                }

                if (moduleMarker.Contains(ModuleMarkers.FK) || moduleMarker.Contains(ModuleMarkers.MK))
                {
                    seatTypeForSession = SeatTypes.FK;
                }
            }

            // Environment settings are read before ServerUrl is taken as the default API address;
            // GetSmfConfig may then replace that address from the application settings.
            EnvironmentParams.ReadConfig();

            this.apiUrl = EnvironmentParams.ServerUrl;
            // Initialize later replaces this instance.
            logRepository = new LogRepository();
            GetSmfConfig();
        }

        /// <summary>
        /// Reads overrides from the application configuration. A missing or empty smfApiUrl keeps
        /// the address set by the constructor. Any exception is logged; because the address is
        /// assigned first, a failure while reading smfFilePeriod keeps an overridden address but
        /// leaves filePeriod null.
        /// </summary>
        private void GetSmfConfig()
        {
            try
            {
                var appUrl = ConfigurationManager.AppSettings["smfApiUrl"];
                if (!string.IsNullOrEmpty(appUrl))
                {
                    this.apiUrl = appUrl;
                }

                this.filePeriod = Defs.Extensions.GetAppSettings<int?>("smfFilePeriod");
            }
            catch (Exception e)
            {
                this.logRepository.SaveException(e);
            }
        }

        /// <summary>
        /// Sets up a session entirely in memory, without repositories. It fills SessionParameters
        /// and ConfigurationInfo itself and then creates and authorizes the drive client directly,
        /// skipping Initialize and InitiateSmf, so the task manager is not run and no timer is
        /// started. An empty url falls back to the environment server address, an empty edsUser to
        /// "Admin", and a null or empty edsPassword to an empty string.
        /// </summary>
        internal Pwf(string url, string companyId, string companyName, string companyVATNumber, string clientId,
            string edsCompanyName, string edsUser, string edsPassword, SynchronizationContext syncContext,
            int windowHandle, string exchangeFilesDirectory, string companyREGON, string companyKRS, string companyCity, string companyStreet,
            string companyStreetNo, string companyFlatNo, string companyPostCode, string companyPhone, string companyEmail, string sageSerialNumber)
            : this()
        {
            if (string.IsNullOrEmpty(url))
            {
                url = EnvironmentParams.ServerUrl;
            }
            if (string.IsNullOrEmpty(edsUser))
            {
                edsUser = "Admin";
            }

            if (string.IsNullOrEmpty(edsPassword))
            {
                edsPassword = "";
            }

            // Session id and company id are fixed at zero. No seat type is derived here from the
            // ModuleName set below; the configuration objects receive seatTypeForSession as this()
            // left it.
            this.SessionParameters = new Defs.SessionParameters
            {
                SessionId = 0,
                SageDriveExtendedFunctionality = true,
                ModuleName = "HMZ",
                CompanyId = 0,
                CompanyVATNumber = companyVATNumber,
                UserLogin = "Admin",
                EdsInfo = new EdsCredentials(edsCompanyName, edsUser, edsPassword),
                AppWindowHandle = windowHandle,
                ExchangeFilesDirectory = exchangeFilesDirectory,
                CompanyName = companyName,
                CompanyREGON = companyREGON,
                CompanyKRS = companyKRS,
                CompanyCity = companyCity,
                CompanyStreet = companyStreet,
                CompanyStreetNo = companyStreetNo,
                CompanyFlatNo = companyFlatNo,
                CompanyPostCode = companyPostCode,
                CompanyPhone = companyPhone,
                CompanyEmail = companyEmail,
                SageSerialNumber = sageSerialNumber
            };

            SynchroContextTool.Initialize(syncContext, this.SessionParameters);

            // AutomaticSynchronization and UseEDSRead are turned off, and the local folder is a
            // fixed path rather than the exchange directory passed in.
            this.ConfigurationInfo = new ConfigInfo(seatTypeForSession)
            {
                LocalFolder = @"D:\hm",
                SDriveConfig = new SDriveConfiguration(seatTypeForSession)
                {
                    AutomaticSynchronization = false,
                    UseEDSRead = false,
                    Url = url,
                    Company = new SDCompany
                    {
                        CompanyName = companyName,
                        CompanyId = companyId,
                        CompanyVATNumber = companyVATNumber,
                    }
                }
            };

            this.ConfigurationInfo.SDriveConfig.Url = url;

            // The client must exist before AuthorizeDrive, which dereferences it whenever the
            // configuration is valid.
            InitializeSdriveClient();
            AuthorizeDrive();
        }

        /// <summary>
        /// Shared by both other constructors. It creates the task manager and the two timers
        /// without starting them. It sets the culture for the calling thread only, which affects
        /// ToUpper and any formatting done on that thread.
        /// </summary>
        internal Pwf()
        {
            tasksManager = new TasksManager();

            testTimer = new Timer();
            synchronizationTimer = new Timer();
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pl-PL");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("pl-PL");
            this.ignoreMissingFiles = Defs.Extensions.GetAppSettings<bool>("IgnoreMissingFiles");
        }

        /// <summary>
        /// The finalizer passes true as well, so an instance that was never disposed still runs
        /// Deinitialize when finalized.
        /// </summary>
        ~Pwf()
        {
            Dispose(true);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes later calls no-ops, so Deinitialize runs once through this path;
        /// direct calls to Deinitialize, as from SystemEvents_SessionEnding, are not counted by the
        /// flag.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                Deinitialize();
            }
            disposed = true;
        }

        /// <summary>
        /// Besides the company, a sender needs sender login and password and a receiver needs
        /// receiver ones; for Unknown the basic checks are enough.
        /// </summary>
        private bool IsConfigValid
        {
            get
            {
                // The company section is required for every seat type; a missing ConfigurationInfo
                // or SDriveConfig makes the result false before any credential is looked at.
                var res = ConfigurationInfo != null && ConfigurationInfo.SDriveConfig != null && ConfigurationInfo.SDriveConfig.Company != null;
                if (res)
                {
                    if (SeatTypeFromSession == SeatTypes.HM)
                    {
                        return res && !string.IsNullOrEmpty(ConfigurationInfo.SDriveConfig.SmfSenderUser) && !string.IsNullOrEmpty(ConfigurationInfo.SDriveConfig.SmfSenderPassword);
                    }
                    else if (SeatTypeFromSession == SeatTypes.FK)
                    {
                        return res && !string.IsNullOrEmpty(ConfigurationInfo.SDriveConfig.SmfReceiverUser) && !string.IsNullOrEmpty(ConfigurationInfo.SDriveConfig.SmfReceiverPassword);
                    }
                }

                return res;
            }
        }

        /// <summary>
        /// Records and broadcasts a connection state. Listeners are called only when the state
        /// differs from the last one sent or forceInvoke is true, and each call goes through
        /// SynchroContextTool.InvokeAction under the listener lock. The task manager's pause flag
        /// is updated on every call, changed or not, so any state other than Connected pauses it:
        /// NoConfig, NotConnected and NotAvailable alike.
        /// </summary>
        private void driverStateChanged(StateSdConnection state, bool forceInvoke = false)
        {
            // Notify listeners about SD Driver state if changed
            if (forceInvoke || state != sdConnectionState)
            {
                // The field is updated before the listeners run, and the lambda reads the field,
                // not the state argument, at the moment it is executed.
                sdConnectionState = state;

                lock (stateChangedHandlers)
                {
                    foreach (var handler in stateChangedHandlers)
                    {
                        SynchroContextTool.InvokeAction(() => handler(sdConnectionState));
                    }
                }
            }

            // Change task manager state
            TasksManager.IsManagerPaused = state != StateSdConnection.Connected;
        }

        /// <summary>
        /// Validates the configuration, creates the drive client once, then sets its suspension.
        /// The three throws happen before the try block, so they reach the caller; everything after
        /// them is logged instead. Every call in this file passes no argument, so config is false
        /// and only IsSdConfigured decides between the two branches below.
        /// </summary>
        private void InitializeSdriveClient(bool config = false)
        {
            if (ConfigurationInfo == null)
            {
                throw new System.Exception("Brak konfiguracji odczytanej z bazy.");
            }

            if (ConfigurationInfo.SDriveConfig == null)
            {
                throw new System.Exception("Nie określono katalogu z plikami SageDrive.");
            }

            if (ConfigurationInfo.SDriveConfig.Company == null)
            {
                throw new System.Exception("Brak danych firmy.");
            }

            try
            {
                if (drive == null)
                {
                    // Any seat other than HM, Unknown included, uses the receiver credentials.
                    var login = this.SeatTypeFromSession == SeatTypes.HM
                        ? ConfigurationInfo.SDriveConfig.SmfSenderUser
                        : ConfigurationInfo.SDriveConfig.SmfReceiverUser;

                    var password = this.SeatTypeFromSession == SeatTypes.HM
                        ? ConfigurationInfo.SDriveConfig.SmfSenderPassword
                        : ConfigurationInfo.SDriveConfig.SmfReceiverPassword;

                    // Registration data comes from the session parameters, not from the stored
                    // configuration, so it holds whatever company details were put into
                    // SessionParameters.
                    var registrationData = new CurrentData
                    {
                        City = SessionParameters.CompanyCity,
                        Email = SessionParameters.CompanyEmail,
                        FlatNo = SessionParameters.CompanyFlatNo,
                        KRS = SessionParameters.CompanyKRS,
                        Name = SessionParameters.CompanyName,
                        NIP = SessionParameters.CompanyVATNumber,
                        Phone = SessionParameters.CompanyPhone,
                        PostCode = SessionParameters.CompanyPostCode,
                        REGON = SessionParameters.CompanyREGON,
                        SageSerialNumber = SessionParameters.SageSerialNumber,
                        Street = SessionParameters.CompanyStreet,
                        StreetNo = SessionParameters.CompanyStreetNo
                    };
                    // Created with the API address resolved in the constructor and with the log
                    // repository current at this point.
                    this.drive = new SmerfDrive(login, password, this.apiUrl, registrationData, logRepository);

                    // The logged-in flag and user are written into the configuration only when the
                    // service reports itself configured and both credentials are non-empty;
                    // otherwise the stored values are left as they were.
                    if (this.SecurityService.IsSdConfigured() && !string.IsNullOrEmpty(login) && !string.IsNullOrEmpty(password))
                    {
                        ConfigurationInfo.SDriveConfig.IsUserLogged = drive.IsAuthorized;
                        ConfigurationInfo.SDriveConfig.LoggedUser = login;
                    }

                    // Subscribed once, at creation; Deinitialize removes this same handler.
                    this.drive.AuthorizationChanged += Drive_AuthorizationChanged;
                }

                // Suspend drive communication if not configured, up to configuration
                if (config || this.SecurityService.IsSdConfigured())
                {
                    try
                    {
                        var temp = drive.CommunicationSuspended;
                    }
                    catch (Exception e)
                    {
                        NetworkTools.TraceError(e);
                        logRepository.SaveException(e);
                    }
                }
                else
                {
                    drive.CommunicationSuspended = true;
                }
            }
            catch (Exception exc)
            {
                logRepository.SaveException(exc);
            }
            finally
            {
                // The finally block applies the suspension requested through Initialize even when
                // setup failed, if a drive was made.
                if (this.suspendComunication && this.drive != null)
                {
                    this.drive.CommunicationSuspended = true;
                }
            }
        }

        /// <summary>
        /// Runs on each synchronizationTimer tick. No synchronizing object is set on the timer
        /// here, so ticks arrive on thread-pool threads. Only HM and FK seats register work, and
        /// failures while registering are logged so that they are recorded.
        /// </summary>
        private void SynchronizationTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (SeatTypeFromSession == SeatTypes.FK)
                {
                    SynchronizeDataFromSdToFk();
                }
                if (SeatTypeFromSession == SeatTypes.HM)
                {
                    SynchronizeDataFromSdToHm();
                }
            }
            catch (Exception exc)
            {
                logRepository.SaveException(exc);
            }
        }

        /// <summary>
        /// Authorizes SageDrive client with credentials stored in the database
        /// (by Configuration Form on first run)
        /// </summary>
        private void AuthorizeDrive()
        {
            if (!IsConfigValid)
            {
                driverStateChanged(StateSdConnection.NoConfig);
                return;
            }

            try
            {
                var isNetworkAvailable = NetworkTools.CheckNetworkConnection(true);

                if (isNetworkAvailable)
                {
                    // A failed connection check suspends communication; the finally block then
                    // reports NotConnected.
                    if (!drive.CheckConnection().Success)
                    {
                        drive.CommunicationSuspended = true;
                    }
                    else
                    {
                        ConfigurationInfo.SDriveConfig.IsUserLogged = drive.IsAuthorized;
                    }
                }
                else
                {
                    drive.CommunicationSuspended = true;
                }
            }
            catch (Exception exc)
            {
                logRepository.SaveException(exc);
            }
            finally
            {
                if (drive.IsAuthorized && !drive.CommunicationSuspended)
                {
                    // The archive check runs only when the security service is not yet
                    // initialised; an unavailable company shows a message box and sets
                    // NotConnected.
                    if (!this.SecurityService.IsSdInitialised())
                    {
                        if (!drive.ArchiveIsEnabled(ConfigurationInfo.SDriveConfig.Company.CompanyId))
                        {
                            System.Windows.MessageBox.Show("Firma wskazana w konfiguracji nie jest dostępna dla zalogowanego użytkownika.",
                                "Błąd konfiguracji", MessageBoxButton.OK, MessageBoxImage.Hand);

                            driverStateChanged(StateSdConnection.NotConnected);
                        }
                        else
                        {
                            driverStateChanged(StateSdConnection.Connected);
                        }
                    }
                    else
                    {
                        driverStateChanged(StateSdConnection.Connected);
                    }
                }
                else
                {
                    driverStateChanged(StateSdConnection.NotConnected);
                }
            }
        }

        /// <summary>
        /// Matches the single-argument signature of the client's AuthorizationChanged event and
        /// forwards it without forcing a notification.
        /// </summary>
        private void Drive_AuthorizationChanged(string obj)
        {
            Drive_AuthorizationChanged(obj, false);
        }

        /// <summary>
        /// An empty or null user name means not logged in and maps to NotConnected; any other
        /// value means Connected.
        /// </summary>
        private void Drive_AuthorizationChanged(string obj, bool forceEvent)
        {
            ConfigurationInfo.SDriveConfig.LoggedUser = obj;
            ConfigurationInfo.SDriveConfig.IsUserLogged = !string.IsNullOrEmpty(obj);

            driverStateChanged(!string.IsNullOrEmpty(obj) ? StateSdConnection.Connected : StateSdConnection.NotConnected, forceEvent);

            if (this.AuthorizationChangedConfigRefresh != null)
            {
                this.AuthorizationChangedConfigRefresh.Invoke(obj);
            }
        }

        /// <summary>
        /// Loads the configuration for the session's company. It returns false when there is no
        /// config repository, no record or an empty configuration string, and on any exception,
        /// which is logged. In those cases ConfigurationInfo is at least the empty object from
        /// CreateConfig, and Initialize stops before InitiateSmf.
        /// </summary>
        private bool ReadConfig()
        {
            if (configRepository == null)
            {
                return false;
            }
            try
            {
                var hadConfig = this.ConfigurationInfo != null;
                CreateConfig();
                var cfgRecord = configRepository.GetRecordByCompanyId(SessionParameters.CompanyId);
                if (cfgRecord == null || string.IsNullOrEmpty(cfgRecord.Configuration))
                {
                    return false;
                }
                // When a configuration was already held, the expiration period read before the XML
                // load is carried over into the freshly loaded configuration, so the value held in
                // memory wins over the one stored in the database record.
                var cleaningPeriod = ConfigurationInfo.SDriveConfig.FilesExpirationPeriod;
                this.ConfigurationInfo = ConfigInfo.FromXML(cfgRecord.Configuration, this.seatTypeForSession);

                if (hadConfig && ConfigurationInfo.SDriveConfig.FilesExpirationPeriod != cleaningPeriod)
                {
                    ConfigurationInfo.SDriveConfig.FilesExpirationPeriod = cleaningPeriod;
                }

                // Worked example: with FilesExpirationPeriod 30 and today as day N, the start date
                // is midnight of day N minus 31. A period of 0 gives midnight of yesterday.
                this.SdSynchronzationStartDate = DateTime.Now.Date.AddDays(-1 * (ConfigurationInfo.SDriveConfig.FilesExpirationPeriod + 1));
                return true;
            }
            catch (Exception exc)
            {
                logRepository.SaveException(exc);
                return false;
            }
        }

        /// <summary>
        /// Creates an empty configuration for the current seat only when none exists; an existing
        /// one is never replaced.
        /// </summary>
        private void CreateConfig()
        {
            if (this.ConfigurationInfo == null)
            {
                ConfigurationInfo = new ConfigInfo(seatTypeForSession);
            }
        }

        /// <summary>
        /// Writes the whole configuration as XML into the company's record, and does nothing
        /// without a repository. A failure while reading the existing record is logged and a new
        /// record is built instead. A failure in SaveRecord is not caught and reaches the caller.
        /// </summary>
        internal void SaveConfig()
        {
            if (configRepository == null)
            {
                return;
            }

            PwfConfigRecord cfgRecord = null;
            try
            {
                cfgRecord = configRepository.GetRecordByCompanyId(SessionParameters.CompanyId);
            }
            catch (Exception exc)
            {
                logRepository.SaveException(exc);
            }

            if (cfgRecord == null)
            {
                cfgRecord = new PwfConfigRecord();
            }

            cfgRecord.CompanyId = SessionParameters.CompanyId;
            cfgRecord.Configuration = ConfigInfo.ToXML(this.ConfigurationInfo);
            configRepository.SaveRecord(cfgRecord);
        }

        /// <summary>
        /// Shorter form: no imported-documents service and a newly created log repository.
        /// </summary>
        public void Initialize(IPwfTaskRepository taskRepository, IPwfConfigRepository configRepository,
                               ISdFileRepository fileRepository, string edsAssemblyFullName, bool suspendComunication)
        {
            this.Initialize(taskRepository, configRepository, fileRepository, null, new LogRepository(), edsAssemblyFullName, suspendComunication);
        }

        /// <summary>
        /// Stores the collaborators, replacing the log repository created by the constructor, and
        /// starts listening for network changes before reading the configuration. That subscription
        /// stays even when ReadConfig fails and the method returns early;
        /// networkAvailabilityChanged then returns at once while the configuration is invalid or no
        /// client exists.
        /// </summary>
        public void Initialize(IPwfTaskRepository taskRepository, IPwfConfigRepository configRepository,
                               ISdFileRepository fileRepository, IImportedDocuments importedDocuments, ILogRepository logRepository, string edsAssemblyFullName, bool suspendComunication)
        {
            this.taskRepository = taskRepository;
            this.configRepository = configRepository;
            this.fileRepository = fileRepository;
            this.importedDocuments = importedDocuments;
            this.logRepository = logRepository;
            _edsAssemblyFullName = edsAssemblyFullName;
            this.suspendComunication = suspendComunication;

            NetworkChange.NetworkAvailabilityChanged += networkAvailabilityChanged;

            if (!ReadConfig())
            {
                return;
            }

            InitiateSmf();
        }

        /// <summary>
        /// Brings the session into working state. It sets the exchange folder, applies the
        /// filePeriod override, checks the EDS assembly, creates and authorizes the client, runs
        /// the task manager and starts the timers. It needs ConfigurationInfo with SDriveConfig
        /// set; ReadConfig returning true has already dereferenced SDriveConfig, and
        /// ValidateAdminSmfAccount calls this after CreateConfig.
        /// </summary>
        public void InitiateSmf()
        {
            this.ConfigurationInfo.LocalFolder = SessionParameters.ExchangeFilesDirectory;

            if (this.filePeriod.HasValue)
            {
                // Worked example: smfFilePeriod 7 makes the expiration period 7 and the start date
                // midnight of day N minus 8, overriding what ReadConfig computed.
                this.ConfigurationInfo.SDriveConfig.FilesExpirationPeriod = this.filePeriod.Value;
                this.SdSynchronzationStartDate = DateTime.Now.Date.AddDays(-1 * (ConfigurationInfo.SDriveConfig.FilesExpirationPeriod + 1));
            }

            ConfigurationInfo.edsAssemblyFullName = _edsAssemblyFullName;
            // The assembly name is checked by loading it, and the outcome is stored in the
            // configuration next to the name.
            ConfigurationInfo.edsAssemblyLoaded = EdsAssemblyExists(_edsAssemblyFullName);

            InitializeSdriveClient();
            AuthorizeDrive();

            // The task manager is initialized and given this object before any timer starts, so
            // the first tick can already register tasks.
            tasksManager.Initialize();
            tasksManager.Run(this);

            // Start timers
            testTimer.Interval = new TimeSpan(0, 3, 0).TotalMilliseconds;
            // Three minutes is 180000 ms between connection checks by Timer_Elapsed.
            testTimer.Elapsed += Timer_Elapsed;
            testTimer.Start();

            if (SessionParameters != null)
            {
                synchronizationTimer.Elapsed += SynchronizationTimer_Elapsed;
                // The interval is set here, but the timer starts only in
                // StartAutomaticSynchronization, when automatic synchronization is on.
                synchronizationTimer.Interval = ConfigurationInfo.SDriveConfig.SynchronizationTotalMillisecondsInterval;
                // For an FK seat, files reported missing are put back to Downloading.
                // SynchronizeToFk queues every record in that state whose version matches the
                // drive, so the next synchronization downloads them again.
                if (this.DocumentService != null && SeatTypeFromSession == SeatTypes.FK)
                {
                    var missingFiles = this.DocumentService.GetMissingFiles();
                    foreach (var f in missingFiles)
                    {
                        this.FileRepository.UpdateInternalState(f.Id, (short)InternalState.Downloading);
                    }
                }
                // With communication suspended, neither synchronization nor cleanup is started;
                // Timer_Elapsed retries the synchronization start on a later tick once the
                // suspension is lifted.
                if (!drive.CommunicationSuspended)
                {
                    StartAutomaticSynchronization();
                    this.ReduceExpiredData();
                }
            }
        }

        /// <summary>
        /// Registers one synchronization for the seat at once and then starts the periodic timer,
        /// but only when automatic synchronization is enabled. For an Unknown seat only the timer
        /// is started, and its ticks do nothing.
        /// </summary>
        private void StartAutomaticSynchronization()
        {
            if (ConfigurationInfo.SDriveConfig.AutomaticSynchronization)
            {
                if (SeatTypeFromSession == SeatTypes.FK)
                {
                    SynchronizeDataFromSdToFk();
                }

                if (SeatTypeFromSession == SeatTypes.HM)
                {
                    SynchronizeDataFromSdToHm();
                }

                synchronizationTimer.Start();
            }
        }

        /// <summary>
        /// Tears the session down. Deinitializing listeners are started with BeginInvoke and not
        /// awaited, so they run alongside the rest of this method. Timers stop before the task
        /// manager, so no tick registers new work while StopTaskManager waits. The client is
        /// suspended and disposed, the task collections are disposed and the repository fields
        /// cleared, while the drive field keeps the disposed object.
        /// </summary>
        public void Deinitialize()
        {
            if (Deinitializing != null)
            {
                foreach (EventHandler handler in Deinitializing.GetInvocationList())
                {
                    handler.BeginInvoke(null, new EventArgs(), null, null);
                }
            }

            synchronizationTimer.Stop();
            testTimer.Stop();

            StopTaskManager();

            synchronizationTimer.Elapsed -= SynchronizationTimer_Elapsed;
            testTimer.Elapsed -= Timer_Elapsed;

            NetworkChange.NetworkAvailabilityChanged -= networkAvailabilityChanged;

            if (drive != null)
            {
                drive.AuthorizationChanged -= Drive_AuthorizationChanged;
                drive.CommunicationSuspended = true;
                drive.Dispose();
            }
            mySessionTasks?.Dispose();
            otherSessionsTasks?.Dispose();
            mySessionTasks = otherSessionsTasks = null;
            taskRepository = null;
            configRepository = null;
            fileRepository = null;
            tasksManager.Deinitialize();
            SynchroContextTool.Deinitialize();

            Trace.Flush();
        }

        /// <summary>
        /// Asks the task manager to stop, then polls its State every 100 ms until it is Ready or
        /// about 30 seconds have passed, roughly 300 polls. It returns in both cases and blocks the
        /// calling thread meanwhile.
        /// </summary>
        private void StopTaskManager()
        {
            tasksManager.Stop();
            if (TasksManager.State != TaskManagerState.Ready)
            {
                var start = DateTime.Now;
                while (true)
                {
                    Thread.Sleep(100);
                    if (TasksManager.State == TaskManagerState.Ready)
                    {
                        break;
                    }
                    if ((DateTime.Now - start).TotalSeconds > 30)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Network loss always reports NotConnected; restored network reports Connected only
        /// when the drive is still authorized, otherwise nothing changes.
        /// </summary>
        private void networkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            // Nothing is reported until the configuration is valid and a client exists.
            if (!IsConfigValid || drive == null)
            {
                return;
            }

            if (e.IsAvailable)
            {
                if (drive.IsAuthorized)
                {
                    driverStateChanged(StateSdConnection.Connected);
                    return;
                }
            }
            else
            {
                driverStateChanged(StateSdConnection.NotConnected);
            }
        }

        /// <summary>
        /// Reports whether the EDS assembly can be loaded by its full name. Names shorter than
        /// three characters return false without loading; Count() here counts the string's
        /// characters. Assembly.Load throws when the assembly cannot be found, which is logged and
        /// gives false. A successful check leaves the assembly loaded in the application domain.
        /// </summary>
        private bool EdsAssemblyExists(string edsAssemblyFullName)
        {
            if (string.IsNullOrEmpty(edsAssemblyFullName) || edsAssemblyFullName.Count() < 3)
            {
                return false;
            }

            try
            {
                if (Assembly.Load(edsAssemblyFullName) != null)
                {
                    return true;
                }
            }
            catch (Exception exc)
            {
                logRepository.SaveException(exc);
            }
            return false;
        }

        /// <summary>
        /// Runs every three minutes on a thread-pool thread. After refreshing the connection state,
        /// it restarts automatic synchronization when the synchronization timer is not running and
        /// communication is active. This covers the case where InitiateSmf skipped the start
        /// because communication was suspended.
        /// </summary>
        private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            CheckSDConnection();

            // Refresh communication state
            if (!synchronizationTimer.Enabled && !drive.CommunicationSuspended)
            {
                StartAutomaticSynchronization();
            }
        }

        /// <summary>
        /// Probes the connection and publishes the result. Without network the result is
        /// NotConnected; with network, HM and FK seats check their own credentials and get
        /// Connected or NotConnected, while other seats keep NotAvailable. Connected and
        /// NotConnected go through Drive_AuthorizationChanged, which also updates LoggedUser and
        /// raises AuthorizationChangedConfigRefresh; a Connected result with an empty
        /// LoggedUserName still ends as NotConnected there. configValidation false lets Save run
        /// the check after clearing credentials.
        /// </summary>
        private void CheckSDConnection(bool forceEventInvoke = false, bool configValidation = true)
        {
            if (configValidation && !IsConfigValid)
            {
                return;
            }

            StateSdConnection result = StateSdConnection.NotAvailable;
            if (NetworkTools.CheckNetworkConnection(true))
            {
                // For an Unknown seat the result stays NotAvailable and only driverStateChanged is called.
                if (SeatTypeFromSession != SeatTypes.Unknown)
                {
                    var login = this.SeatTypeFromSession == SeatTypes.HM
                        ? ConfigurationInfo.SDriveConfig.SmfSenderUser
                        : ConfigurationInfo.SDriveConfig.SmfReceiverUser;

                    var password = this.SeatTypeFromSession == SeatTypes.HM
                        ? ConfigurationInfo.SDriveConfig.SmfSenderPassword
                        : ConfigurationInfo.SDriveConfig.SmfReceiverPassword;

                    result = drive.CheckConnection(login, password).Success
                            ? StateSdConnection.Connected
                            : StateSdConnection.NotConnected;
                }
            }
            else
            {
                result = StateSdConnection.NotConnected;
            }

            if (result == StateSdConnection.NotAvailable)
            {
                driverStateChanged(result, forceEventInvoke);
            }
            else
            {
                Drive_AuthorizationChanged(result == StateSdConnection.Connected ? drive.LoggedUserName : string.Empty, forceEventInvoke);
            }
        }

        /// <summary>
        /// Returns the configuration control; editable false yields a disabled control.
        /// </summary>
        public PrilaDex.PWF.UI.UserControls.SmfConfiguration GetConfigControl(bool editable)
        {
            return GetSmfConfigurationControl(editable);
        }

        /// <summary>
        /// The task grid of this session. Its rows are the session's: one collection, shared by every
        /// task control of the session and ended with it.
        /// </summary>
        public TasksControl GetTasksControl()
        {
            var control = new TasksControl();
            // The collection is built with the Dispatcher of whichever control first causes its
            // creation; later controls, including those from GetTasksAllSessionsControl, reuse it.
            control.MySessionTasks.WorkingTasksCollection = mySessionTasks ?? (mySessionTasks = new SessionTasksCollection(this, false, control.Dispatcher));
            return control;
        }

        /// <summary>
        /// The task grids of this session and of the company's other sessions.
        /// </summary>
        public TasksAllSessionsControl GetTasksAllSessionsControl()
        {
            var control = new TasksAllSessionsControl();
            control.MySessionTasks.WorkingTasksCollection = mySessionTasks ?? (mySessionTasks = new SessionTasksCollection(this, false, control.Dispatcher));
            // The second constructor argument is true for the collection of the company's other
            // sessions and false for this session's own one; both are created lazily, as in
            // GetTasksControl.
            control.OtherSessionsTasks.WorkingTasksCollection = otherSessionsTasks ?? (otherSessionsTasks = new SessionTasksCollection(this, true, control.Dispatcher));
            return control;
        }

        /// <summary>
        /// Tears the session down first and only then forwards the same sender and arguments to the
        /// OnSystemLogout listeners.
        /// </summary>
        private void SystemEvents_SessionEnding(object sender, SessionEndingEventArgs e)
        {
            Deinitialize();
            if (this.OnSystemLogout != null)
            {
                this.OnSystemLogout(sender, e);
            }
        }

        private SeatTypes SeatTypeFromSession
        {
            get { return seatTypeForSession; }
        }

        /// <summary>
        /// Always allows closing; no running task is checked.
        /// </summary>
        public InfoResult CanClose()
        {
            return new InfoResult
            {
                Result = true
            };
        }

        /// <summary>
        /// Goes through the DocumentService property, so it creates the service if it does not
        /// exist yet.
        /// </summary>
        public void SetEdsCredentials(EdsCredentials credentials)
        {
            DocumentService.EdsInfo = credentials;
        }

        /// <summary>
        /// Only registers a Synchronize task; the listing and comparison run later inside the task
        /// manager with its cancellation token. Nothing is registered while communication is
        /// suspended.
        /// </summary>
        private void SynchronizeDataFromSdToFk()
        {
            if (!this.drive.CommunicationSuspended)
            {
                TasksManager
                    .RegisterTask(
                        TypeTask.Synchronize
                        , new TaskAction(cancelTken =>
                        {
                            SynchronizeData(cancelTken, this.SynchronizeToFk);
                        }), null);
            }
        }

        /// <summary>
        /// Same as the FK variant, but with SynchronizeToHm as the comparison step.
        /// </summary>
        private void SynchronizeDataFromSdToHm()
        {
            if (!this.drive.CommunicationSuspended)
            {
                TasksManager
                    .RegisterTask(
                        TypeTask.Synchronize
                        , new TaskAction(cancelTken =>
                        {
                            SynchronizeData(cancelTken, this.SynchronizeToHm);
                        }), null);
            }
        }

        /// <summary>
        /// Common part of both synchronizations. It requires network, lists drive files created on
        /// or after SdSynchronzationStartDate and hands them to the seat-specific method. Missing
        /// network throws an ArgumentException, ending the task action with it. Cancellation is
        /// checked before and after the listing, which is materialized to an array first.
        /// </summary>
        private void SynchronizeData(CancellationToken cancelToken, Action<CancellationToken, IFile[]> synchronizationMethod)
        {
            if (!NetworkTools.CheckNetworkConnection(true))
            {
                throw new ArgumentException("Brak połączenia z Internetem - zadanie nie zostanie zrealizowane.");
            }

            cancelToken.ThrowIfCancellationRequested();

            // The filter sets only the creation-date bound; no company id is put into it.
            var filterWithoutCompanyId = new SDFileRecordFilter()
            {
                RecordFrom = new SDFileRecordUI
                {
                    FileCreationDate = SdSynchronzationStartDate
                }
            };
            var filesOnSd = this.DocumentService.GetFileListFromSd(filterWithoutCompanyId).ToArray();

            cancelToken.ThrowIfCancellationRequested();

            synchronizationMethod(cancelToken, filesOnSd);
        }

        /// <summary>
        /// Updates known records from the drive, then exports pending ones again. A drive file with
        /// no local record for the same company and original name is skipped here.
        /// </summary>
        private void SynchronizeToHm(CancellationToken cancelToken, IFile[] filesOnSd)
        {
            // Sentinel value: a stored FileCreationDate exactly equal to it is treated as not set
            // and is replaced by the drive's date.
            DateTime startDate = new DateTime(1753, 1, 1, 0, 0, 0);

            // Synchronize information
            foreach (var fileOnDrive in filesOnSd)
            {
                cancelToken.ThrowIfCancellationRequested();

                var fileInDB = this.fileRepository.GetRecord(SessionParameters.CompanyId, fileOnDrive.OriginalName);
                if (fileInDB != null)
                {
                    var creationDateUpdateNeeded = DateTime.Compare(fileInDB.FileCreationDate, startDate) == 0;
                    // The update date only moves forward: it is replaced when the local one is
                    // earlier, never when it is later.
                    var updateDateUpdateNeeded = DateTime.Compare(fileInDB.FileUpdateDate, fileOnDrive.FileUpdateDate) < 0;
                    var acceptedVersionUpdateNeeded = fileInDB.AcceptedVersion != (short)fileOnDrive.AcceptedVersion;
                    if (creationDateUpdateNeeded || updateDateUpdateNeeded || acceptedVersionUpdateNeeded)
                    {
                        if (creationDateUpdateNeeded)
                        {
                            fileInDB.FileCreationDate = fileOnDrive.FileCreationDate;
                        }
                        if (updateDateUpdateNeeded)
                        {
                            fileInDB.FileUpdateDate = fileOnDrive.FileUpdateDate;
                        }
                        if (acceptedVersionUpdateNeeded)
                        {
                            fileInDB.AcceptedVersion = (short)fileOnDrive.AcceptedVersion;
                        }
                        this.fileRepository.SaveRecord(fileInDB, true);
                        // A file-state event is raised only when the accepted version changed, and
                        // only after the record is saved.
                        if (acceptedVersionUpdateNeeded)
                        {
                            this.DocumentService.RunEventFileStateChange(fileInDB.FileName);
                        }
                    }
                }
            }

            // Set document state to awaiting for import
            var filesRecords = this.fileRepository.GetRecords(SessionParameters.CompanyId, (short)InternalState.ToBeImported, (short)InternalState.Problem).ToList();
            // Every record returned for the two states passed is exported again through
            // DocumentService.
            foreach (var fileRecord in filesRecords)
            {
                cancelToken.ThrowIfCancellationRequested();

                this.DocumentService.ExportFile(fileRecord.FileName);
            }

            // Update files state if needed
            var filesRecords2 = this.fileRepository.GetRecords(SessionParameters.CompanyId, (short)InternalState.ToBeImported, (short)InternalState.ToBeImported).ToList();
            // The second query passes ToBeImported as both states, so those records are exported
            // once more in this pass.
            foreach (var fileRecord in filesRecords2)
            {
                cancelToken.ThrowIfCancellationRequested();

                this.DocumentService.ExportFile(fileRecord.FileName);
            }
        }

        /// <summary>
        /// Registers drive files locally, decides which need downloading and which await approval,
        /// then queues the downloads before changing approval states on the drive. A file starts as
        /// Downloading, and an Accepted or Sended drive state makes it Imported. Example: a new
        /// file that is Sended with AcceptedVersion 0 becomes WaitingForApproval and gets
        /// AcceptedVersion equal to its Version. It is not downloaded and is handed to
        /// ChangeFileStateOnDrive at the end.
        /// </summary>
        private void SynchronizeToFk(CancellationToken cancelToken, IFile[] filesOnSd)
        {
            var filesToDownload = new List<Tuple<SdFileRecord, IFile>>();
            var filesWaitingForApproval = new List<Tuple<SdFileRecord, IFile>>();
            // Synchronize information, register new
            foreach (var fileOnDrive in filesOnSd)
            {
                cancelToken.ThrowIfCancellationRequested();

                var internalState = InternalState.Downloading;
                if (fileOnDrive.State == DocumentState.Accepted || fileOnDrive.State == DocumentState.Sended)
                {
                    internalState = InternalState.Imported;
                }

                var fileInDB = this.fileRepository.GetRecord(SessionParameters.CompanyId, fileOnDrive.OriginalName);
                // New files are saved and announced through RunEventFileStateChange before being
                // queued; a new Imported file, such as an Accepted one, is saved but not queued
                // for download.
                if (fileInDB == null)
                {
                    if (fileOnDrive.State == DocumentState.Sended && fileOnDrive.AcceptedVersion == 0)
                    {
                        internalState = InternalState.WaitingForApproval;
                    }

                    fileInDB = new SdFileRecord();
                    fileInDB.CopyFrom(fileOnDrive);
                    fileInDB.CompanyId = SessionParameters.CompanyId;
                    // Saved with its download state, so a download that fails now is queued
                    // again by the next synchronization.
                    fileInDB.InternalState = (short)internalState;

                    if (internalState == InternalState.Downloading)
                    {
                        // The State column receives the numeric value of
                        // InternalState.Downloading, the same value the version-equal branch below
                        // tests for.
                        fileInDB.State = (short)InternalState.Downloading;
                    }

                    if (internalState == InternalState.WaitingForApproval)
                    {
                        fileInDB.AcceptedVersion = fileInDB.Version;
                        filesWaitingForApproval.Add(new Tuple<SdFileRecord, IFile>(fileInDB, fileOnDrive));
                    }

                    this.fileRepository.SaveRecord(fileInDB);
                    this.DocumentService.RunEventFileStateChange(fileInDB.FileName);

                    if (internalState == InternalState.Downloading)
                    {
                        filesToDownload.Add(new Tuple<SdFileRecord, IFile>(fileInDB, fileOnDrive));
                    }
                }
                else
                {
                    // ArchiveGuid is assigned on every pass, a missing UUID giving Guid.Empty, but
                    // it reaches the repository only through the SaveRecord in the version-changed
                    // branch.
                    fileInDB.ArchiveGuid = fileOnDrive.ArchiveUUID ?? Guid.Empty;
                    // Example: local version 2 and drive version 3 in a state other than Accepted
                    // or Sended give Downloading. The record then takes the drive's fields, its
                    // State becomes the Imported value and it is queued for download.
                    if (fileInDB.Version != fileOnDrive.Version)
                    {
                        // Here the local AcceptedVersion is tested, whereas new files test the
                        // drive's.
                        if (fileOnDrive.State == DocumentState.Sended && fileInDB.AcceptedVersion == 0)
                        {
                            internalState = InternalState.WaitingForApproval;
                        }

                        fileInDB.DocumentDate = fileOnDrive.DocumentDate;
                        fileInDB.DocumentKind = (short)fileOnDrive.DocumentKind;
                        fileInDB.DocumentNumber = fileOnDrive.DocumentNumber;
                        fileInDB.FileUpdateDate = fileOnDrive.FileUpdateDate;
                        fileInDB.HasElectronicForm = fileOnDrive.HasElectronicForm;
                        fileInDB.InternalState = (short)internalState;
                        fileInDB.RealName = fileOnDrive.FileName;
                        fileInDB.SynchronizationDate = DateTime.Now;
                        fileInDB.Version = (short)fileOnDrive.Version;
                        fileInDB.State = (short)fileOnDrive.State;

                        if (internalState == InternalState.Downloading)
                        {
                            fileInDB.State = (short)InternalState.Imported;
                        }

                        if (internalState == InternalState.WaitingForApproval)
                        {
                            fileInDB.AcceptedVersion = fileInDB.Version;
                            filesWaitingForApproval.Add(new Tuple<SdFileRecord, IFile>(fileInDB, fileOnDrive));
                        }

                        this.fileRepository.SaveRecord(fileInDB);
                        this.DocumentService.RunEventFileStateChange(fileInDB.FileName);

                        if (internalState == InternalState.Downloading)
                        {
                            filesToDownload.Add(new Tuple<SdFileRecord, IFile>(fileInDB, fileOnDrive));
                        }
                    }
                    else
                    {
                        if (fileInDB.InternalState == (short)InternalState.Downloading) // This is registered for download, but could be 'waiting'
                        {
                            filesToDownload.Add(new Tuple<SdFileRecord, IFile>(fileInDB, fileOnDrive));
                        }

                        // An Imported record whose State holds the Downloading or Imported value
                        // is fetched again when its file is missing from the local exchange
                        // folder.
                        if (fileInDB.InternalState == (short)InternalState.Imported)
                        {
                            if (fileInDB.State == (short)InternalState.Downloading || fileInDB.State == (short)InternalState.Imported)
                            {
                                if (!fileInDB.ExistsFileToImport(ConfigurationInfo.LocalFolder))
                                {
                                    filesToDownload.Add(new Tuple<SdFileRecord, IFile>(fileInDB, fileOnDrive));
                                }
                            }
                        }
                    }
                }
            }

            // Download documents after local synchronization
            DownloadMissingFiles(cancelToken, filesToDownload);

            // Update files state if needed
            foreach (var fileSync in filesWaitingForApproval)
            {
                // Approval states on the drive change only after all downloads were registered. A
                // cancellation here leaves the remaining files unchanged on the drive, while their
                // records were already saved as WaitingForApproval.
                cancelToken.ThrowIfCancellationRequested();

                this.DocumentService.ChangeFileStateOnDrive(fileSync.Item1, fileSync.Item2);
            }
        }

        /// <summary>
        /// Turns each pair into a download task that moves the record to Imported through
        /// DocumentService, with an adequacy check on the record. Tasks are registered in batches:
        /// a batch goes out once it holds more than 200, followed by a two-second pause. Example:
        /// 450 files give batches of 201, 201 and 48, with two pauses. Without permission nothing
        /// is registered, and records left in Downloading are picked up by the next
        /// synchronization.
        /// </summary>
        private void DownloadMissingFiles(CancellationToken cancelToken, IEnumerable<Tuple<SdFileRecord, IFile>> fileRecordsToDownload)
        {
            if (this.SecurityService.CheckPermisions(false))
            {
                var tasks = new List<Tuple<ITaskAction, ITaskAdequacy>>();

                foreach (var record in fileRecordsToDownload)
                {
                    cancelToken.ThrowIfCancellationRequested();

                    tasks.Add(
                        new Tuple<ITaskAction, ITaskAdequacy>(
                            new SdFileIFileTaskAction(record.Item1, record.Item2, InternalState.Imported, this.DocumentService.DownloadAndUnzipFiles2, this.DocumentService.ChangeInternalState),
                            new SdFileTaskAdequacy(fileRepository, record.Item1)));

                    if (tasks.Count > 200)
                    {
                        TasksManager.RegisterTasks(TypeTask.GetFile, tasks.ToArray());
                        tasks.Clear();
                        Thread.Sleep(2000);
                    }
                }

                if (tasks.Count > 0)
                {
                    TasksManager.RegisterTasks(TypeTask.GetFile, tasks.ToArray());
                }
            }
        }

        /// <summary>
        /// Schedules cleanup when communication is active, the expiration period is positive and
        /// the last cleaning time plus one day is before today's midnight. Example: cleaning at
        /// 10:00 on day N gives day N+1 at 10:00, which is later than midnight of N+1, so the next
        /// run comes on day N+2. The date is saved before the task runs, so a cancelled or failed
        /// cleanup still counts.
        /// </summary>
        private void ReduceExpiredData()
        {
            if (!this.drive.CommunicationSuspended
                && ConfigurationInfo.SDriveConfig.FilesExpirationPeriod > 0
                && (ConfigurationInfo.SDriveConfig.LastCleaningDate.AddDays(1) < DateTime.Now.Date))
            {
                ConfigurationInfo.SDriveConfig.LastCleaningDate = DateTime.Now;
                SaveConfig();
                TasksManager
                    .RegisterTask(
                        TypeTask.ReduceExpired
                        , new TaskAction((token) =>
                        {
                            this.ReduceData(token);
                        }), null);
            }
        }

        /// <summary>
        /// Deletes drive files created on or before the synchronization start date whose current
        /// version is the accepted one. Example: a period of 30 gives start day N minus 31. A file
        /// created that day with Version 2 and AcceptedVersion 2 is deleted; one created a day
        /// later, or with AcceptedVersion 1, is kept. A null list deletes nothing.
        /// </summary>
        private void ReduceData(CancellationToken cancelToken)
        {
            // Remove outdated files
            var filesOnBackend = this.drive.GetAllFilesForGroup(ConfigurationInfo.SDriveConfig.FilesExpirationPeriod);
            if (filesOnBackend != null)
            {
                var filesToBeRemoved = filesOnBackend.Where(x => x.FileCreationDate.Date <= this.SdSynchronzationStartDate && x.Version == x.AcceptedVersion).ToList();

                foreach (var file in filesToBeRemoved)
                {
                    cancelToken.ThrowIfCancellationRequested();
                    this.DocumentService.DeleteFile(file);
                }
            }
        }

        /// <summary>
        /// Applies the fields edited on the configuration screen, reauthenticates, adjusts the
        /// timer, saves and rechecks. Only the credentials, the synchronization settings and the
        /// company name and VAT number are copied; company id, folder and expiration period keep
        /// their current values.
        /// </summary>
        public void Save(ConfigInfo config)
        {
            ConfigurationInfo.SDriveConfig.SmfAdminUser = config.SDriveConfig.SmfAdminUser;
            ConfigurationInfo.SDriveConfig.SmfReceiverPassword = config.SDriveConfig.SmfReceiverPassword;
            ConfigurationInfo.SDriveConfig.SmfReceiverUser = config.SDriveConfig.SmfReceiverUser;
            ConfigurationInfo.SDriveConfig.SmfSenderPassword = config.SDriveConfig.SmfSenderPassword;
            ConfigurationInfo.SDriveConfig.SmfSenderUser = config.SDriveConfig.SmfSenderUser;
            ConfigurationInfo.SDriveConfig.AutomaticSynchronization = config.SDriveConfig.AutomaticSynchronization;
            ConfigurationInfo.SDriveConfig.SynchronizationInterval = config.SDriveConfig.SynchronizationInterval;
            ConfigurationInfo.SDriveConfig.Company.CompanyName = config.SDriveConfig.Company.CompanyName;
            ConfigurationInfo.SDriveConfig.Company.CompanyVATNumber = config.SDriveConfig.Company.CompanyVATNumber;

            // LoggedUser follows the seat's own user only when that seat's password is non-empty;
            // otherwise the previous LoggedUser stays.
            if (SeatTypeFromSession == SeatTypes.HM)
            {
                if (!string.IsNullOrEmpty(ConfigurationInfo.SDriveConfig.SmfSenderPassword))
                {
                    ConfigurationInfo.SDriveConfig.LoggedUser = ConfigurationInfo.SDriveConfig.SmfSenderUser;
                }
            }
            else if (SeatTypeFromSession == SeatTypes.FK)
            {
                if (!string.IsNullOrEmpty(ConfigurationInfo.SDriveConfig.SmfReceiverPassword))
                {
                    ConfigurationInfo.SDriveConfig.LoggedUser = ConfigurationInfo.SDriveConfig.SmfReceiverUser;
                }
            }

            // Refresh drive authentication
            if (string.IsNullOrEmpty(ConfigurationInfo.SDriveConfig.LoggedUser) || string.IsNullOrEmpty(ConfigurationInfo.SDriveConfig.LoggedUserPassword))
            {
                // Missing credentials deauthorize the client and publish the result at once,
                // forced and without the configuration check, since the configuration may now be
                // incomplete.
                drive.Deauthorize();
                this.CheckSDConnection(true, false);
            }
            else
            {
                drive.SetAuthenticationcredentials(ConfigurationInfo.SDriveConfig.LoggedUser, ConfigurationInfo.SDriveConfig.LoggedUserPassword);
            }

            // Start/stop automatic synchronization
            if (ConfigurationInfo.SDriveConfig.AutomaticSynchronization)
            {
                // A changed interval stops the timer before the new value is set; the block below
                // then starts it again.
                if (synchronizationTimer.Interval != ConfigurationInfo.SDriveConfig.SynchronizationTotalMillisecondsInterval)
                {
                    synchronizationTimer.Stop();
                    synchronizationTimer.Interval = ConfigurationInfo.SDriveConfig.SynchronizationTotalMillisecondsInterval;
                }

                if (!synchronizationTimer.Enabled)
                {
                    synchronizationTimer.Start();
                }
            }
            else
            {
                if (synchronizationTimer.Enabled)
                {
                    synchronizationTimer.Stop();
                }
            }

            // A suspension requested through Initialize is kept; otherwise communication is
            // resumed.
            if (!suspendComunication)
            {
                drive.CommunicationSuspended = false;
            }

            SaveConfig();
            this.SecurityService.Clear();

            // The final forced check reports the state even when it did not change.
            if (!drive.CommunicationSuspended)
            {
                this.CheckSDConnection(true);
            }
        }

        public IntPtr GetMainWindowHandle()
        {
            return new IntPtr(SessionParameters.AppWindowHandle);
        }

        /// <summary>
        /// Opens the client's registration address with the system's default handler; building the
        /// Uri throws when the address is not an absolute URI.
        /// </summary>
        public void GoToSmfRegistrationWebPage()
        {
            Process.Start(new ProcessStartInfo(new Uri(drive.GetCurrentRegistrationUrl()).AbsoluteUri));
        }

        /// <summary>
        /// When no client exists yet, a configuration is created and InitiateSmf runs in full,
        /// which also starts the task manager and timers. The cached security service is then
        /// replaced by one bound to the new client. Success requires valid credentials and admin
        /// rights. A failed check throws SmfException with a fixed message for AUTHENTICATION_ERROR
        /// and the service's own message otherwise.
        /// </summary>
        public void ValidateAdminSmfAccount(string smfAdminUser, string smfAdminPassword)
        {
            if (drive == null)
            {
                this.CreateConfig();
                this.InitiateSmf();
                securityService = new SecurityService(drive, ConfigurationInfo, seatTypeForSession);
            }

            var response = drive.CheckConnection(smfAdminUser, smfAdminPassword);

            if (response.Success)
            {
                if (!drive.HasAdminRights(smfAdminUser))
                {
                    throw new SmfException($"Konto {smfAdminUser} nie posiada praw administratora");
                }
            }
            else
            {
                throw new SmfException(response.ErrorCode.Equals("AUTHENTICATION_ERROR") ? $"Nieprawidłowy adres email lub hasło." : response.ErrorMessage);
            }
        }

        /// <summary>
        /// The two out dictionaries are separate copies of the same login map, so changes to one do
        /// not affect the other.
        /// </summary>
        public void GetUsersForAccount(
            string smfAdminUser,
            string smfAdminPassword,

            out Dictionary<int, string> sendersToInvite,
            out Dictionary<int, string> receiversToInvite)
        {
            var availableSdUsers = drive.GetAllLogins();

            sendersToInvite = new Dictionary<int, string>(availableSdUsers);
            receiversToInvite = new Dictionary<int, string>(availableSdUsers);
        }

        /// <summary>
        /// Authenticates as the admin, disables archive notifications, creates any missing user and
        /// groups the two. An id of null or 0 means no existing user was chosen, and a user is
        /// created only when the login is also unique. Example: sender id 5 and no receiver id,
        /// with a unique receiver login, creates the receiver, say id 9, and the group holds 5 and
        /// 9. With a non-unique receiver login the receiver stays 0 and the group holds only 5.
        /// </summary>
        public void SetUsersForAccount(string smfAdminUser,
                                                string smfAdminPassword,
                                                int? senderToInviteId,
                                                string senderToInvite,
                                                int? receiverToInviteId,
                                                string receiverToInvite)
        {
            drive.SetAuthenticationcredentials(smfAdminUser, smfAdminPassword);

            var senderId = senderToInviteId.GetValueOrDefault(0);
            var receiverId = receiverToInviteId.GetValueOrDefault(0);

            drive.DisableArchiveNotifications();

            if (senderId == 0 && drive.IsLoginUnique(senderToInvite))
            {
                senderId = drive.CreateUser(senderToInvite, null);
                if (senderId == 0)
                {
                    throw new SmfException($"Wystąpił błąd podczas tworzenia użytkownika {senderToInvite}.");
                }
            }

            if (receiverId == 0 && drive.IsLoginUnique(receiverToInvite))
            {
                receiverId = drive.CreateUser(receiverToInvite, null);
                if (receiverId == 0)
                {
                    throw new SmfException($"Wystąpił błąd podczas tworzenia użytkownika {receiverToInvite}.");
                }
            }

            // Ids of zero are filtered out, and a returned group id of 0 is treated as failure.
            var group = drive.CreateGroup(new List<int>
            {
                senderId,
                receiverId,
            }.Where(x => x > 0));
            if (group == 0)
            {
                throw new SmfException($"Konfiguracja zakończona niepowodzeniem. Zakończ obecny proces i uruchom go ponownie.");
            }
        }

        /// <summary>
        /// Requires only the network, checks that the logins to be created are free, then reads the
        /// admin's company. Two taken logins give a two-line message in one SmfException. When no
        /// company is returned, the outputs stay empty strings.
        /// </summary>
        public void ValidateUsersForAccount(string smfAdminUser, string smfAdminPassword,
                                            int? senderToInviteId, string senderToInvite,
                                            int? receiverToInviteId, string receiverToInvite,
                                            out string smfAdminCompanyName,
                                            out string smfAdminCompanyNip)
        {
            smfAdminCompanyName = "";
            smfAdminCompanyNip = "";

            var smfAdminCompany = DoActionWithConnectionValidation(() =>
            {
                drive.SetAuthenticationcredentials(smfAdminUser, smfAdminPassword);

                var messageHead = string.Empty;
                var senderId = senderToInviteId.GetValueOrDefault(0);
                var receiverId = receiverToInviteId.GetValueOrDefault(0);

                if (senderId == 0 && !drive.IsLoginUnique(senderToInvite))
                {
                    messageHead = $"Email {senderToInvite} jest już zarejestrowany w serwisie.{Environment.NewLine}";
                }

                if (receiverId == 0 && !drive.IsLoginUnique(receiverToInvite))
                {
                    messageHead += $"Email {receiverToInvite} jest już zarejestrowany w serwisie.";
                }

                if (!string.IsNullOrEmpty(messageHead))
                {
                    throw new SmfException(messageHead);
                }

                return drive.GetSmfCompanyInfo();
            }, forceAuthorization: true);

            if (smfAdminCompany != null)
            {
                smfAdminCompanyName = smfAdminCompany.Name;
                smfAdminCompanyNip = smfAdminCompany.NIP;
            }
        }

        /// <summary>
        /// Sets the seat flag first, then checks the invited user's credentials and returns the
        /// company they belong to, with the same error-message rule as the other credential checks.
        /// </summary>
        public void ValidateUserInvitation(string invitedUser, string invitedPassword,
            out bool invitedSenderOrReceiver,
            out string invitedToSmfCompanyName,
            out string invitedToSmfCompanyNip)
        {
            // True means a sender seat; receivers and Unknown give false.
            invitedSenderOrReceiver = this.IsSenderOrReceiver();
            invitedToSmfCompanyName = "";
            invitedToSmfCompanyNip = "";

            var invitedToSmfCompany = DoActionWithConnectionValidation(() =>
            {
                var validationResult = drive.CheckConnection(invitedUser, invitedPassword);
                if (validationResult.Success)
                {
                    return drive.GetSmfCompanyInfo();
                }

                throw new SmfException(validationResult.ErrorCode.Equals("AUTHENTICATION_ERROR") ? $"Nieprawidłowy adres email lub hasło." : validationResult.ErrorMessage);
            }, forceAuthorization: true);

            if (invitedToSmfCompany != null)
            {
                invitedToSmfCompanyName = invitedToSmfCompany.Name;
                invitedToSmfCompanyNip = invitedToSmfCompany.NIP;
            }
        }

        /// <summary>
        /// Only disables archive notifications; the credentials are not checked here.
        /// </summary>
        public void ConfirmUserInvitation(string invitedUser, string invitedPassword)
        {
            drive.DisableArchiveNotifications();
        }

        /// <summary>
        /// Prepares removal of the configuration. With an active, authorized client the user is
        /// asked to confirm; when tasks are running, Yes also stops the task manager, and No
        /// returns false with nothing changed. Without an active client no question is asked. Then
        /// any downloaded documents waiting for import are deleted and the client is deauthorized.
        /// </summary>
        public bool StopSmfTasks()
        {
            if (this.drive.IsAuthorized && !this.drive.CommunicationSuspended)
            {
                if (TasksManager.CurrenSessionActiveTaskExists // poszczegolne loop task
                    || CheckRunningTask(TypeTask.Synchronize, System.Threading.Tasks.TaskStatus.Running) // synchronizacja z Drive
                    || CheckRunningTask(TypeTask.UploadFile, System.Threading.Tasks.TaskStatus.Running) // wysyłka dokumentu
                    || CheckRunningTask(TypeTask.EdsRelease, System.Threading.Tasks.TaskStatus.Running) // zwalnianie EDS
                    || CheckRunningTask(TypeTask.GetFile, System.Threading.Tasks.TaskStatus.Running) // pobieranie pliku
                    )
                {
                    if (System.Windows.MessageBox.Show(
                            string.Join(Environment.NewLine,
                                "Trwa synchronizacja danych z Connect.",
                                "Usuniecie konfiguracji przerwie trwającą synchronizację i zakończy dalszą wymianę danych.",
                                "Czy na pewno chcesz usunąć konfigurację?"),
                            "Connect",
                            MessageBoxButton.YesNo,
                            MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        this.StopTaskManager();
                        taskManagerStoped = true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    if (System.Windows.MessageBox.Show(
                            string.Join(Environment.NewLine,
                                "Czy na pewno chcesz usunąć konfigurację?",
                                "Dalsza wymiana danych poprzez Connect nie będzie możliwa."),
                            "Connect",
                            MessageBoxButton.YesNo,
                            MessageBoxImage.Question) == MessageBoxResult.No)
                    {
                        return false;
                    }
                }
            }

            if (this.DocumentService.FilesReadyToImportCount() > 0)
            {
                this.DocumentService.DeleteDownloadedDocuments();
            }
            drive.Deauthorize();

            return true;
        }

        /// <summary>
        /// Runs the task manager again only when StopSmfTasks stopped it; the flag is cleared, so
        /// repeated calls do nothing.
        /// </summary>
        public void StartSmfTasks()
        {
            if (taskManagerStoped)
            {
                tasksManager.Run(this);
                taskManagerStoped = false;
            }
        }

        public bool IsSenderOrReceiver()
        {
            return SeatTypeFromSession == SeatTypes.HM;
        }

        /// <summary>
        /// Forced authorization means only the network is required; without it an SmfException
        /// reaches the caller. The synchronization itself is only registered as a task.
        /// </summary>
        public void SynchronizeNow()
        {
            this.DoActionWithConnectionValidation(this.SynchronizeOnDemand, forceAuthorization: true);
        }

        /// <summary>
        /// Without permission, or for a Unknown seat, the message stays set and is shown.
        /// </summary>
        private void SynchronizeOnDemand()
        {
            string message = "Brak uprawnień do synchronizacji danych";
            if (SeatTypeFromSession == SeatTypes.HM)
            {
                if (this.SecurityService.CheckPermisions(false))
                {
                    message = string.Empty;
                    SynchronizeDataFromSdToHm();
                }
            }
            else if (SeatTypeFromSession == SeatTypes.FK)
            {
                if (this.SecurityService.CheckPermisions(false))
                {
                    message = string.Empty;
                    SynchronizeDataFromSdToFk();
                }
            }
            if (!string.IsNullOrEmpty(message))
            {
                System.Windows.MessageBox.Show(message,
                    "Brak uprawnień",
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Requires the network, then checks the credentials; a failure throws with the same
        /// message rule as ValidateAdminSmfAccount.
        /// </summary>
        public void ValidateSmfAccount(string smfUser, string smfUserPassword)
        {
            var response = DoActionWithConnectionValidation(() =>
            {
                return drive.CheckConnection(smfUser, smfUserPassword);
            }, forceAuthorization: true);

            if (!response.Success)
            {
                throw new SmfException(response.ErrorCode.Equals("AUTHENTICATION_ERROR") ? $"Nieprawidłowy adres email lub hasło." : response.ErrorMessage);
            }
        }

        public void ModifyUserAfterPasswordChanged()
        {
            drive.DisableArchiveNotifications();
        }

        public void ActionAfterResetConfiguration()
        {
            this.SecurityService.Clear();
        }

        /// <summary>
        /// Production and unrecognised server types give an empty string, meaning no warning; the
        /// other types give a warning text.
        /// </summary>
        public string GetSerwerWarning()
        {
            switch (EnvironmentParams.ServerType)
            {
                case EnvironmentType.Uknown:
                    return "Połączenie z serwerem nieznanym.";
                case EnvironmentType.PRE_PRODUCTION:
                    return "Połączenie z serwerem pre-produkcyjnym.";
                case EnvironmentType.PRODUCTION:
                    return string.Empty;
                case EnvironmentType.DEV:
                    return "Połączenie z serwerem deweloperskim.";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Changing the exchange folder deletes the documents already downloaded. The comparison
        /// ignores case under the current culture and is skipped while no folder is set. Example:
        /// switching to the same path in a different letter case deletes nothing.
        /// </summary>
        public void SetExchangeFilesDirectory(string exchangeFilesDirectory)
        {
            if(!string.IsNullOrWhiteSpace(this.ConfigurationInfo.LocalFolder)
                && !string.Equals(exchangeFilesDirectory, this.ConfigurationInfo.LocalFolder, StringComparison.CurrentCultureIgnoreCase))
            {
                this.DocumentService.DeleteDownloadedDocuments();
            }
            this.ConfigurationInfo.LocalFolder = exchangeFilesDirectory;
        }

        /// <summary>
        /// Throws when the session parameters deny configuration rights and returns otherwise.
        /// </summary>
        public void CheckUserRights()
        {
            if (!this.SessionParameters.UserRights)
            {
                throw new SmfException("Użytkownik nie ma prawa do zmiany konfiguracji Connect.");
            }
        }

        /// <summary>
        /// Raised by Drive_AuthorizationChanged after the state update, with the logged user name
        /// or an empty string.
        /// </summary>
        public event Action<string> AuthorizationChangedConfigRefresh;

        private PrilaDex.PWF.UI.UserControls.SmfConfiguration GetSmfConfigurationControl(bool editable)
        {
            var configInfo = new CompanyConfigInfo(editable)
            {
                ServerUrl = EnvironmentParams.ServerUrl
            };

            if (this.ConfigurationInfo != null)
            {
                configInfo.Folder = ConfigurationInfo.LocalFolder;

                if (ConfigurationInfo.SDriveConfig != null)
                {
                    ((CompanyInfo)configInfo).NIP = ConfigurationInfo.SDriveConfig.Company.CompanyVATNumber;
                    ((CompanyInfo)configInfo).Name = ConfigurationInfo.SDriveConfig.Company.CompanyName;
                    configInfo.AutomaticSynchro = ConfigurationInfo.SDriveConfig.AutomaticSynchronization;
                    configInfo.UseEDS = ConfigurationInfo.SDriveConfig.UseEDSRead;
                    configInfo.SetLoggedUserInfo(drive != null && drive.IsAuthorized ? ConfigurationInfo.SDriveConfig.LoggedUser : string.Empty);
                    configInfo.SeatTypeFromSession = this.SeatTypeFromSession;

                    // Minutes is only the minutes component, 0 to 59, so an interval of 1 hour 30
                    // minutes gives 30 here; a zero interval gives One_Hour.
                    if (ConfigurationInfo.SDriveConfig.SynchronizationInterval != TimeSpan.Zero)
                    {
                        try
                        {
                            configInfo.SynchroInterval = (DefaultInterval)ConfigurationInfo.SDriveConfig.SynchronizationInterval.Minutes;
                        }
                        catch
                        {
                            configInfo.SynchroInterval = DefaultInterval.One_Hour;
                        }
                    }
                    else if (ConfigurationInfo.SDriveConfig.SynchronizationInterval == TimeSpan.Zero)
                    {
                        configInfo.SynchroInterval = DefaultInterval.One_Hour;
                    }
                }

                this.SecurityService.IsSdConfigured();
                // When the total is positive it overrides the value set above: 1 hour 30 minutes
                // becomes 90.
                if (ConfigurationInfo.SDriveConfig.SynchronizationInterval.TotalMinutes > 0)
                {
                    configInfo.SynchroInterval = (DefaultInterval)(int)ConfigurationInfo.SDriveConfig.SynchronizationInterval.TotalMinutes;
                }
            }

            // The control is built from the configuration and this object; of configInfo filled
            // above only its editability is passed on, a control that is not editable being
            // disabled.
            return new PrilaDex.PWF.UI.UserControls.SmfConfiguration(new SageMessageBoxServiceBase(), this.ConfigurationInfo, this) { IsEnabled = configInfo.Editable };
        }

        /// <summary>
        /// Adapter for actions without a result; the wrapper returns true, which is discarded.
        /// </summary>
        private void DoActionWithConnectionValidation(Action action, bool forceAuthorization = false)
        {
            this.DoActionWithConnectionValidation<bool>(() => { action(); return true; }, forceAuthorization);
        }

        /// <summary>
        /// Runs action only when the network is up and either forceAuthorization is set or the
        /// client is authorized and active; otherwise it throws SmfException with a network or
        /// server message. The action's result, or its exception, goes straight to the caller. So
        /// the state update at the end runs only when action is null, and then connection is
        /// Connected and the logged user name is published.
        /// </summary>
        private T DoActionWithConnectionValidation<T>(Func<T> action, bool forceAuthorization = false)
        {
            StateSdConnection connection = StateSdConnection.NotConnected;
            if (NetworkTools.CheckNetworkConnection(true))
            {
                if (forceAuthorization || (this.drive.IsAuthorized && !this.drive.CommunicationSuspended))
                {
                    connection = StateSdConnection.Connected;

                    if (action != null)
                    {
                        return action();
                    }
                }
                else
                {
                    throw new SmfException("Brak połączenia z serwerem Connect.");
                }
            }
            else
            {
                throw new SmfException("Brak połączenia z Internetem.");
            }

            Drive_AuthorizationChanged(connection == StateSdConnection.Connected ? drive.LoggedUserName : string.Empty);

            return default(T);
        }

        /// <summary>
        /// Shows the drive file list in a modal window when network, client state and permissions
        /// allow, and a message box otherwise. Afterwards the state is published: Connected with
        /// the logged user name only in the authorized branch, the no-permission case included, and
        /// NotConnected otherwise.
        /// </summary>
        public void ShowAllFilesOnDrive()
        {
            StateSdConnection connection = StateSdConnection.NotConnected;
            // Must check current state of the network connection because Timer may be not up to date
            if (NetworkTools.CheckNetworkConnection(true))
            {
                if (this.drive.IsAuthorized && !this.drive.CommunicationSuspended)
                {
                    connection = StateSdConnection.Connected;

                    if (this.SecurityService.CheckPermisions(false))
                    {
                        // The window is sized to the primary screen width minus 20 pixels, at
                        // least 1000 wide; ShowDialog blocks until it is closed.
                        var window = new Window()
                        {
                            MinHeight = 400,
                            MinWidth = 1000,
                            Height = 700,
                            Width = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - 20,
                            Title = "Pliki na Connect",
                            Background = SystemColors.ControlBrush,
                            WindowStartupLocation = WindowStartupLocation.CenterScreen,
                            Content = this.DocumentService.GetFilesOnSageDriveControl()
                        };
                        window.ShowDialog();
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Brak uprawnień do odbioru dokumentów.",
                            "Brak uprawnień",
                            MessageBoxButton.OK,
                            MessageBoxImage.Hand);
                    }
                }
                else
                {
                    System.Windows.MessageBox.Show("Brak połączenia z serwerem Connect.",
                        "Brak połączenia",
                        MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                }
            }
            else
            {
                System.Windows.MessageBox.Show("Brak połączenia z Internetem.",
                    "Błąd połączenia",
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);
            }

            Drive_AuthorizationChanged(connection == StateSdConnection.Connected ? drive.LoggedUserName : string.Empty);
        }

        /// <summary>
        /// Tests the connection and reports the outcome in a message box. Every branch that shows a
        /// success, authentication or missing-password message returns early, so the state is not
        /// republished there. The final forced update, always with an empty name and so
        /// NotConnected, runs only after the general configuration message or the no-network
        /// message. That covers an unconfigured service that cannot be reached, a failed check
        /// other than AUTHENTICATION_ERROR, and no network.
        /// </summary>
        public void TestConnection()
        {
            StateSdConnection connection = StateSdConnection.NotConnected;

            if (NetworkTools.CheckNetworkConnection(true))
            {
                if (!this.SecurityService.IsSdConfigured(false))
                {
                    if (this.drive.CheckConnectionToSmf().Success)
                    {
                        connection = StateSdConnection.NotAvailable;
                        System.Windows.MessageBox.Show("Serwer Connect jest dostępny.\r\nAby rozpocząć wymianę danych, skonfiguruj aplikację do pracy z Connect.",
                            "Test połączenia",
                            MessageBoxButton.OK,
                            MessageBoxImage.Asterisk);
                        return;
                    }
                }
                else
                {
                    if (this.SecurityService.IsPasswordEntered())
                    {
                        var result = this.drive.CheckConnection();
                        if (result.Success)
                        {
                            string labelText = "Połączenie z serwerem Connect skonfigurowano poprawnie.";
                            var isError = false;
                            // Valid credentials without permission for the configured company
                            // still count as a successful connection and are shown as a warning.
                            if (!this.SecurityService.CheckPermisions(false))
                            {
                                labelText = "Podane konto nie posiada dostępu do wskazanej w konfiguracji firmy na Connect.";
                                isError = true;
                            }

                            connection = StateSdConnection.Connected;
                            System.Windows.MessageBox.Show(labelText,
                                "Test połączenia",
                                MessageBoxButton.OK,
                                isError ? MessageBoxImage.Warning : MessageBoxImage.Information);
                            return;
                        }
                        else
                        {
                            // An authentication error gets its own message; other failures fall
                            // through to the general configuration message.
                            if (result.ErrorCode == "AUTHENTICATION_ERROR")
                            {
                                connection = StateSdConnection.NotConnected;
                                System.Windows.MessageBox.Show($"Nieprawidłowy adres email lub hasło.",
                                    "Test połączenia",
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Warning);
                                return;
                            }
                        }
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Brak wprowadzonego hasła dla użytkownika biorącego udział w wymianie danych.",
                            "Test połączenia",
                            MessageBoxButton.OK,
                            MessageBoxImage.Warning);
                        return;
                    }
                }

                System.Windows.MessageBox.Show("Błędna konfiguracja połączenia z serwerem Connect.",
                    "Test połączenia",
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning);
            }
            else
            {
                System.Windows.MessageBox.Show("Brak połączenia z Internetem.",
                    "Test połączenia",
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
            }

            Drive_AuthorizationChanged(connection == StateSdConnection.Connected ? drive.LoggedUserName : string.Empty, true);
        }

        /// <summary>
        /// Decides whether the company may be changed. It returns true when the client is active
        /// and no downloaded files wait for import, or when the user confirms, in which case those
        /// downloads are deleted first. It throws when a synchronization or another background task
        /// is running. It returns false when the user declines or the client is not active.
        /// </summary>
        private bool ConfigControl_BeforeCompanyChange()
        {
            if (this.drive.IsAuthorized && !this.drive.CommunicationSuspended)
            {
                // Sprawdzenie, czy w bazie są dokumenty powiązane z firmą odczytaną z konfiguracji SageDrive
                if (this.DocumentService.FilesReadyToImportCount() > 0)
                {
                    if (CheckRunningTask(TypeTask.Synchronize, System.Threading.Tasks.TaskStatus.Running))
                    {
                        throw new SmfException("Trwa synchronizacja danych. Nie można usunąć konfiguracji do momentu zakończenia.");
                    }

                    if (TasksManager.CurrenSessionActiveTaskExists // poszczegolne loop task
                        || CheckRunningTask(TypeTask.UploadFile, System.Threading.Tasks.TaskStatus.Running) // wysyłka dokumentu
                        || CheckRunningTask(TypeTask.EdsRelease, System.Threading.Tasks.TaskStatus.Running) // zwalnianie EDS
                        || CheckRunningTask(TypeTask.GetFile, System.Threading.Tasks.TaskStatus.Running) // pobieranie pliku
                        )
                    {
                        throw new SmfException(
                            "Obecnie są wykonywane zadania w tle. Nie można usunąć konfiguracji do momentu ich zakończenia.");
                    }

                    var message = $"Istnieją niezaimportowane dokumenty powiązane z firmą {this.ConfigurationInfo.SDriveConfig.Company.CompanyName}." +
                                  $"Zmiana firmy spowoduje że liczba dokumentów do importu zostanie zaktualizowana zgodnie z ilością dokumentów do wczytania w drugiej firmie." +
                                  $"{Environment.NewLine}{Environment.NewLine}Czy zmienić firmę?";
                    if (System.Windows.MessageBox.Show(message, "", MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.Yes)
                    {
                        this.DocumentService.DeleteDownloadedDocuments();
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            else
            {
                System.Windows.MessageBox.Show("Brak połączenia z serwerem Connect.",
                    "Brak połączenia",
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);
            }

            return false;
        }

        /// <summary>
        /// A task counts as running only if a record of that type and state exists, it started
        /// within the last six hours and it was updated less than 90 seconds ago. Example: a
        /// Synchronize record in Running state last updated two minutes ago is ignored. A null list
        /// gives false.
        /// </summary>
        private bool CheckRunningTask(TypeTask taskType, System.Threading.Tasks.TaskStatus taskState)
        {
            if (this.TaskRepository.ExistsRecordByType(this.SessionParameters.CompanyId, (short)taskType, (short)taskState))
            {
                var tasks = this.TaskRepository.GetRecordsStartedAfterDate(this.SessionParameters.CompanyId, DateTime.Now - TimeSpan.FromHours(6));
                if (tasks != null)
                {
                    return tasks.Any(x => x.TypeTask == (int)taskType && x.State == (short)taskState && (DateTime.Now - x.UpdateDate).TotalSeconds < 90);
                }
            }

            return false;
        }
    }
}
