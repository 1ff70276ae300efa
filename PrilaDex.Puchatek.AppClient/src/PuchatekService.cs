/*
 * Client for a document-exchange REST service. Most operations first run Init, which loads the
 * saved configuration or fetches it, and Authorization, which obtains the contractor UUID and
 * saves it. They then build a relative path with GenerateURI and call the base class SendRequest.
 * Methods returning IOperationResult wrap their work in CatchExceptions, which turns known service
 * exceptions into error-coded results instead of throwing. Document uploads and downloads run as
 * thread-pool delegates: they stream content in 64 KiB chunks, share cancellation flags in
 * asyncOperationStateMap keyed by the caller's userState, and report progress and completion
 * through events. An optional background thread regularly polls document updates and rechecks
 * contractor contract status, raising events on changes.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Runtime.Remoting.Messaging;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using PrilaDex.Puchatek.AppClient.Archives;
using PrilaDex.Puchatek.AppClient.Company;
using PrilaDex.Puchatek.AppClient.Groups;
using PrilaDex.Puchatek.AppClient.InternalDTO;
using PrilaDex.Puchatek.AppClient.Users;
using PrilaDex.Puchatek.Core;
#endregion

namespace PrilaDex.Puchatek.AppClient
{
    #region PuchatekService
    /// <summary>
    /// Klasa obsługująca wszystkie operacje na usłudze po stronie aplikacji cienkiego klienta
    /// </summary>
    public sealed class PuchatekService : RestClientService, IPuchatekService, IPuchatekServiceArchive, IDisposable
    {
        #region BackgroundThreadInteractivity
        //
        // Zmienne używane tylko do komunikacji z wątkiem roboczym (sieciowym)
        //

        private readonly object contractorsStatusSyncLock = new object();
        /// <summary>
        /// Callers take this lock around UploadFileContent in UploadDocument and in the file-based
        /// archive uploads, so those body transfers run one at a time per instance.
        /// SendFileToArchiveBegin also holds it for its metadata PUT. UploadFileContent does not
        /// take the lock itself.
        /// </summary>
        private readonly object uploadSyncLock = new object();
        #endregion

        #region Private variables

        /// <summary>
        /// Time of the last contractor status refresh attempt by the background worker.
        /// UpdateContractorsStatus compares its local date with today's so that the refresh runs at
        /// most once per calendar day. It is null until the first attempt.
        /// </summary>
        private DateTime? lastContractorsStatusCheck;
        /// <summary>
        /// Fallback pause between background cycles, used while configuration is still null because
        /// Init has not yet succeeded: 5 seconds, passed to WaitOne as 5000 ms.
        /// </summary>
        private static readonly TimeSpan WAIT_TIME = new TimeSpan(0, 0, 5);
        /// <summary>
        /// Connection timeout in milliseconds: 30 * 1000 = 30000, i.e. 30 seconds. Init replaces it
        /// with the value from the configuration.
        /// </summary>
        private const int DEFAULT_TIMEOUT = 30 * 1000;

        /// <summary>
        /// Base address of the API. It reaches the base class through GetAPIEndPoint, and
        /// DownloadDocument concatenates it with a relative path itself.
        /// </summary>
        private readonly string endPoint;
        private int connectionTimeout;
        private NetworkCredential credentials;
        /// <summary>
        /// Loads and saves the configuration dictionary. Init, Authorization and
        /// UpdateDocumentsStatus write configuration.Container back through it whenever they change
        /// a value that must survive a restart.
        /// </summary>
        private readonly ICallbackHandler callbackHandler;

        /// <summary>
        /// Null until Init runs. Most methods read ContractorUUID.Value from it, so Init and a
        /// successful Authorization must come first.
        /// </summary>
        private Configuration configuration;
        /// <summary>
        /// Last known contract status per NIP, guarded by contractorsStatusSyncLock.
        /// CheckContractors replaces it with the checked list. The background worker refreshes the
        /// same NIPs and compares old with new entries to raise ContractorAdded and
        /// ContractorRemoved.
        /// </summary>
        private Dictionary<string, ContractorStatus> currentContractorsStatus;

        /// <summary>
        /// Loop condition of BackgroundWorker. It is volatile so the worker thread sees
        /// StopBackgroundWorker clear it without a lock. It is separate from
        /// IsBackgroundWorkerActive, which tests workerThread instead.
        /// </summary>
        private volatile Boolean isBackgroundWorkerActive;
        /// <summary>
        /// Set only by StopBackgroundWorker. The worker waits on it between cycles, so setting it
        /// ends the pause at once instead of after the full refresh interval.
        /// </summary>
        private ManualResetEvent activeEvent;
        private Thread workerThread;
        /// <summary>
        /// Callbacks the worker starts in parallel on every cycle. Both take an unused state object
        /// so they fit the WaitCallback signature.
        /// </summary>
        private WaitCallback[] backgroundUpdaters;
        /// <summary>
        /// Mirrors whether configuration holds a contractor UUID. Init and Authorization recompute
        /// it, and SetAuthenticationCredentials clears it.
        /// </summary>
        private Boolean isAuthorized;
        /// <summary>
        /// Set at the end of a successful Init. While it is false, every Init call reloads the
        /// configuration.
        /// </summary>
        private Boolean IsInitalised;
        private Boolean isDisposed;

        #endregion

        #region Costants
        private const int MAX_FAIL_COUNT = 3;

        /// <summary>
        /// Chunk size for streamed uploads and downloads: 65536 bytes (64 KiB) per read. It is also
        /// the granularity of the progress events.
        /// </summary>
        private const int BUFFER_SIZE = 65536;
        private const bool USE_PARALLEL_TRANSFERS = false;
        #endregion

        #region Document sending queue
        
        /// <summary>
        /// Cancellation flags for running transfers, keyed by the caller's userState object. The
        /// dictionary itself is the lock object for every read and write of it. A key is added when
        /// a transfer starts and is not removed afterwards.
        /// </summary>
        private Dictionary<object, AsyncOperationState> asyncOperationStateMap;

        #endregion

        #region Constructor

        /// <summary>
        /// Konstruktor obiektu serwisu
        /// </summary>
        internal PuchatekService(string apiEndPoint, ICallbackHandler callbackHandler)
        {
            endPoint = apiEndPoint;
            this.callbackHandler = callbackHandler;
            connectionTimeout = DEFAULT_TIMEOUT;
            // Both maps start empty. The contractor map is filled only after a CheckContractors
            // call.
            currentContractorsStatus = new Dictionary<string, ContractorStatus>();
            asyncOperationStateMap = new Dictionary<object, AsyncOperationState>();

            // The method groups resolve to the overloads taking a single Object, because only
            // those match WaitCallback. The parameterless overloads of the same names do the
            // actual work.
            backgroundUpdaters = new WaitCallback[] { UpdateContractorsStatus, UpdateDocumentsStatus };
        }

        /// <summary>
        /// Factory for callers outside the assembly. It rejects a null endpoint or handler before
        /// construction. No network call happens until Init runs on first use.
        /// </summary>
        public static IPuchatekService Create(string apiEndPoint, ICallbackHandler callbackHandler)
        {
            AssertNullParameter(apiEndPoint, "apiEndPoint");
            AssertNullParameter(callbackHandler, "configHandler");
            return new PuchatekService(apiEndPoint, callbackHandler);
        }

        #endregion

        #region IPuchatekService

        public string APIEndPoint
        {
            get { return endPoint; }
        }

        public int ConnectionTimeout
        {
            get { return connectionTimeout; }
        }

        public NetworkCredential Credentials
        {
            get { return credentials; }
            set { credentials = value; }
        }

        public string ApiKey { get; set; }

        /// <summary>
        /// Explicit interface event that forwards to the event declared by the base class, so
        /// interface users subscribe to that same event.
        /// </summary>
        event EventHandler IPuchatekService.ProxyAuthenticationRequired
        {
            add { base.ProxyAuthenticationRequired += value; }
            remove { base.ProxyAuthenticationRequired -= value; }
        }

        /// <summary>
        /// Hands the proxy credentials to the base class. UploadFileContent and DownloadDocument
        /// read them back through ProxyCredential when they build requests by hand.
        /// </summary>
        void IPuchatekService.SetProxyCredentials(NetworkCredential proxyCredential)
        {
            base.SetProxyCredentials(proxyCredential);
        }

        #endregion

        #region Service Properties

        /// <summary>
        /// Wskazuje czy połączenie ze Forte jest nawiązane i autoryzacja przebiegła pomyślnie
        /// </summary>
        public Boolean IsAuthorized
        {
            get { return isAuthorized; }
            private set { isAuthorized = value; }
        }

        #endregion

        #region Service utilities

        /// <summary>
        /// Wykonuje tworzenie wskazanego zasobu (endpoint) zapewniając jednoczesną kontrolę nad 
        /// przekazaną listą parametrów.
        /// </summary>
        /// <param name="uriTemplate">Szablon zasobu, np. /document/{0}</param>
        /// <param name="args">Bieżące wartości parametrów</param>
        /// <exception cref="System.FormatException">W przypadku nieoczekiwanej ilości argumentów lub w przypadku nieprawidłowego formatu szablonu</exception>
        /// <returns>Adres zasobu względny wobec adresu usługi.</returns>
        internal string GenerateURI(string uriTemplate, params object[] args)
        {
            // Formats with String.Format and the current culture. For example,
            // "/contractor/{0}/blacklist/{1}" with two Guids gives the path with both Guids in
            // their 36-character hyphenated form. Arguments are not URL-encoded here, so callers
            // encode free text themselves, as SendPasswordRecoveryLink and CheckIfFileExists do.
            return String.Format(uriTemplate, args);
        }

        /// <summary>
        /// Metoda do kontroli poprawności sertyfikatu.
        /// </summary>
        internal static Boolean ValidateServerCertficate(Object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Accepts a server certificate only when the TLS stack reports no policy error. An
            // untrusted chain, a name mismatch or a missing certificate all return false and fail
            // the connection. Init installs it on ServicePointManager, so it applies to every
            // HTTPS request in the process, not only this service's.
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        internal static string BytesToHex(byte[] bytes)
        {
            // Writes two uppercase hex digits per byte, in order: { 0x0A, 0xFF } becomes "0AFF",
            // so a 16-byte MD5 hash gives 32 characters. An empty array gives an empty string.
            StringBuilder builder = new StringBuilder();
            foreach (byte b in bytes)
            {
                builder.Append(b.ToString("X2"));
            }

            return builder.ToString();

        }
        #endregion

        #region Assertions and checking utility methods

        /// <summary>
        /// Unnamed variant, usable as a method group in List.ForEach where only a one-argument
        /// delegate fits. The exception it throws then carries no parameter name.
        /// </summary>
        private static void AssertNullParameter(Object parameter)
        {
            if (parameter == null) throw new ArgumentNullException();
        }

        private static void AssertNullParameter(object parameter, string parameterName)
        {
            if (parameter == null) throw new ArgumentNullException(parameterName);
        }

        /// <summary>
        /// Funkcja służy do walidacji danych przesłaych zatwierdzenia podczas komunikacji z usługą
        /// </summary>
        private void AssertAuthorization()
        {
            // Checks only that credentials were set through SetAuthenticationCredentials or
            // Credentials. It does not verify them with the server and does not check that a
            // contractor UUID is known.
            if (GetCredentials() == null)
            {
                throw new AuthenticationException("Błąd uwierzytelnienia: dane uwierzytelniające nie zostały ustawione lub są niepoprawne.");
            }
        }


        #endregion

        #region Configuration source and authentication

        public void SetAuthenticationCredentials(string user, string password)
        {
            AssertNullParameter(user, "user");
            AssertNullParameter(password, "password");
            // Switching user invalidates the stored contractor identity. IsAuthorized goes false
            // and the in-memory ContractorUUID is cleared, so the next Authorization fetches the
            // UUID for the new login. The cleared value is not saved here; Authorization saves the
            // new one once it has been fetched.
            IsAuthorized = false;
            if (configuration != null)
            {
                configuration.ContractorUUID = null;
            }
            Credentials = new NetworkCredential(user, password);
        }

        public void SetApiKey(string apiKey)
        {
            // The key reaches the base class through GetApiKey. The hand-built transfer requests
            // also add it as the X-CALLER header when it is non-empty.
            ApiKey = apiKey;
        }


        /// <summary>
        /// Inicjalizacja parametrów wymaganych do połączenia z usługą
        /// </summary>
        internal void Init()
        {
            // Runs once per instance; after a success, later calls return immediately. A failure
            // before the end leaves IsInitalised false, so the next call starts over, including
            // the server request.
            if (IsInitalised)
                return;

            // Installed on each Init that runs to this point, replacing whatever callback was set
            // on ServicePointManager before.
            ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertficate;
            /* Odczyt konfiguracji */
            IDictionary<string, string> config = callbackHandler.LoadConfig();
            // With no saved configuration, it is fetched from the server without credentials and
            // persisted. Otherwise the saved dictionary is used and refreshed from the server only
            // when it reports ShouldBeRefreshed, so a normal start needs no request.
            if (config == null)
            {
                configuration = GetConfiguration();
                callbackHandler.SaveConfig(configuration.Container);
            }
            else
            {
                configuration = new Configuration(config);
                if (configuration.ShouldBeRefreshed)
                {
                    configuration.Merge(GetConfiguration()); //< Odświeżenie konfiguracji
                    callbackHandler.SaveConfig(configuration.Container);
                }

            }

            connectionTimeout = configuration.Timeout; //< nadpisanie ustawienia czasu połączenia danymi z usługi
            // A saved UUID counts as authorized without contacting the server.
            IsAuthorized = configuration.ContractorUUID.HasValue;
            IsInitalised = true;
        }


        /// <summary>
        /// Rejestracja obiektu kontrahenta dla poświadczeń usługobiorcy. Jeżeli obiekt kontrahenta nie istnieje
        /// to jest on dodawany. Wszystkie operacje wymagające uwierzytelnienia są poprzedzone wywołaniem 
        /// tej metody.
        /// </summary>
        internal void Authorization()
        {
            // The UUID is fetched only when none is known and credentials exist. Without
            // credentials the method only recomputes IsAuthorized, and the AssertAuthorization
            // calls that follow in each operation raise the AuthenticationException.
            if (!isAuthorized && configuration.ContractorUUID == null && Credentials != null)
            {
                try
                {
                    configuration.ContractorUUID = GetContractorUUID();
                    callbackHandler.SaveConfig(configuration.Container);
                }
                catch (WebException exc)
                {
                    var response = exc.Response as HttpWebResponse;
                    // A 401 answer is swallowed, so wrong credentials leave IsAuthorized false
                    // instead of throwing. Any other web error, or a WebException without an HTTP
                    // response, propagates. Callers that wrap this in CatchExceptions then report
                    // it as CONNECTION_ERROR.
                    if (response == null || response.StatusCode != HttpStatusCode.Unauthorized)
                    {
                        throw;
                    }
                }
            }

            // Recomputed even when nothing was fetched, so it also reflects a UUID that Init
            // loaded from the saved configuration.
            IsAuthorized = configuration.ContractorUUID.HasValue;
        }

        /// <summary>
        /// Metoda testuje istnienie obiektu kontrahenta na serwerze Forte i dodaje go w razie potrzeby.
        /// </summary>
        /// <returns>UUID obiektu kontrahenta</returns>
        internal Guid GetContractorUUID()
        {
            // Init comes first so the configuration and timeout are in place even when this is
            // called directly.
            Init();
            Guid test;
            String url = GenerateURI("/contractor/uuid");
            try
            {
                // The response body must deserialize to a Guid. When reading it throws
                // JsonSerializationException, this is reported as NoValidAgreementException, and
                // through CatchExceptions as the NO_VALID_AGREEMENT code.
                SendRequest(url, "GET", null, true, out test);
            }
            catch (JsonSerializationException)
            {
                throw new NoValidAgreementException();
            }
            return test;
        }

        /// <summary>
        /// Metoda do odczytu konfiguracji serwisu
        /// </summary>
        internal Configuration GetConfiguration()
        {
            String url = GenerateURI("/configuration");
            Configuration conf;
            // Fetched without credentials, so Init can run before any login has been set.
            SendRequest(url, "GET", null, false, out conf);
            return conf;
        }

        #endregion

        #region Background refresh mechanisms, auto-update
        /// <summary>
        /// Metoda obsługująca wątek obsługi wszystkich akcji z tła. Wywoływany przy określonych interwałach
        /// </summary>
        internal void BackgroundWorker()
        {
            // Each pass runs Init and both updaters, then sleeps. The loop ends only after
            // StopBackgroundWorker clears the flag and wakes the wait in the finally block.
            while (isBackgroundWorkerActive)
            {
                try
                {
                    var result = CatchExceptions(delegate
                    {
                        Init();
                        var deferredResults = new List<IAsyncResult>();

                        foreach (var updater in backgroundUpdaters)
                        {
                            var _updater = updater;
                            // BeginInvoke runs each updater on a thread-pool thread, so the
                            // document and contractor refreshes overlap. The callback calls
                            // EndInvoke to collect the outcome. An exception escaping an updater
                            // is turned into an EXCEPTION background error instead of being lost
                            // on the pool thread.
                            deferredResults.Add(_updater.BeginInvoke(null, delegate(IAsyncResult uar)
                            {
                                try
                                {
                                    _updater.EndInvoke(uar);
                                }
                                catch (Exception ex)
                                {
                                    RiseBackgroundErrorEventFromException(ex);
                                }
                            }, null));
                        }

                        // Blocks until both updater delegates have finished, so a new cycle never
                        // overlaps the previous one and the pause is counted from the end of the
                        // work.
                        WaitHandle.WaitAll(deferredResults.ConvertAll(ar => ar.AsyncWaitHandle).ToArray());

                        return DefaultOperationResult.SuccessResult;
                    }, CreateDefaulOperationErrorResult);

                    // A failed result here comes from the code inside the delegate, such as Init.
                    // The updaters report their own failures through the same event.
                    if (!result.Success)
                    {
                        RiseBackgroundErrorEvent(result);
                    }
                }
                catch (Exception) //< na zewnątrz nie ma prawa wylecieć żaden wyjątek
                {
                }
                finally
                {
                    // The wait uses the configured refresh time, or WAIT_TIME while no configuration
                    // could be loaded. StopBackgroundWorker sets the event, which cuts the wait short
                    // so the thread can exit.
                    activeEvent.WaitOne(configuration != null ? configuration.RefreshTime : (int)WAIT_TIME.TotalMilliseconds);
                }
            }
        }
        #endregion

        #region Disposable implementation
        /// <summary>
        /// Only records that disposal happened. It does not stop the worker thread or close
        /// activeEvent, so StopBackgroundWorker has to be called separately to end the thread.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!isDisposed)
            {
                isDisposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~PuchatekService()
        {
            Dispose(false);
        }
        #endregion

        #region Worker thread handling
        /// <summary>
        /// True from StartBackgroundWorker until StopBackgroundWorker has joined the thread. It
        /// tests workerThread, not the loop flag.
        /// </summary>
        public bool IsBackgroundWorkerActive
        {
            get { return workerThread != null; }
        }

        public void StartBackgroundWorker()
        {
            if (IsBackgroundWorkerActive)
            {
                throw new InvalidOperationException("Worker thread already running");
            }

            // The event is created and the flag set before Start. This way the first loop test
            // already sees true, and the finally block always has an event to wait on.
            workerThread = new Thread(BackgroundWorker);
            activeEvent = new ManualResetEvent(false);
            isBackgroundWorkerActive = true;
            workerThread.Start();
        }

        /// <summary>
        /// Adapter that matches the createErrorResult signature for results without a value.
        /// </summary>
        private IOperationResult CreateDefaulOperationErrorResult(string errorCode, string message)
        {
            return new DefaultOperationResult(errorCode, message);
        }

        /// <summary>
        /// Runs action and converts each listed exception type into an error result with a fixed
        /// code and the exception's message. Any other exception, including
        /// OperationCanceledException and ArgumentException, propagates to the caller. WebException
        /// and EndpointConnectionException both map to CONNECTION_ERROR, so the code alone does not
        /// tell them apart.
        /// </summary>
        private OperationResultType CatchExceptions<OperationResultType>(
                        Function<OperationResultType> action,
                        Function<string, string, OperationResultType> createErrorResult)
            where OperationResultType : IOperationResult
        {
            try
            {
                return action.Invoke();
            }
            catch (WebException e)
            {
                return createErrorResult("CONNECTION_ERROR", e.Message);
            }
            catch (AuthenticationException e)
            {
                return createErrorResult("AUTHENTICATION_ERROR", e.Message);
            }
            catch (NoValidAgreementException e)
            {
                return createErrorResult("NO_VALID_AGREEMENT", e.Message);
            }
            catch (ResourceNotFoundException e)
            {
                return createErrorResult("RESOURCE_NOT_FOUND", e.Message);
            }
            catch (ProxyAuthenticationRequiredException e)
            {
                return createErrorResult("PROXY_AUTHENTICATION_REQUIRED", e.Message);
            }
            catch (DataConflictException e)
            {
                return createErrorResult("DATA_CONFLICT", e.Message);
            }
            catch (ContraintViolationException e)
            {
                // Constraint violations go through a separate handler. It receives the factory so
                // it can build a result of the same type as the other branches.
                return ConstraintViolationExceptionHandlers.Handler.TryHandle(e, createErrorResult);
            }
            catch (MethodDeprecatedException e)
            {
                return createErrorResult("METHOD_DEPRECATED", e.Message);
            }
            catch (PaymentRequiredException e)
            {
                return createErrorResult("PAYMENT_REQUIRED", e.Message);
            }
            catch (EndpointConnectionException e)
            {
                return createErrorResult("CONNECTION_ERROR", e.Message);
            }
        }

        public void StopBackgroundWorker()
        {
            if (!IsBackgroundWorkerActive)
            {
                throw new InvalidOperationException("Worker thread is not running");
            }

            // The order matters: clear the flag, wake the wait, then Join. Without Set, the thread
            // would sleep out the full refresh interval before seeing the flag. The event is
            // closed only after Join, so the worker never waits on a closed handle.
            isBackgroundWorkerActive = false;
            activeEvent.Set();
            workerThread.Join();
            activeEvent.Close();
            activeEvent = null;
            workerThread = null;
        }
        #endregion

        #region RestClientService members

        /// <summary>
        /// These overrides give the base class the endpoint, timeout, credentials and API key.
        /// Because they are read through getters, values changed later on this instance are seen
        /// the next time the base class reads them.
        /// </summary>
        protected override String GetAPIEndPoint()
        {
            return APIEndPoint;
        }

        protected override Int32 GetConnectionTimeout()
        {
            return ConnectionTimeout;
        }

        protected override NetworkCredential GetCredentials()
        {
            return Credentials;
        }

        protected override String GetApiKey()
        {
            return ApiKey;
        }
        #endregion

        #region BackgroundError
        /// <summary>
        /// Private backing event. The explicit interface event below forwards subscriptions to it.
        /// </summary>
        private event EventHandler<BackgroundErrorEventArgs> backgroundError;

        event EventHandler<BackgroundErrorEventArgs> IPuchatekService.BackgroundError
        {
            add { backgroundError += value; }
            remove { backgroundError -= value; }
        }

        /// <summary>
        /// Handler exceptions are swallowed, so a faulty subscriber cannot break the background
        /// loop or the operation that reported the error.
        /// </summary>
        private void RiseBackgroundErrorEvent(IOperationResult operationResult)
        {
            if (backgroundError != null)
            {
                try
                {
                    backgroundError.Invoke(this, new BackgroundErrorEventArgs(operationResult));
                }
                catch (Exception)
                {
                    //< Zwykle tu nic nie powinniśmy robić
                }
            }
        }
        #endregion

        #region CheckConnection

        /// <summary>
        /// Does not call Init or Authorization, so it can run before any configuration exists or
        /// any UUID is known. Failures come back as CatchExceptions codes instead of exceptions.
        /// </summary>
        IOperationResult IPuchatekService.CheckConnection(bool withCredentials)
        {
            return CatchExceptions(delegate
                                       {
                                           CheckConnection(withCredentials);
                                           return DefaultOperationResult.SuccessResult;
                                       },
                                   CreateDefaulOperationErrorResult);
        }

        /// <summary>
        /// Wysyła zapytanie do systemu Forte z poleceniem walidacji przesłanych danych logowania.
        /// </summary>
        /// <exception cref="AuthenticationException">Gdy dane logowania są niepoprawne.</exception>
        private void CheckConnection(Boolean withCredentials)
        {
            // With credentials, the authenticated check path is used and the base class is told to
            // send them. Without credentials, the anonymous path is called with no authentication.
            string url = GenerateURI(withCredentials ? "/forte/checkConnection" : "/checkConnection");
            SendRequest(url, "GET", null, withCredentials);
        }
        #endregion

        #region PaymentPackages

        IOperationResult<List<PaymentPackage>> IPuchatekService.GetPaymentPackages()
        {
            return CatchExceptions(delegate
            {
                Init();
                Authorization();
                List<PaymentPackage> result = DownloadPaymentPackages();
                // Each package's ValidTo is shifted before the list is returned; see
                // AdjustPacketEndDate.
                result.ForEach(p => AdjustPacketEndDate(p));
                return new DefaultOperationResult<List<PaymentPackage>>(result);
            },
                (errorCode, message) => new DefaultOperationResult<List<PaymentPackage>>(errorCode, message)
            );
        }

        /// <summary>
        /// Drops the time of day and subtracts one day. A ValidTo of day 10 at 14:30 becomes day 9
        /// at 00:00, and day 10 at 00:00 also becomes day 9 at 00:00. Null stays null. The package
        /// is changed in place, so the caller receives the adjusted objects.
        /// </summary>
        private void AdjustPacketEndDate(PaymentPackage package)
        {
            package.ValidTo = package.ValidTo == null ? (DateTime?)null : package.ValidTo.Value.Date.AddDays(-1);
        }

        /// <summary>
        /// Metoda służąca do pobierania informacji o pakietach online wykupionych przez podmiot
        /// </summary>
        /// <returns>Informacja zwrotna przesłana przez usługę Forte</returns>
        private List<PaymentPackage> DownloadPaymentPackages()
        {
            AssertAuthorization();
            String url = GenerateURI("/contractor/{0}/paymentPackages", configuration.ContractorUUID);
            List<PaymentPackage> test;
            SendRequest(url, "GET", null, true, out test);
            return test;
        }
        #endregion

        #region Users

        IOperationResult<List<User>> IPuchatekService.GetUsers()
        {
            return CatchExceptions(delegate
            {
                Init();
                Authorization();
                return new DefaultOperationResult<List<User>>(DownloadUsers());
            },
                (errorCode, message) => new DefaultOperationResult<List<User>>(errorCode, message)
            );
        }

        private List<User> DownloadUsers()
        {
            AssertAuthorization();
            String url = GenerateURI("/forte/contractor/{0}/login", configuration.ContractorUUID.Value);
            List<UserDto> test;
            SendRequest(url, "GET", null, true, out test);
            // Each UserDto becomes a User through the explicit conversion operator on the DTO
            // types. The order of the server list is kept.
            return test.ConvertAll(dto => (User)dto);
        }

        IOperationResult IPuchatekService.AddUser(string email, UserPrivilege privileges)
        {
            AssertNullParameter(email, "email");
            return CatchExceptions(delegate
            {
                Init();
                Authorization();
                UploadUser(email, privileges);
                return DefaultOperationResult.SuccessResult;
            },
                CreateDefaulOperationErrorResult
            );
        }

        /// <summary>
        /// Builds a User and converts it to UserDto so the body has the DTO's JSON shape; the POST
        /// creates the login. SetUserPrivileges sends the same shape with PUT, and DeleteUser sends
        /// only the e-mail value as the DELETE body.
        /// </summary>
        private void UploadUser(String email, UserPrivilege privileges)
        {
            AssertAuthorization();
            string url = GenerateURI("/forte/contractor/{0}/login", configuration.ContractorUUID.Value);
            UserDto data = (UserDto)new User { Email = email, Privileges = privileges };
            SendRequest(url, "POST", data, true);
        }

        IOperationResult IPuchatekService.DeleteUser(string email)
        {
            AssertNullParameter(email, "email");
            return CatchExceptions(delegate
            {
                Init();
                Authorization();
                UploadUserDeletion(email);
                return DefaultOperationResult.SuccessResult;
            },
                CreateDefaulOperationErrorResult
            );
        }

        private void UploadUserDeletion(String email)
        {
            AssertAuthorization();
            String url = GenerateURI("/forte/contractor/{0}/login", configuration.ContractorUUID.Value);
            SendRequest(url, "DELETE", email, true);
        }

        IOperationResult IPuchatekService.SetUserPrivileges(string email, UserPrivilege privileges)
        {
            AssertNullParameter(email, "email");
            return CatchExceptions(delegate
            {
                Init();
                Authorization();
                UploadUserPrivileges(email, privileges);
                return DefaultOperationResult.SuccessResult;
            },
                CreateDefaulOperationErrorResult
            );
        }

        private void UploadUserPrivileges(string email, UserPrivilege privileges)
        {
            AssertAuthorization();
            string url = GenerateURI("/forte/contractor/{0}/login", configuration.ContractorUUID.Value);
            UserDto data = (UserDto)new User { Email = email, Privileges = privileges };
            SendRequest(url, "PUT", data, true);
        }

        IOperationResult<UserPrivilege> IPuchatekService.GetUserPrivilegesForForte()
        {
            return CatchExceptions(delegate
            {
                Init();
                Authorization();
                return new DefaultOperationResult<UserPrivilege>(DownloadUserPrivileges());
            },
                (errorCode, message) => new DefaultOperationResult<UserPrivilege>(errorCode, message)
            );
        }

        /// <summary>
        /// The server returns a plain list of permission names. Wrapping it in UserPrivilegesDto
        /// lets that DTO's explicit conversion produce the UserPrivilege value.
        /// </summary>
        private UserPrivilege DownloadUserPrivileges()
        {
            AssertAuthorization();
            String url = GenerateURI("/forte/contractor/{0}/login/permission", configuration.ContractorUUID.Value);
            List<string> result;
            SendRequest(url, "GET", null, true, out result);
            return (UserPrivilege)new UserPrivilegesDto { Permissions = result };
        }
        #endregion

        #region Blacklist

        IOperationResult IPuchatekService.AddToBlacklist(Guid contractorUUID)
        {
            return CatchExceptions(delegate
                {
                    Init();
                    Authorization();
                    AddToBlacklist(contractorUUID);
                    return DefaultOperationResult.SuccessResult;
                },
                CreateDefaulOperationErrorResult
            );
        }

        IOperationResult IPuchatekService.RemoveFromBlacklist(Guid contractorUUID)
        {
            return CatchExceptions(delegate
                {
                    Init();
                    Authorization();
                    RemoveBlacklistItem(contractorUUID);
                    return DefaultOperationResult.SuccessResult;
                },
                CreateDefaulOperationErrorResult
            );
        }

        IOperationResult<List<BlackListItem>> IPuchatekService.GetBlacklist()
        {
            return CatchExceptions(delegate
            {
                Init();
                Authorization();
                return new DefaultOperationResult<List<BlackListItem>>(GetBlacklist());
            },
                (errorCode, message) => new DefaultOperationResult<List<BlackListItem>>(errorCode, message)
            );
        }

        internal void AddToBlacklist(Guid contractorUUID)
        {
            UploadBlacklistItem(contractorUUID);
        }

        internal void UploadBlacklistItem(Guid contractorUUID)
        {
            // The body is an anonymous object with a single UUID property holding the blocked
            // contractor's id. The path carries this client's own contractor id.
            var url = GenerateURI("/contractor/{0}/blacklist", configuration.ContractorUUID.Value);
            var uuid = new { UUID = contractorUUID };
            SendRequest(url, "POST", uuid, true);
        }

        internal void RemoveBlacklistItem(Guid itemUUID)
        {
            AssertAuthorization();
            // Removal addresses the blacklist item by its id in the path and sends no body.
            var url = GenerateURI("/contractor/{0}/blacklist/{1}", configuration.ContractorUUID.Value, itemUUID);
            SendRequest(url, "DELETE", null, true);
        }

        internal List<BlackListItem> GetBlacklist()
        {
            AssertAuthorization();
            return DownloadBlacklist();
        }

        internal List<BlackListItem> DownloadBlacklist()
        {
            List<BlackListItem> response;
            var url = GenerateURI("/contractor/{0}/blacklist", configuration.ContractorUUID.Value);
            SendRequest(url, "GET", null, true, out response);
            return response;
        }
        #endregion

        #region Documents

        #region UploadDocumentAsync
        /// <summary>
        /// Same signature as UploadDocument, so BeginInvoke can run it on a thread-pool thread, and
        /// EndInvoke returns its result or rethrows its exception.
        /// </summary>
        private delegate IOperationResult<DocumentMetadata> UploadDocumentAsyncCaller(
            Guid? recipientUUID,
            String recipientEmail,
            String recipientNip,
            String recipientFriendlyName,
            String additionalNote,
            String documentName,
            Int32 documentSize,
            Stream contentInputStream,
            Boolean? outOfPackage,
            Guid? securityCode,
            Object userState
        );

        /// <summary>
        /// Handler exceptions are not caught here. In the upload completion callback they fall into
        /// its catch (Exception) block, which reports them again through the exception overload
        /// below.
        /// </summary>
        private void RiseUploadDocumentAsyncCompletedEvent(IOperationResult<DocumentMetadata> result, Object userState)
        {
            if (uploadDocumentAsyncCompleted != null)
            {
                uploadDocumentAsyncCompleted(this, new AsyncCompletedEventArgs<DocumentMetadata>(result, userState));
            }
        }

        private void RiseUploadDocumentAsyncCompletedEvent(Exception ex, Boolean cancelled, Object userState)
        {
            if (uploadDocumentAsyncCompleted != null)
            {
                try
                {
                    uploadDocumentAsyncCompleted(this, new AsyncCompletedEventArgs<DocumentMetadata>(ex, cancelled, userState));
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// The percentage is computed in decimal and truncated: 65536 of 200000 bytes gives 32.768,
        /// reported as 32. total is not 0 here, because the upload loop does not run when
        /// documentSize is 0.
        /// </summary>
        private void RiseUploadDocumentProgressChangedEvent(Int32 done, Int32 total, Object userState)
        {
            if (uploadDocumentProgressChanged != null)
            {
                var percent = (Int32)(((Decimal)done / (Decimal)total) * 100);
                try
                {
                    uploadDocumentProgressChanged(this, new ProgressChangedEventArgs(percent, userState));
                }
                catch (Exception)
                {
                    //< Zwykle tu nic nie powinniśmy robić
                }
            }
        }

        private IOperationResult<DocumentMetadata> UploadDocument(
            Guid? recipientUUID,
            String recipientEmail,
            String recipientNip,
            String recipientFriendlyName,
            String additionalNote,
            String documentName,
            Int32 documentSize,
            Stream contentInputStream,
            Boolean? outOfPackage,
            Guid? securityCode,
            Object userState
        )
        {
            // Runs on the thread pool via UploadDocumentAsyncCaller. The steps must stay in this
            // order: configuration and contractor id first, then an early cancellation check, then
            // the metadata PUT that returns the upload address, and only then the body upload.
            Init();
            Authorization();
            Boolean cancelled;
            Guid xHashBase;
            string xHash = null;

            lock (asyncOperationStateMap)
            {
                // The indexer assumes UploadDocumentAsync registered userState before starting
                // this method. The lock pairs with the write in CancelUploadDocumentAsync.
                cancelled = asyncOperationStateMap[userState].IsCancelled;
            }

            if (cancelled)
            {
                // Thrown before any network traffic for the document. CatchExceptions lets it
                // pass, so the completion callback reports the upload as cancelled.
                throw new OperationCanceledException();
            }

            // Any explicit out-of-package flag, true or false, fetches a fresh security token. The
            // hash is then computed only when a security code was also supplied, and it is sent
            // lowercased as X-HASH. With no flag, no token is fetched and outOfPackage is sent as
            // false.
            if (outOfPackage != null)
            {
                xHashBase = GetSecurityToken();
                var encrypter = new XHash();
                // jeżeli pin jest podany to obliczymy skrót
                if (securityCode != null)
                {
                    xHash = encrypter.CalculateHashAsHexString((Guid)securityCode, xHashBase).ToLower();
                }
            }

            // Returns the Location header of the metadata PUT, which is where the file content
            // must be posted.
            var destination = GetUploadFileDestinationPath(recipientUUID, recipientEmail, recipientNip, recipientFriendlyName, additionalNote, documentName, documentSize, outOfPackage ?? false, xHash);
            HttpWebResponse response;
            // Only the body transfer is serialized across the instance. Metadata requests of
            // parallel uploads can still run at the same time.
            lock (uploadSyncLock)
            {
                response = UploadFileContent(contentInputStream, documentSize, userState, destination);
            }

            DocumentMetadata result;
            // The upload response body is JSON describing the stored document, and it becomes the
            // operation's result.
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                result = Serializer.Deserialize(reader, typeof(DocumentMetadata)) as DocumentMetadata;
            }

            return new DefaultOperationResult<DocumentMetadata>(result);
        }

        /// <summary>
        /// Builds the request by hand instead of using SendRequest, so the body can be streamed
        /// from contentInputStream in chunks with progress and cancellation. For that reason
        /// authentication, proxy credentials and the X-CALLER header are added here explicitly.
        /// </summary>
        private HttpWebResponse UploadFileContent(Stream contentInputStream, Int32 documentSize, Object userState, Uri contentDestination)
        {
            HttpWebRequest request = WebRequest.Create(contentDestination) as HttpWebRequest;
            request.Method = "POST";
            // With write buffering off, the framework needs ContentLength before the request
            // stream is opened. It is set to documentSize below, so exactly that many bytes must
            // be written.
            request.AllowWriteStreamBuffering = false;
            // Redirects are not followed, so the body goes only to the address the server
            // returned.
            request.AllowAutoRedirect = false;
            request.ContentType = "application/octet-stream";
            request.SendChunked = false;
            request.KeepAlive = true;
            SetClientCertificate(request);

            AssertCredentials();
            NetworkCredential credentials = GetCredentials();
            // The Basic header is set up front, so the credentials go with the first request
            // instead of after a 401 challenge. For example, user "a" and password "b" give "a:b",
            // whose UTF-8 bytes encode to "YTpi", sent as "Basic YTpi".
            request.Headers.Add("Authorization", String.Format("Basic {0}", Convert.ToBase64String(Encoding.UTF8.GetBytes(String.Format("{0}:{1}", credentials.UserName, credentials.Password)))));

            if (request.Proxy != null && ProxyCredential != null)
            {
                request.Proxy.Credentials = ProxyCredential;
            }

            String apiKey = GetApiKey();
            if (!String.IsNullOrEmpty(apiKey))
            {
                request.Headers.Add("X-CALLER", apiKey);
            }

            Boolean cancelled;
            // A second cancellation check just before connecting, so a cancel that arrived during
            // the metadata PUT avoids opening the upload connection.
            lock (asyncOperationStateMap)
            {
                cancelled = asyncOperationStateMap[userState].IsCancelled;
            }

            if (cancelled)
            {
                throw new OperationCanceledException();
            }

            request.ContentLength = documentSize;

            HttpWebResponse response = null;
            try
            {
                // The Begin and End calls follow each other directly, so this blocks the pool
                // thread just as GetRequestStream would.
                var asyncResultRequestStream = request.BeginGetRequestStream(null, new object());
                using (var outputStream = request.EndGetRequestStream(asyncResultRequestStream))
                {
                    // skutecznie inicjowanie streamu
                    outputStream.Write(new byte[0], 0, 0);

                    Byte[] buffer = new Byte[BUFFER_SIZE];
                    Int32 totalRead = 0;

                    // Loops until documentSize bytes are sent, so documentSize must match what
                    // contentInputStream can supply; it is also the declared ContentLength. The
                    // cancellation flag is read under the map lock before each chunk.
                    while (totalRead < documentSize)
                    {
                        lock (asyncOperationStateMap)
                        {
                            cancelled = asyncOperationStateMap[userState].IsCancelled;
                        }

                        if (!cancelled)
                        {
                            // Reads up to 64 KiB and writes exactly what was read, so the last
                            // chunk may be shorter. Progress is raised after every chunk with the
                            // running total.
                            Int32 read = contentInputStream.Read(buffer, 0, buffer.Length);
                            outputStream.Write(buffer, 0, read);
                            totalRead += read;

                            RiseUploadDocumentProgressChangedEvent(totalRead, documentSize, userState);
                        }
                        else
                        {
                            // After Abort, later calls on this request fail with
                            // WebExceptionStatus.RequestCanceled, whether on closing the stream or
                            // at the response call below. The catch turns that into
                            // OperationCanceledException.
                            request.Abort();
                            break;
                        }
                    }

                    if (!cancelled)
                    {
                        outputStream.Flush();
                    }
                }

                var asyncResultResponse = request.BeginGetResponse(null, new object());
                response = request.EndGetResponse(asyncResultResponse) as HttpWebResponse;
            }
            catch (WebException webException)
            {
                if (webException.Status == WebExceptionStatus.RequestCanceled)
                {
                    throw new OperationCanceledException("Operacja anulowana", webException);
                }
                else
                {
                    // HandleWebException is given no request data. If it returns without throwing,
                    // response is still null and the check below throws InvalidOperationException.
                    HandleWebException(webException, null, "", 0L);
                }
            }

            if (response == null)
            {
                throw new InvalidOperationException();
            }

            return response;
        }

        /// <summary>
        /// Fetched without credentials. A fresh token per upload feeds the X-HASH computation
        /// together with the security code.
        /// </summary>
        private Guid GetSecurityToken()
        {
            var url = GenerateURI("/securityToken");
            Guid token;
            SendRequest(url, "GET", null, false, out token);
            return token;
        }

        private Uri GetUploadFileDestinationPath(
            Guid? recipientUUID,
            String recipientEmail,
            String recipientNip,
            String recipientFriendlyName,
            String additionalNote,
            String documentName,
            Int32 documentSize,
            Boolean outOfPackage,
            String xHash
        )
        {
            AssertAuthorization();
            var url = GenerateURI("/contractor/{0}/document/info", configuration.ContractorUUID.Value);

            // Two anonymous shapes share one variable. Without recipientUUID, the recipient is
            // identified by e-mail, NIP and friendly name; with it, by recipientUUID. The property
            // names become the JSON field names, so renaming one changes the request.
            var unionDto = (Object)(recipientUUID == null
                ? (Object)new
                {
                    contracteeEmail = recipientEmail,
                    contracteeNip = recipientNip,
                    contracteeFriendlyName = recipientFriendlyName,
                    name = documentName,
                    size = documentSize,
                    note = additionalNote,
                    outOfPackage = outOfPackage
                }
                : new
                {
                    recipientUUID = recipientUUID.Value,
                    name = documentName,
                    size = documentSize,
                    note = additionalNote,
                    outOfPackage = outOfPackage
                });
            // Adds X-HASH only for a non-empty hash, which happens only when a security code was
            // given for an out-of-package upload.
            Action<WebHeaderCollection> xHeaderSetter = headers =>
                                                            {
                                                                if (!String.IsNullOrEmpty(xHash))
                                                                {
                                                                    headers.Add("X-HASH", xHash);
                                                                }
                                                            };
            // The server answers the metadata PUT with a Location header holding the absolute
            // upload address. A missing header makes new Uri throw, and the response is disposed
            // on the way out.
            using (var response = SendRequestAndGetResponse(url, "PUT",
                                                            unionDto, true, xHeaderSetter))
            {
                return new Uri(response.Headers[HttpResponseHeader.Location]);
            }
        }

        /// <summary>
        /// Returns the raw response so callers can read headers or status codes that the typed
        /// SendRequest overloads do not expose; the caller must dispose it. Inside the lambda,
        /// extra headers go first because headers cannot change once GetRequestStream has opened
        /// the body. Then either the serialized body is written or ContentLength is set to 0, so
        /// bodiless PUT and POST requests declare an empty body.
        /// </summary>
        protected HttpWebResponse SendRequestAndGetResponse(String path, String httpMethod, Object requestData, Boolean requireAuthentication, Action<WebHeaderCollection> addExtraHeaders)
        {
            return SendRequest(path, httpMethod, requireAuthentication, request =>
            {
                addExtraHeaders.Invoke(request.Headers);

                if (requestData != null)
                {
                    using (var writer = new StreamWriter(request.GetRequestStream()))
                    {
                        Serializer.Serialize(writer, requestData);
                        writer.Flush();
                    }
                }
                else
                {
                    request.ContentLength = 0;
                }

                return true;
            });
        }

        bool IPuchatekService.CanSendDocumentToExternalUser()
        {
            // Reads configuration directly, so Init must already have run on this instance.
            return configuration.CanSendDocumentToExternalUser;
        }

        WaitHandle IPuchatekService.UploadDocumentAsync(
            Guid recipientUUID,
            String documentName,
            String additionalNote,
            Stream contentInputStream,
            Int32 documentSize,
            Object userState)
        {
            AssertNullParameter(documentName, "documentName");
            AssertNullParameter(contentInputStream, "contentInputStream");
            AssertNullParameter(userState, "userState");
            bool outOfPackage;
            Boolean? outOfPackageNullable = null;
            // Optional per-instance settings stored in ParametersContainer with this service as
            // owner. An absent entry leaves the value null, which UploadDocument sends as
            // outOfPackage false without fetching a token.
            if (ParametersContainer.Instance.GetParameter(this, HP_OUTOFPACKAGE, out outOfPackage))
            {
                outOfPackageNullable = outOfPackage;
            }
            Guid outOfPackageSecurityCode;
            Guid? outOfPackageSecurityCodeNullable = null;
            if (ParametersContainer.Instance.GetParameter(this, HP_SECURITYCODE, out outOfPackageSecurityCode))
            {
                outOfPackageSecurityCodeNullable = outOfPackageSecurityCode;
            }
            return UploadDocumentAsync(
                recipientUUID, null, null, null,
                additionalNote, documentName, documentSize, contentInputStream,
                outOfPackageNullable,
                outOfPackageSecurityCodeNullable,
                userState
            );
        }

        WaitHandle IPuchatekService.UploadDocumentAsync(
                    String email,
                    String nip,
                    String friendlyName,
                    String documentName,
                    String additionalNote,
                    Stream contentInputStream,
                    Int32 documentSize,
                    Object userState
        )
        {
            // NIP is mandatory for this overload. The e-mail-only overload below passes null for
            // it instead.
            AssertNullParameter(nip, "nip");
            return UploadDocumentAsync(email, nip, friendlyName, documentName, additionalNote, contentInputStream, documentSize, userState);
        }

        WaitHandle IPuchatekService.UploadDocumentAsync(
            String email,
            String friendlyName,
            String documentName,
            String additionalNote,
            Stream contentInputStream,
            Int32 documentSize,
            Object userState)
        {
            return UploadDocumentAsync(email, null, friendlyName, documentName, additionalNote, contentInputStream, documentSize, userState);
        }

        /// <summary>
        /// Shared by both e-mail overloads. It validates the required arguments, reads the same
        /// out-of-package settings as the UUID overload, and starts the upload with no
        /// recipientUUID, so the recipient is identified by e-mail, NIP and friendly name.
        /// </summary>
        private WaitHandle UploadDocumentAsync(
                    String email,
                    String nip,
                    String friendlyName,
                    String documentName,
                    String additionalNote,
                    Stream contentInputStream,
                    Int32 documentSize,
                    Object userState)
        {
            AssertNullParameter(email, "email");
            AssertNullParameter(friendlyName, "friendlyName");
            AssertNullParameter(documentName, "documentName");
            AssertNullParameter(contentInputStream, "contentInputStream");
            AssertNullParameter(userState, "userState");
            bool outOfPackage;
            Boolean? outOfPackageNullable = null;
            if (ParametersContainer.Instance.GetParameter(this, HP_OUTOFPACKAGE, out outOfPackage))
            {
                outOfPackageNullable = outOfPackage;
            }
            Guid outOfPackageSecurityCode;
            Guid? outOfPackageSecurityCodeNullable = null;
            if (ParametersContainer.Instance.GetParameter(this, HP_SECURITYCODE, out outOfPackageSecurityCode))
            {
                outOfPackageSecurityCodeNullable = outOfPackageSecurityCode;
            }
            return UploadDocumentAsync(
                    null, email, nip, friendlyName,
                    additionalNote, documentName, documentSize, contentInputStream,
                    outOfPackageNullable,
                    outOfPackageSecurityCodeNullable,
                    userState
            );
        }


        private WaitHandle UploadDocumentAsync(
                    Guid? recipientUUID,
                    String recipientEmail,
                    String recipientNip,
                    String recipientFriendlyName,
                    String additionalNote,
                    String documentName,
                    Int32 documentSize,
                    Stream contentInputStream,
                    Boolean? outOfPackage,
                    Guid? securityCode,
                    Object userState)
        {
            // Registering userState under the map lock makes a second transfer with the same
            // object fail at once. Because entries stay after completion, and downloads share this
            // map, each userState object can start only one upload or download for the life of
            // this instance.
            lock (asyncOperationStateMap)
            {
                if (asyncOperationStateMap.ContainsKey(userState))
                {
                    throw new InvalidOperationException("Operacja skojarzona z podanym userState została już raz wywołana");
                }
                asyncOperationStateMap.Add(userState, new AsyncOperationState());
            }

            var caller = new UploadDocumentAsyncCaller(UploadDocument);

            // BeginInvoke runs UploadDocument on a thread-pool thread and returns immediately.
            // userState is also passed as the async state, which the callback reads back through
            // AsyncState.
            var callResult = caller.BeginInvoke(
                recipientUUID,
                recipientEmail,
                recipientNip,
                recipientFriendlyName,
                additionalNote,
                documentName,
                documentSize,
                contentInputStream,
                outOfPackage,
                securityCode,
                userState,
                delegate(IAsyncResult asyncResult)
                {
                    try
                    {
                        // EndInvoke rethrows whatever UploadDocument threw. CatchExceptions turns
                        // known service errors into an error result raised as a normal completion.
                        // OperationCanceledException and every other exception reach the catch
                        // blocks below.
                        var result = CatchExceptions(
                            delegate { return caller.EndInvoke(asyncResult); },
                            (ec, m) => new DefaultOperationResult<DocumentMetadata>(ec, m)
                        );
                        RiseUploadDocumentAsyncCompletedEvent(result, asyncResult.AsyncState);
                    }
                    catch (OperationCanceledException)
                    {
                        RiseUploadDocumentAsyncCompletedEvent(null, true, userState);
                    }
                    catch (Exception ex)
                    {
                        RiseUploadDocumentAsyncCompletedEvent(ex, false, userState);
                    }
                },
                userState
            );

            // Signalled when UploadDocument finishes. Callers can wait on it, but the result
            // itself arrives only through the completion event.
            return callResult.AsyncWaitHandle;
        }


        /// <summary>
        /// Only sets the flag; the transfer notices it at its next check, before connecting or
        /// before the next 64 KiB chunk. An unknown userState is ignored. Because the map is
        /// shared, this also cancels a download started with the same object.
        /// </summary>
        void IPuchatekService.CancelUploadDocumentAsync(Object userState)
        {
            lock (asyncOperationStateMap)
            {
                if (asyncOperationStateMap.ContainsKey(userState))
                {
                    asyncOperationStateMap[userState].IsCancelled = true;
                }
            }
        }


        private event AsyncCompletedEventHandler<DocumentMetadata> uploadDocumentAsyncCompleted;

        event AsyncCompletedEventHandler<DocumentMetadata> IPuchatekService.UploadDocumentAsyncCompleted
        {
            add { uploadDocumentAsyncCompleted += value; }
            remove { uploadDocumentAsyncCompleted -= value; }
        }

        private event ProgressChangedEventHandler uploadDocumentProgressChanged;

        event ProgressChangedEventHandler IPuchatekService.UploadDocumentProgressChanged
        {
            add { uploadDocumentProgressChanged += value; }
            remove { uploadDocumentProgressChanged -= value; }
        }
        #endregion

        #region DownloadDocumentAsync
        /// <summary>
        /// Same signature as DownloadDocument, so BeginInvoke can run it on the thread pool and
        /// EndInvoke can rethrow its exception.
        /// </summary>
        private delegate void DownloadDocumentCaller(Guid documentUUID, Stream contentOutputStream, Object userState);

        private void DownloadDocument(Guid documentUUID, Stream contentOutputStream, Object userState)
        {
            Init();
            Authorization();
            AssertAuthorization();

            Boolean cancelled;
            lock (asyncOperationStateMap)
            {
                cancelled = asyncOperationStateMap[userState].IsCancelled;
            }

            if (cancelled)
            {
                throw new OperationCanceledException();
            }

            // The content path carries noConfirm=true. Confirming that the document was processed
            // is done by the separate ConfirmSuccessfulDocumentDownload call.
            var destination = GenerateURI("/contractor/{0}/document/{1}/content?noConfirm=true",
                configuration.ContractorUUID.Value, documentUUID);
            // Built by hand like UploadFileContent, for streaming and cancellation. The relative
            // path starts with a slash and is appended to APIEndPoint by plain concatenation, so
            // an endpoint ending in a slash would produce a double slash.
            var request = WebRequest.Create(new Uri(this.APIEndPoint + destination)) as HttpWebRequest;
            request.Method = "GET";
            request.AllowWriteStreamBuffering = false;
            request.AllowAutoRedirect = false;
            request.ContentType = "application/octet-stream";
            request.SendChunked = false;
            request.KeepAlive = true;
            SetClientCertificate(request);
            AssertCredentials();
            NetworkCredential credentials = GetCredentials();
            request.Headers.Add("Authorization", String.Format("Basic {0}", Convert.ToBase64String(Encoding.UTF8.GetBytes(String.Format("{0}:{1}", credentials.UserName, credentials.Password)))));
            if (request.Proxy != null && ProxyCredential != null)
            {
                request.Proxy.Credentials = ProxyCredential;
            }

            var apiKey = GetApiKey();
            if (!String.IsNullOrEmpty(apiKey))
            {
                request.Headers.Add("X-CALLER", apiKey);
            }

            // The Begin and End calls follow each other directly, so this blocks the pool thread
            // until the response headers arrive.
            var asyncResult = request.BeginGetResponse(null, userState);
            try
            {
                var response = request.EndGetResponse(asyncResult) as HttpWebResponse;
                // The download size is taken from Content-Length and narrowed to Int32. The loop
                // below stops once that many bytes have been copied, or as a connection error when
                // the connection closes before.
                var total = (Int32)response.ContentLength;
                var totalRead = 0;
                Int32 read;
                Byte[] buffer = new Byte[BUFFER_SIZE];


                using (var response_stream = response.GetResponseStream())
                {
                    // When the response has no Content-Length, ContentLength is -1, so the loop is
                    // skipped and nothing is copied. Otherwise each pass checks cancellation,
                    // copies one chunk of up to 64 KiB into contentOutputStream and raises
                    // progress.
                    while (totalRead < total)
                    {
                        lock (asyncOperationStateMap)
                        {
                            cancelled = asyncOperationStateMap[userState].IsCancelled;
                        }

                        if (!cancelled)
                        {
                            read = response_stream.Read(buffer, 0, buffer.Length);
                            if (read == 0)
                            {
                                throw new WebException("The connection closed before the content was received.", WebExceptionStatus.ConnectionClosed);
                            }
                            contentOutputStream.Write(buffer, 0, read);
                            totalRead += read;

                            RiseDownloadDocumentProgressChangedEvent(totalRead, total, userState);
                        }
                        else
                        {
                            // Abort releases the connection. The OperationCanceledException is not
                            // a WebException, so it leaves the method past the catch, and the
                            // completion callback reports the download as cancelled.
                            request.Abort();
                            throw new OperationCanceledException();
                        }
                    }
                }
            }
            catch (WebException webException)
            {
                // Same translation as in UploadFileContent. If HandleWebException returns, the
                // method ends with whatever had already been copied to contentOutputStream.
                HandleWebException(webException, null, "", 0L);
            }
        }


        /// <summary>
        /// Handler exceptions are swallowed in both completion overloads, so they never reach the
        /// callback's catch blocks.
        /// </summary>
        private void RiseDownloadDocumentAsyncCompletedEvent(IOperationResult result, Object userState)
        {
            if (downloadDocumentAsyncCompleted != null)
            {
                try
                {
                    downloadDocumentAsyncCompleted(this, new AsyncCompletedEventArgs(result, userState));
                }
                catch (Exception)
                {
                }
            }
        }

        private void RiseDownloadDocumentAsyncCompletedEvent(Exception ex, Boolean isCancelled, Object userState)
        {
            if (downloadDocumentAsyncCompleted != null)
            {
                try
                {
                    downloadDocumentAsyncCompleted(this, new AsyncCompletedEventArgs(ex, isCancelled, userState));
                }
                catch (Exception)
                {
                    //< Zwykle tu nic nie powinniśmy robić
                }
            }
        }

        private void RiseDownloadDocumentProgressChangedEvent(Int32 done, Int32 total, Object userState)
        {
            if (downloadDocumentProgressChanged != null)
            {
                // Computed in single precision and truncated: 100000 of 400000 bytes gives 25.
                // total is positive here, because the loop only runs while totalRead < total.
                var percent = (Int32)(((Single)done / (Single)total) * 100);
                try
                {
                    downloadDocumentProgressChanged(this, new ProgressChangedEventArgs(percent, userState));
                }
                catch (Exception)
                {
                    //< Zwykle tu nic nie powinniśmy robić
                }
            }
        }

        /// <summary>
        /// Marks a document as processed on the server with a bodyless PUT. It pairs with
        /// DownloadDocumentAsync, whose request carries noConfirm=true.
        /// </summary>
        IOperationResult IPuchatekService.ConfirmSuccessfulDocumentDownload(Guid documentUUID)
        {
            return CatchExceptions(() =>
                                       {
                                           Init();
                                           Authorization();
                                           ConfirmSuccessfulDocumentDownload(documentUUID);
                                           return new DefaultOperationResult();
                                       },
                                   (c, m) => new DefaultOperationResult(c, m));
        }

        private void ConfirmSuccessfulDocumentDownload(Guid documentUUID)
        {
            AssertAuthorization();
            var url = GenerateURI("/contractor/{0}/document/{1}/forte_processed",
                                  configuration.ContractorUUID.Value, documentUUID);
            SendRequest(url, "PUT", null, true);
        }


        WaitHandle IPuchatekService.DownloadDocumentAsync(
            Guid documentUUID,
            Stream contentOutputStream,
            Object userState)
        {
            AssertNullParameter(contentOutputStream, "contentOutputStream");
            AssertNullParameter(userState, "userState");
            // The same registration rule as for uploads, in the same shared map.
            lock (asyncOperationStateMap)
            {
                if (asyncOperationStateMap.ContainsKey(userState))
                {
                    throw new InvalidOperationException("Operacja skojarzona z podanym userState została już raz wywołana");
                }
                asyncOperationStateMap.Add(userState, new AsyncOperationState());
            }

            var caller = new DownloadDocumentCaller(DownloadDocument);

            var callResult = caller.BeginInvoke(
                documentUUID,
                contentOutputStream,
                userState,
                delegate(IAsyncResult asyncResult)
                {
                    try
                    {
                        // A download has no result value, so success is SuccessResult. EndInvoke
                        // rethrows DownloadDocument's exception for mapping or for the catch
                        // blocks below.
                        var result = CatchExceptions(
                            delegate { caller.EndInvoke(asyncResult); return DefaultOperationResult.SuccessResult; },
                            (ec, m) => CreateDefaulOperationErrorResult(ec, m)
                        );
                        RiseDownloadDocumentAsyncCompletedEvent(result, userState);
                    }
                    catch (OperationCanceledException)
                    {
                        RiseDownloadDocumentAsyncCompletedEvent(null, true, userState);
                    }
                    catch (Exception ex)
                    {
                        RiseDownloadDocumentAsyncCompletedEvent(ex, false, userState);
                    }
                },
                userState
            );

            return callResult.AsyncWaitHandle;
        }


        /// <summary>
        /// Only sets the shared flag, which DownloadDocument reads before connecting and before
        /// each chunk. An unknown userState is ignored.
        /// </summary>
        void IPuchatekService.CancelDownloadDocumentAsync(Object userState)
        {
            lock (asyncOperationStateMap)
            {
                if (asyncOperationStateMap.ContainsKey(userState))
                {
                    asyncOperationStateMap[userState].IsCancelled = true;
                }
            }
        }


        private event AsyncCompletedEventHandler downloadDocumentAsyncCompleted;

        event AsyncCompletedEventHandler IPuchatekService.DownloadDocumentAsyncCompleted
        {
            add { downloadDocumentAsyncCompleted += value; }
            remove { downloadDocumentAsyncCompleted -= value; }
        }

        private event ProgressChangedEventHandler downloadDocumentProgressChanged;

        event ProgressChangedEventHandler IPuchatekService.DownloadDocumentProgressChanged
        {
            add { downloadDocumentProgressChanged += value; }
            remove { downloadDocumentProgressChanged -= value; }
        }

        #endregion

        #region DocumentStatus
        /// <summary>
        /// The status is sent as the enum member's name. rejectionReason is null for an acceptance.
        /// </summary>
        private void UploadDocumentStatus(Guid documentUUID, DocumentAcceptationStatus status, String rejectionReason)
        {
            AssertAuthorization();
            String url = GenerateURI("/contractor/{0}/document/status", configuration.ContractorUUID.Value);
            var statusData = new
                                 {
                                     documentUUID = documentUUID,
                                     status = status.ToString(),
                                     rejectionReason = rejectionReason
                                 };
            SendRequest(url, "POST", statusData, true);
        }
        #endregion

        #region DocumentArchive

        private List<DocumentMetadata> DownloadAvailableDocuments(bool includeDownloaded)
        {
            AssertAuthorization();
            // includeDownloaded is formatted as "True" or "False" in the query.
            String url = GenerateURI("/contractor/{0}/document/available?includeDownloaded={1}", configuration.ContractorUUID.Value, includeDownloaded);
            List<DocumentMetadata> test;
            SendRequest(url, "GET", null, true, out test);

            return test;
        }

        private DocumentMetadata DownloadDocumentMetadata(Guid documentUUID)
        {
            AssertAuthorization();
            String url = GenerateURI("/contractor/{0}/document/{1}", configuration.ContractorUUID.Value, documentUUID);
            DocumentMetadata test;
            SendRequest(url, "GET", null, true, out test);

            return test;
        }

        private void UploadDocumentCancellation(Guid documentUUID)
        {
            AssertAuthorization();
            String url = GenerateURI("/contractor/{0}/document/cancel", configuration.ContractorUUID);
            // The body is an anonymous object with a single uuid property holding the document id.
            var contributerUUID = new { uuid = documentUUID };
            SendRequest(url, "POST", contributerUUID, true);
        }

        private List<DocumentMetadata> DownloadArchivedDocuments(DateTime from, DateTime to, Guid? senderUUID, Guid? recipientUUID)
        {
            AssertAuthorization();
            // The range uses the sortable "s" pattern, yyyy-MM-ddTHH:mm:ss, with no time zone, so
            // from and to are sent as their own clock values. Sender and recipient filters are
            // appended only when given, and only the Data list of the counted response is
            // returned.
            String url = GenerateURI("/contractor/{0}/document/archive?from={1:s}&to={2:s}",
                                     configuration.ContractorUUID.Value, from, to);
            if (senderUUID.HasValue)
            {
                var senderUUIDascii = string.Format("{0}", senderUUID.Value);
                url += string.Format("&senderUuid={0}", senderUUIDascii);
            }
            if (recipientUUID.HasValue)
            {
                var recipientUUIDascii = string.Format("{0}", recipientUUID.Value);
                url += string.Format("&recipientUuid={0}", recipientUUIDascii);
            }
            DocumentMetadataWithCounterDto listDTO;
            SendRequest(url, "GET", null, true, out listDTO);

            return listDTO.Data;
        }

        private void UploadDocumentAddToArchiveCommand(Guid documentUUID)
        {
            AssertAuthorization();
            String url = GenerateURI("/contractor/{0}/document/archive", configuration.ContractorUUID.Value);
            // The body names the document to archive in a single uuid property.
            var documentUUIDObject = new { uuid = documentUUID };
            SendRequest(url, "POST", documentUUIDObject, true);
        }

        /// <summary>
        /// Accepting sends no reason. RejectDocument sends the same request with the Rejected
        /// status and the reason.
        /// </summary>
        IOperationResult IPuchatekService.AcceptDocument(Guid documentUUID)
        {
            return CatchExceptions(delegate
            {
                Init();
                Authorization();
                UploadDocumentStatus(documentUUID, DocumentAcceptationStatus.Accepted, null);
                return DefaultOperationResult.SuccessResult;
            },
                CreateDefaulOperationErrorResult
            );
        }

        IOperationResult IPuchatekService.RejectDocument(Guid documentUUID, String rejectionReason)
        {
            // Validation runs before CatchExceptions, so a null reason or one longer than 255
            // characters throws to the caller instead of returning an error code.
            AssertNullParameter(rejectionReason, "rejectionReason");
            AssertStringLength(rejectionReason, 255, "rejectionReason");
            return CatchExceptions(delegate
            {
                Init();
                Authorization();
                UploadDocumentStatus(documentUUID, DocumentAcceptationStatus.Rejected, rejectionReason);
                return DefaultOperationResult.SuccessResult;
            },
                CreateDefaulOperationErrorResult
            );
        }
        #endregion

        #region DocumentHistory
        private DocumentMetadataWithCounterDto DownloadDocumentsUpdates(long sinceID)
        {
            AssertAuthorization();
            // since is the cursor from the previous response's Records value; see
            // UpdateDocumentsStatus.
            String url = GenerateURI("/contractor/{0}/document/updates?since={1}", configuration.ContractorUUID.Value, sinceID);
            DocumentMetadataWithCounterDto updates;
            SendRequest(url, "GET", null, true, out updates);
            return updates;
        }

        /// <summary>
        /// WaitCallback-shaped entry for the background worker. Failures become a BackgroundError
        /// event instead of an exception.
        /// </summary>
        internal void UpdateDocumentsStatus(Object state /*< State nie jest używany mimo interfejsu*/)
        {
            var result = CatchExceptions(
                delegate
                {
                    UpdateDocumentsStatus();
                    return DefaultOperationResult.SuccessResult;
                },
                CreateDefaulOperationErrorResult
            );

            if (!result.Success)
            {
                RiseBackgroundErrorEvent(result);
            }
        }

        private void UpdateDocumentsStatus()
        {
            Init();
            Authorization();
            AssertAuthorization();

            // Pages through updates starting at the saved cursor. Each response's Records value
            // becomes the next since, and paging stops at the first empty page. For example, since
            // 0 returns three documents with Records 57; the next call uses since 57, returns
            // nothing, and 57 is saved.
            long since = configuration.DocumentsUpdateSinceID;
            DocumentMetadataWithCounterDto total;
            do
            {
                total = DownloadDocumentsUpdates(since);
                foreach (DocumentMetadata documentData in total.Data)
                {
                    RiseDocumentHistoryChanged(documentData);
                }
                since = total.Records;
            } while (total.Data.Count > 0);
            // The cursor is stored and saved only after the loop ends. If a request fails midway,
            // the old cursor is still saved, so events already raised in this pass are raised
            // again in a later pass.
            configuration.DocumentsUpdateSinceID = since;
            callbackHandler.SaveConfig(configuration.Container);
        }

        private event EventHandler<DocumentHistoryChangedEventArgs> documentHistoryChanged;

        event EventHandler<DocumentHistoryChangedEventArgs> IPuchatekService.DocumentHistoryChanged
        {
            add { documentHistoryChanged += value; }
            remove { documentHistoryChanged -= value; }
        }

        /// <summary>
        /// Called once per changed document. Handler exceptions are swallowed so one subscriber
        /// cannot stop the paging loop.
        /// </summary>
        private void RiseDocumentHistoryChanged(DocumentMetadata documentMetadata)
        {
            if (documentHistoryChanged != null)
            {
                try
                {
                    documentHistoryChanged(this, new DocumentHistoryChangedEventArgs(documentMetadata));
                }
                catch (Exception)
                {
                    //< Zwykle tu nic nie powinniśmy robić
                }
            }
        }
        #endregion
        #region GetAvailableDocuments
        IOperationResult<List<DocumentMetadata>> IPuchatekService.GetAvailableDocuments(Boolean includeDownloaded)
        {
            return CatchExceptions(
                delegate
                {
                    Init();
                    Authorization();
                    return new DefaultOperationResult<List<DocumentMetadata>>(DownloadAvailableDocuments(includeDownloaded));
                },
                    (c, m) => new DefaultOperationResult<List<DocumentMetadata>>(c, m)

            );
        }
        #endregion

        #region GetDocument
        /// <summary>
        /// Fetches one document's metadata by id under this client's contractor path.
        /// </summary>
        IOperationResult<DocumentMetadata> IPuchatekService.GetDocument(Guid documentUUID)
        {
            return CatchExceptions(
                delegate
                {
                    Init();
                    Authorization();
                    return new DefaultOperationResult<DocumentMetadata>(DownloadDocumentMetadata(documentUUID));
                },
                    (c, m) => new DefaultOperationResult<DocumentMetadata>(c, m)

            );
        }

        #endregion

        #region CancelDocument

        /// <summary>
        /// Posts a cancellation for a document this client sent. Errors come back as result codes.
        /// </summary>
        IOperationResult IPuchatekService.CancelDocument(Guid documentUUID)
        {
            return CatchExceptions(delegate
            {
                Init();
                Authorization();
                UploadDocumentCancellation(documentUUID);
                return DefaultOperationResult.SuccessResult;
            },
                CreateDefaulOperationErrorResult
            );
        }
        #endregion

        #region ArchiveDocument (Nowe dokumenty 3.0)
        /// <summary>
        /// Returns the archived documents in the given range, optionally filtered by sender and
        /// recipient.
        /// </summary>
        IOperationResult<List<DocumentMetadata>> IPuchatekService.GetArchivedDocuments(DateTime from, DateTime to, Guid? senderUUID, Guid? recipientUUID)
        {
            return CatchExceptions(
                delegate
                {
                    Init();
                    Authorization();
                    return new DefaultOperationResult<List<DocumentMetadata>>(DownloadArchivedDocuments(from, to, senderUUID, recipientUUID));
                },
                    (c, m) => new DefaultOperationResult<List<DocumentMetadata>>(c, m)
            );
        }

        /// <summary>
        /// Asks the server to move a document into the archive. Errors come back as result codes.
        /// </summary>
        IOperationResult IPuchatekService.ArchiveDocument(Guid documentUUID)
        {
            return CatchExceptions(delegate
            {
                Init();
                Authorization();
                UploadDocumentAddToArchiveCommand(documentUUID);
                return DefaultOperationResult.SuccessResult;
            },
                CreateDefaulOperationErrorResult
            );
        }
        #endregion

        #region Archivisation
        /// <summary>
        /// Reports whether archiving is enabled for this contractor, as a boolean read from the
        /// response body.
        /// </summary>
        IOperationResult<bool> IPuchatekService.GetArchivisationEnabled()
        {
            return CatchExceptions(delegate
            {
                Init();
                Authorization();
                return new DefaultOperationResult<bool>(DownloadArchivizationStatus());
            },
                (c, m) => new DefaultOperationResult<bool>(c, m)
            );
        }

        private bool DownloadArchivizationStatus()
        {
            AssertAuthorization();
            String url = GenerateURI("/contractor/{0}/archivisation/enabled", configuration.ContractorUUID.Value);
            bool enabled;
            SendRequest(url, "GET", null, true, out enabled);
            return enabled;
        }

        /// <summary>
        /// Reports whether automatic archiving is enabled, read the same way as
        /// GetArchivisationEnabled.
        /// </summary>
        IOperationResult<bool> IPuchatekService.GetAutoArchivisationEnabled()
        {
            return CatchExceptions(delegate
            {
                Init();
                Authorization();
                return new DefaultOperationResult<bool>(DownloadAutoArchivizationStatus());
            },
                (c, m) => new DefaultOperationResult<bool>(c, m)
            );
        }

        private bool DownloadAutoArchivizationStatus()
        {
            AssertAuthorization();
            String url = GenerateURI("/contractor/{0}/archivisation/autoEnabled", configuration.ContractorUUID.Value);
            bool enabled;
            SendRequest(url, "GET", null, true, out enabled);
            return enabled;
        }

        /// <summary>
        /// Lists the archiving packages of this contractor.
        /// </summary>
        IOperationResult<List<ArchivisationPackage>> IPuchatekService.GetArchivisationPackages()
        {
            return CatchExceptions(delegate
            {
                Init();
                Authorization();
                return new DefaultOperationResult<List<ArchivisationPackage>>(DownloadArchivizationPackages());
            },
                (c, m) => new DefaultOperationResult<List<ArchivisationPackage>>(c, m)
            );
        }

        private List<ArchivisationPackage> DownloadArchivizationPackages()
        {
            AssertAuthorization();
            String url = GenerateURI("/contractor/{0}/archivisation/packages", configuration.ContractorUUID.Value);
            List<ArchivisationPackage> packages;
            SendRequest(url, "GET", null, true, out packages);
            return packages;
        }
        #endregion
        #endregion

        #region SendInvitations

        /// <summary>
        /// Wysyłanie zaproszeń na podstawie listy adresów email
        /// </summary>
        /// <exception cref="ArgumentNullException"></exception>
        internal void SendInvitations(List<string> emailList)
        {
            // Every address must be non-null. The list itself is serialized as the JSON body.
            AssertAuthorization();
            AssertNullParameter(emailList);
            emailList.ForEach(AssertNullParameter);
            String url = GenerateURI("/contractor/{0}/invitation", configuration.ContractorUUID.Value);
            SendRequest(url, "POST", emailList, true);
        }

        IOperationResult IPuchatekService.SendInvitations(List<string> emailList)
        {
            // Validation runs before CatchExceptions, so null input throws instead of returning an
            // error result.
            AssertNullParameter(emailList);
            emailList.ForEach(AssertNullParameter);
            return CatchExceptions(delegate
            {
                Init();
                Authorization();
                SendInvitations(emailList);
                return DefaultOperationResult.SuccessResult;
            },
                CreateDefaulOperationErrorResult
            );
        }
        #endregion

        #region SendPasswordRecoveryLink
        /// <summary>
        /// Wysyłanie linku do odzyskania hasła na podany adres email
        /// </summary>
        internal void SendPasswordRecoveryLink(string email)
        {
            // Needs neither Init nor credentials: the request is anonymous. The e-mail is
            // URL-encoded into the query, so "a+b@host" becomes "a%2bb%40host".
            AssertNullParameter(email, "email");
            String url = GenerateURI("/login/passwordResetRequest?mail={0}", HttpUtility.UrlEncode(email));
            SendRequest(url, "POST", null, false);
        }

        /// <summary>
        /// A null email throws ArgumentNullException inside CatchExceptions, which has no mapping
        /// for it, so the exception reaches the caller.
        /// </summary>
        IOperationResult IPuchatekService.SendPasswordRecoveryLink(string email)
        {
            return CatchExceptions(delegate
            {
                SendPasswordRecoveryLink(email);
                return DefaultOperationResult.SuccessResult;
            },
                CreateDefaulOperationErrorResult
            );
        }
        #endregion

        #region ContractorsRelation (CheckContractors & co)

        /// <summary>
        /// Delegate type that lets CheckContractors run through BeginInvoke and EndInvoke.
        /// </summary>
        private delegate List<ContractorResponse> CheckContractorsWorker(List<ContractorRequest> contractorsToCheck);

        private event AsyncCompletedEventHandler<List<ContractorResponse>> checkContractorsAsyncCompleted;

        /// <summary>Informuje o zdarzeniach związanych z wystąpieniem zmiany w statusie możliwości wykonywania kontraktu na obsługę FORTE z jednym z kontrahentów</summary>
        private event EventHandler<ContractorStatusChangedEventArgs> contractorAdded;

        /// <summary>Informuje o zdarzeniach związanych z utratą statusu możliwości wykonywania kontraktu na obsługę FORTE z jednym z kontrahentów</summary>
        private event EventHandler<ContractorStatusChangedEventArgs> contractorRemoved;

        event AsyncCompletedEventHandler<List<ContractorResponse>> IPuchatekService.CheckContractorsAsyncCompleted
        {
            add { checkContractorsAsyncCompleted += value; }
            remove { checkContractorsAsyncCompleted -= value; }
        }

        event EventHandler<ContractorStatusChangedEventArgs> IPuchatekService.ContractorAdded
        {
            add { contractorAdded += value; }
            remove { contractorAdded -= value; }
        }

        event EventHandler<ContractorStatusChangedEventArgs> IPuchatekService.ContractorRemoved
        {
            add { contractorRemoved += value; }
            remove { contractorRemoved -= value; }
        }

        /// <summary>
        /// The three Fire methods swallow handler exceptions, so a subscriber cannot abort the
        /// background update or the completion callback.
        /// </summary>
        internal void FireContractorAdded(Guid contractorID)
        {
            if (contractorAdded != null)
            {
                try
                {
                    contractorAdded(this, new ContractorStatusChangedEventArgs(contractorID));
                }
                catch (Exception) { }
            }
        }

        internal void FireContractorRemoved(Guid contractorID)
        {
            if (contractorRemoved != null)
            {
                try
                {
                    contractorRemoved(this, new ContractorStatusChangedEventArgs(contractorID));
                }
                catch (Exception) { }
            }
        }

        internal void FireCheckContractorsAsyncCompleted(IOperationResult<List<ContractorResponse>> result)
        {
            if (checkContractorsAsyncCompleted != null)
            {
                try
                {
                    checkContractorsAsyncCompleted(this, new AsyncCompletedEventArgs<List<ContractorResponse>>(result));
                }
                catch (Exception) { }
            }
        }

        #region CheckContractor
        /// <summary>
        /// Metoda służy do sprawdzenia czy zadany wykonawca jest dostępny w systemie Forte.
        /// Wykonawca w tym przypadku jest firmą zainteresowaną wziąciem udziału w obiegu
        /// dokumentów elektronicznych ze wzkazanym podmiotem.
        /// </summary>
        IOperationResult<ContractorResponse> IPuchatekService.CheckContractor(ContractorRequest contractor)
        {
            // Validation runs before CatchExceptions, so a bad NIP or name throws to the caller.
            // An empty NIP passes AssertInvalidNip, while an empty friendly name does not pass
            // AssertInvalidFirendlyName.
            AssertNullParameter(contractor, "contractor");
            AssertNullParameter(contractor.NIP, "contractor.NIP");
            AssertNullParameter(contractor.FriendlyName, "contractor.FriendlyName");

            AssertInvalidNip(contractor.NIP);
            AssertInvalidFirendlyName(contractor.FriendlyName);
            return CatchExceptions(delegate
            {
                Init();
                Authorization();

                return new DefaultOperationResult<ContractorResponse>(CheckContractor(contractor));
            },
                (c, m) => new DefaultOperationResult<ContractorResponse>(c, m));
        }

        IOperationResult<ContractorResponse> IPuchatekService.CheckIndividualContractor(ContractorRequest contractor)
        {
            AssertNullParameter(contractor, "contractor");
            AssertNullParameter(contractor.Email, "contractor.Email");
            AssertNullParameter(contractor.FriendlyName, "contractor.FriendlyName");

            // The e-mail is required and must match AssertInvalidEmail's pattern before any
            // request is made.
            AssertInvalidEmail(contractor.Email);
            AssertInvalidFirendlyName(contractor.FriendlyName);
            return CatchExceptions(delegate
            {
                Init();
                Authorization();

                return new DefaultOperationResult<ContractorResponse>(CheckIndividualContractor(contractor));
            },
                (c, m) => new DefaultOperationResult<ContractorResponse>(c, m));
        }

        /// <summary>
        /// Metoda sprawdza czy zadany wykonawca istnieje w systemie Forte.
        /// Jeżeli nie jest to wyjątek. Jeżeli tak to metoda sprawdza właściwości wykonawcy.
        /// </summary>
        /// <exception cref="ArgumentNullException"></exception>
        internal ContractorResponse CheckContractor(ContractorRequest contractor)
        {
            AssertAuthorization();
            AssertNullParameter(contractor, "contractor");

            ContractorResponse test;
            String url = GenerateURI("/contractor/{0}/contractee?nip={1}", configuration.ContractorUUID.Value, contractor.NIP);
            try
            {
                // The typed response is read straight into test. A 404 surfaces as
                // ResourceNotFoundException and is handled below.
                SendRequest(url, "GET", null, true, out test);
            }
            catch (ResourceNotFoundException)
            {
                /* Jeżeli test zostanie wykonany dla kontrahenta, który nie istnieje lub test ten jest pierwszym
                 * dla danego klienta i danego kontrahenta wówczas identyfikator kontrahenta nie istnieje. Wówczas
                 * wołana jest metoda dodająca kontrahenta naszej bazie i powtórne wykonanie testu. */
                AddContractors(new List<ContractorRequest>() { contractor });
                return CheckContractor(contractor);
            }

            // Period ends are shifted back one second: an end at 00:00:00 becomes 23:59:59 of the
            // previous day, so the end reads as the last included second. Null ends stay null.
            if (test.ContractPeriods != null)
                test.ContractPeriods.ForEach(c => c.ValidTo = c.ValidTo == null ? (DateTime?)null : c.ValidTo.Value.AddSeconds(-1));
            if (test.BlackListedByMePeriods != null)
                test.BlackListedByMePeriods.ForEach(c => c.ToDate = c.ToDate == null ? (DateTime?)null : c.ToDate.Value.AddSeconds(-1));
            if (test.BlackListedByHimPeriods != null)
                test.BlackListedByHimPeriods.ForEach(c => c.ToDate = c.ToDate == null ? (DateTime?)null : c.ToDate.Value.AddSeconds(-1));

            return test;
        }

        /// <summary>
        /// Metoda sprawdza czy zadany wykonawca istnieje w systemie Forte.
        /// Jeżeli nie jest to wyjątek. Jeżeli tak to metoda sprawdza właściwości wykonawcy.
        /// </summary>
        /// <exception cref="ArgumentNullException"></exception>
        internal ContractorResponse CheckIndividualContractor(ContractorRequest contractor)
        {
            AssertAuthorization();
            AssertNullParameter(contractor, "contractor");

            ContractorResponse offspring = null;
            // Searches by e-mail phrase escaped with Uri.EscapeDataString, so "a+b@host" is sent
            // as "a%2Bb%40host". Only an exact match on Individual, Email and FriendlyName is
            // kept, and the string comparisons are ordinal and case-sensitive.
            String url = GenerateURI("/contractor/{0}?phrase={1}", configuration.ContractorUUID.Value, Uri.EscapeDataString(contractor.Email));
            try
            {
                ContractorsResponse availableContractors;
                SendRequest(url, "GET", null, true, out availableContractors);
                if (availableContractors.Records > 0)
                {
                    var testedContractor = availableContractors.Data
                        .FirstOrDefault(x => x.Individual == contractor.Individual
                                             && x.Email == contractor.Email
                                             && x.FriendlyName == contractor.FriendlyName);
                    // When no exact match exists, or there are no records at all, the contractor
                    // is added through the edit path and the search is repeated.
                    if (testedContractor == null)
                    {
                        AddContractor(contractor);
                        return CheckIndividualContractor(contractor);
                    }

                    // Copies the matched record into a new ContractorResponse, which is then
                    // adjusted and returned.
                    offspring = new ContractorResponse
                    {
                        BlackListedByHimPeriods = testedContractor.BlackListedByHimPeriods,
                        BlackListedByMePeriods = testedContractor.BlackListedByMePeriods,
                        ContractPeriods = testedContractor.ContractPeriods,
                        ID = testedContractor.ID,
                        Individual = testedContractor.Individual,
                        IsConfirmedAccount = testedContractor.IsConfirmedAccount,
                        NIP = testedContractor.NIP,
                        Email = testedContractor.Email
                    };
                }
                else
                {
                    AddContractor(contractor);
                    return CheckIndividualContractor(contractor);
                }
            }
            catch (ResourceNotFoundException)
            {
                /* Jeżeli test zostanie wykonany dla kontrahenta, który nie istnieje lub test ten jest pierwszym
                 * dla danego klienta i danego kontrahenta wówczas identyfikator kontrahenta nie istnieje. Wówczas
                 * wołana jest metoda dodająca kontrahenta naszej bazie i powtórne wykonanie testu. */
                AddContractor(contractor);
                return CheckIndividualContractor(contractor);
            }


            // The same one-second shift of period ends as in CheckContractor.
            if (offspring.ContractPeriods != null)
                offspring.ContractPeriods.ForEach(c => c.ValidTo = c.ValidTo == null ? (DateTime?)null : c.ValidTo.Value.AddSeconds(-1));
            if (offspring.BlackListedByMePeriods != null)
                offspring.BlackListedByMePeriods.ForEach(c => c.ToDate = c.ToDate == null ? (DateTime?)null : c.ToDate.Value.AddSeconds(-1));
            if (offspring.BlackListedByHimPeriods != null)
                offspring.BlackListedByHimPeriods.ForEach(c => c.ToDate = c.ToDate == null ? (DateTime?)null : c.ToDate.Value.AddSeconds(-1));

            return offspring;
        }

        /// <summary>
        /// Rejects null, empty and longer-than-255-character names. Unlike the NIP and e-mail
        /// checks, an empty value is an error here.
        /// </summary>
        private void AssertInvalidFirendlyName(string name)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException("FriendlyName nie może być null. FriendlyName nie może być puste");
            if (name.Length > 255) throw new ArgumentException("Długość FriendlyName nie może być dłuższa niż 255 znaków");
        }

        /// <summary>
        /// Requires exactly ten ASCII digits: "1234567890" passes, while "123-456-78-90" and a
        /// nine-digit value fail. Null or empty is allowed, so callers that need a value check for
        /// null separately.
        /// </summary>
        private void AssertInvalidNip(string nip)
        {
            if (string.IsNullOrEmpty(nip))
                return;
            if (!Regex.IsMatch(nip, @"^[0-9]{10,10}$"))
                throw new FormatException("NIP musi się składać z dokładnie 10 cyfr");
        }

        private void AssertInvalidEmail(string email)
        {
            if (string.IsNullOrEmpty(email))
                return;
            if (!Regex.IsMatch(email, @"^[a-zA-Z0-9_.+-]+@[a-zA-Z0-9-]+\.[a-zA-Z0-9-.]+$"))
                throw new FormatException("Adres e-mail ma nieprawidłowy format");
        }
        #endregion

        #region CheckContractorsAsync
        /// <summary>
        /// Funkcja do obsługi wyjątku w funkcjach "wątka roboczego" sieci
        /// tj. takiego, który nie reaguje natychmiast na wywołanie funkcji
        /// serwisowej ale wykonuje akcję asynchronicznie i w tle
        /// </summary>
        private void RiseBackgroundErrorEventFromException(Exception ex)
        {
            // Builds a single text from the message, the stack trace and only the first inner
            // exception's message, then raises it under the EXCEPTION code.
            string message = string.Format("{0}\nStack trace:\n{1}\nInner exception: {2}",
                                           ex.Message,
                                           ex.StackTrace,
                                           ex.InnerException != null ? ex.InnerException.Message : String.Empty);
            DefaultOperationResult result = new DefaultOperationResult("EXCEPTION", message);
            RiseBackgroundErrorEvent(result);
        }

        WaitHandle IPuchatekService.CheckContractorsAsync(List<ContractorRequest> contractorsToCheck)
        {
            AssertNullParameter(contractorsToCheck, "contractorsToCheck");
            // Each entry needs a non-null NIP in the 10-digit format (empty passes) and a non-null
            // friendly name of at most 255 characters.
            contractorsToCheck.ForEach(r =>
            {
                AssertNullParameter(r.NIP, "NIP");
                AssertInvalidNip(r.NIP);
                AssertNullParameter(r.FriendlyName, "FriendlyName");
                AssertStringLength(r.FriendlyName, 255, "FriendlyName");
            });

            // Used only to detect a repeated NIP. The first duplicate throws ArgumentException
            // before any request starts, which also keeps SetCurrentContractorsStatus from meeting
            // duplicate keys.
            var contractors = new Dictionary<string, object>();
            foreach (var cRequest in contractorsToCheck)
            {
                if (!contractors.ContainsKey(cRequest.NIP))
                {
                    contractors.Add(cRequest.NIP, cRequest);
                }
                else
                {
                    throw new ArgumentException("Duplicate NIP on list detected.", "contractorsToCheck");
                }
            }

            // Runs CheckContractors on the thread pool. The result arrives through
            // CheckContractorsAsyncCompleted, and the returned handle is signalled when the work
            // finishes.
            return BeginCheckContractors(contractorsToCheck, this.CheckContractorsCallback, null).AsyncWaitHandle;
        }

        /// <summary>
        /// Runs on a thread-pool thread, and EndCheckContractors rethrows the worker's exception.
        /// Mapped exceptions become an error result in the completion event. Any other exception
        /// becomes an EXCEPTION background error, and no completion event is raised for it.
        /// </summary>
        internal void CheckContractorsCallback(IAsyncResult asyncResult)
        {
            try
            {
                var result = CatchExceptions(
                    delegate { return new DefaultOperationResult<List<ContractorResponse>>(EndCheckContractors(asyncResult)); },
                    (c, m) => new DefaultOperationResult<List<ContractorResponse>>(c, m)
                );
                FireCheckContractorsAsyncCompleted(result);
            }
            catch (Exception ex)
            {
                RiseBackgroundErrorEventFromException(ex);
            }
        }

        /// <summary>
        /// Metoda służy do sprawdzenia statusu wielu kontrahentów naraz, które mogą zostać sprawdzone
        /// pod kątem umowy na obsługę przesyłanej komunikacji.
        /// </summary>
        internal IAsyncResult BeginCheckContractors(List<ContractorRequest> contractorsToCheck, AsyncCallback callback, object @object)
        {
            // The cast turns the CheckContractors method group into a CheckContractorsWorker
            // delegate so its BeginInvoke can be used.
            return ((CheckContractorsWorker)CheckContractors).BeginInvoke(contractorsToCheck, callback, @object);
        }

        internal List<ContractorResponse> EndCheckContractors(IAsyncResult asyncResult)
        {
            // The IAsyncResult from a delegate's BeginInvoke is an AsyncResult whose AsyncDelegate
            // is that delegate instance, so EndInvoke runs on the same delegate. Any other
            // IAsyncResult makes the cast throw.
            return (((AsyncResult)asyncResult).AsyncDelegate as CheckContractorsWorker).EndInvoke(asyncResult);
        }

        /// <summary>
        /// Metoda służy do sprawdzenia statusu wielu kontrahentów naraz, które mogą zostać sprawdzone
        /// pod kątem umowy na obsługę przesyłanej komunikacji.[20100622]
        /// </summary>
        /// <exception cref="ArgumentNullException"></exception>
        internal List<ContractorResponse> CheckContractors(List<ContractorRequest> contractorsToCheck)
        {
            Init();
            Authorization();
            AssertAuthorization();
            AssertNullParameter(contractorsToCheck);

            // In order: fetch and complete the server list, pair it with the request list by NIP,
            // then make that set the one the background worker tracks.
            List<ContractorResponse> response = GetCompleteContractorsStatus(contractorsToCheck);
            List<ContractorStatus> statusList = MergeIntoStatusList(contractorsToCheck, response);
            SetCurrentContractorsStatus(statusList);

            return response;
        }

        /// <summary>
        /// Replaces the tracked set as a whole under the lock. A duplicate NIP in statusList makes
        /// Add throw.
        /// </summary>
        internal void SetCurrentContractorsStatus(List<ContractorStatus> statusList)
        {
            lock (contractorsStatusSyncLock)
            {
                currentContractorsStatus.Clear();
                statusList.ForEach(s => currentContractorsStatus.Add(s.NIP, s));
            }
        }

        /// <summary>
        /// Produces one status per request, in request order. When the response list holds the same
        /// NIP twice, the first entry wins. A request without a matching response gets
        /// HasValidContract false and no UUID. For example, requests A and B with a response only
        /// for A give A its flag and id, and give B false with a null UUID.
        /// </summary>
        internal List<ContractorStatus> MergeIntoStatusList(List<ContractorRequest> requestList, List<ContractorResponse> responseList)
        {
            var result = new List<ContractorStatus>();
            var responseMap = new Dictionary<string, ContractorResponse>();
            responseList.ForEach(r =>
            {
                if (!responseMap.ContainsKey(r.NIP))
                {
                    responseMap.Add(r.NIP, r);
                }
            });


            foreach (var request in requestList)
            {
                ContractorResponse response = null;
                if (responseMap.ContainsKey(request.NIP))
                {
                    response = responseMap[request.NIP];
                }

                result.Add(new ContractorStatus
                {
                    FriendlyName = request.NIP, //< Dopóki można przesłać tylko NIP muszę tu wkleić NIP
                    HasValidContract = response != null && response.HasValidContract,
                    NIP = request.NIP,
                    UUID = response == null ? (Guid?)null : response.ID
                });
            }

            return result;
        }
        #endregion

        #region BackgroundTasks
        /// <summary>
        /// WaitCallback-shaped entry for the background worker. Failures become a BackgroundError
        /// event.
        /// </summary>
        internal void UpdateContractorsStatus(Object state /*< State nie jest używany mimo interfejsu*/)
        {
            var result = CatchExceptions(
                delegate
                {
                    UpdateContractorsStatus();
                    return DefaultOperationResult.SuccessResult;
                },
                CreateDefaulOperationErrorResult
            );

            if (!result.Success)
            {
                RiseBackgroundErrorEvent(result);
            }
        }

        private void UpdateContractorsStatus()
        {
            // Runs at most once per local calendar day: on the first pass after start, then on the
            // first pass after the date changes. The timestamp is set in finally, so a failed
            // refresh is not retried until the next day. A failure in Init, which is outside the
            // try, leaves the timestamp unset, so the next cycle tries again.
            if (!lastContractorsStatusCheck.HasValue || lastContractorsStatusCheck.Value.Date != DateTime.Now.Date)
            {
                Init();
                try
                {
                    Authorization();
                    AssertAuthorization();

                    List<ContractorStatus> statusCopy;
                    // Takes a snapshot under the lock, then makes the network calls without it, so
                    // other threads can use the tracked set while the requests run.
                    lock (contractorsStatusSyncLock)
                    {
                        statusCopy = new List<ContractorStatus>(currentContractorsStatus.Values);
                    }
                    List<ContractorRequest> requestList = ExtractRequestList(statusCopy);
                    List<ContractorResponse> completeStatus = GetCompleteContractorsStatus(requestList);
                    statusCopy = MergeIntoStatusList(requestList, completeStatus);
                    BackgroundContractorsStatusUpdate(statusCopy);
                }
                finally
                {
                    lastContractorsStatusCheck = DateTime.Now;
                }
            }
        }

      

        /// <summary>
        /// FriendlyName carries the NIP here, because MergeIntoStatusList stores the NIP in that
        /// field.
        /// </summary>
        internal List<ContractorRequest> ExtractRequestList(List<ContractorStatus> currentStatusCopy)
        {
            List<ContractorRequest> requestList = new List<ContractorRequest>();
            currentStatusCopy.ForEach(s =>
                requestList.Add(new ContractorRequest
                {
                    FriendlyName = s.FriendlyName,
                    NIP = s.NIP
                })
            );
            return requestList;
        }

        /// <summary>
        /// Compares each new status with the tracked one by NIP. It raises ContractorAdded when the
        /// contract flag turns true and ContractorRemoved when it turns false, but only when a UUID
        /// is known, preferring the old one. Handlers run while contractorsStatusSyncLock is held.
        /// The indexer requires every NIP in statusList to be tracked, which holds when the list
        /// came from a snapshot of this dictionary that nothing replaced in the meantime.
        /// </summary>
        internal void BackgroundContractorsStatusUpdate(List<ContractorStatus> statusList)
        {
            lock (contractorsStatusSyncLock)
            {
                foreach (ContractorStatus newStatus in statusList)
                {
                    var oldStatus = currentContractorsStatus[newStatus.NIP];
                    Guid? uuid = oldStatus.UUID.HasValue ? oldStatus.UUID : newStatus.UUID;
                    if (uuid.HasValue && oldStatus.HasValidContract != newStatus.HasValidContract)
                    {
                        if (newStatus.HasValidContract)
                        {
                            FireContractorAdded(uuid.Value);
                        }
                        else
                        {
                            FireContractorRemoved(uuid.Value);
                        }
                    }
                }

                currentContractorsStatus.Clear();
                statusList.ForEach(s => currentContractorsStatus.Add(s.NIP, s));
            }
        }
        #endregion

        #region Contractor related server communication
        /// <summary>
        /// Looks up each requested NIP in the server's contractee list and collects the matches in
        /// request order. If any NIP is missing, all missing ones are added in one POST, and the
        /// result becomes the server's full refreshed list rather than only the requested entries.
        /// For example, requesting A and B when only A is known adds B and returns everything the
        /// server lists.
        /// </summary>
        internal List<ContractorResponse> GetCompleteContractorsStatus(List<ContractorRequest> contractorsToCheck)
        {
            List<ContractorResponse> completeStatus = GetContractorsStatus();
            List<ContractorResponse> orderedStatus = new List<ContractorResponse>();
            List<ContractorRequest> recordsToAdd = new List<ContractorRequest>();

            foreach (var request in contractorsToCheck)
            {
                ContractorResponse recordToAdd = completeStatus.Find(
                    resp => request.NIP == resp.NIP);
                if (recordToAdd != null)
                {
                    orderedStatus.Add(recordToAdd);
                }
                else
                {
                    recordsToAdd.Add(request);
                }
            }

            if (recordsToAdd.Count > 0)
            {
                AddContractors(recordsToAdd);
                orderedStatus = GetContractorsStatus();
            }

            // Shifts period ends back one second, as in CheckContractor. These are the returned
            // objects, and they are fetched fresh on each call, so each end is shifted once.
            if (orderedStatus != null)
            {
                foreach (var c in orderedStatus)
                {
                    if (c.ContractPeriods != null)
                        c.ContractPeriods.ForEach(c1 => c1.ValidTo = c1.ValidTo == null ? (DateTime?)null : c1.ValidTo.Value.AddSeconds(-1));
                    if (c.BlackListedByMePeriods != null)
                        c.BlackListedByMePeriods.ForEach(c1 => c1.ToDate = c1.ToDate == null ? (DateTime?)null : c1.ToDate.Value.AddSeconds(-1));
                    if (c.BlackListedByHimPeriods != null)
                        c.BlackListedByHimPeriods.ForEach(c1 => c1.ToDate = c1.ToDate == null ? (DateTime?)null : c1.ToDate.Value.AddSeconds(-1));
                }
            }

            return orderedStatus;
        }


        /// <summary>
        /// Metoda służy to dodania kontrahenta do naszej bazy. W przypadku, gdy kluczem jest NIP metoda służy
        /// dodania wszystkich kontrahentów.
        /// </summary>
        internal void AddContractors(List<ContractorRequest> contractorsToCheck)
        {
            // Posts the whole request list to the contractee collection in a single call.
            AssertAuthorization();
            String url = GenerateURI("/contractor/{0}/contractee/", configuration.ContractorUUID.Value);
            SendRequest(url, "POST", contractorsToCheck, true);
        }

        internal void AddContractor(ContractorRequest request)
        {
            AssertAuthorization();
            // Posts a single request to the edit path. Used by CheckIndividualContractor for
            // contractors found by e-mail.
            var url = string.Format("/contractor/{0}/contractee/edit", configuration.ContractorUUID.Value);
            SendRequest(url, "POST", request, true);
        }

        /// <summary>
        /// Metoda służy do sprawdzenia aktualnych statusów na temat posiadania umowy 
        /// kontrahentów zapisanych dla podmiotu.
        /// </summary>
        internal List<ContractorResponse> GetContractorsStatus()
        {
            AssertAuthorization();

            // Returns every contractee stored for this contractor, with the source filter from the
            // query. GetCompleteContractorsStatus matches requests against it.
            String url = GenerateURI("/contractor/{0}/contractee?source=forte", configuration.ContractorUUID.Value);
            List<ContractorResponse> response;
            SendRequest(url, "GET", null, true, out response);

            return response;
        }
        #endregion
        #endregion

        #region FindContractor
        /// <summary>
        /// Looks the NIP up in a separate contractors path and does not add a missing contractor.
        /// The NIP is validated before CatchExceptions.
        /// </summary>
        IOperationResult<ContractorResponse> IPuchatekService.CheckContractor(String nip)
        {
            AssertNullParameter(nip, "nip");
            AssertInvalidNip(nip);

            return CatchExceptions(delegate
            {
                Init();
                Authorization();
                return new DefaultOperationResult<ContractorResponse>(DownloadContractorInfo(nip));
            },
                (c, m) => new DefaultOperationResult<ContractorResponse>(c, m)
            );
        }

        private ContractorResponse DownloadContractorInfo(string nip)
        {
            AssertAuthorization();
            ContractorResponse contractorResponse;
            var url = GenerateURI("/contractor/{0}/contractors?nip={1}", configuration.ContractorUUID.Value, nip);
            SendRequest(url, "GET", null, true, out contractorResponse);
            return contractorResponse;
        }
        #endregion

        #region GetAllContractors

        IOperationResult<List<ContractorDto>> IPuchatekService.GetAllContractors(
            Boolean includeActiveBlacklisted, Boolean excludeWaitingBlacklisted)
        {
            return CatchExceptions(delegate
            {
                Init();
                Authorization();
                return new DefaultOperationResult<List<ContractorDto>>(
                    DownloadAllContractors(includeActiveBlacklisted, excludeWaitingBlacklisted));
            },
                (c, m) => new DefaultOperationResult<List<ContractorDto>>(c, m)
            );
        }

        private List<ContractorDto> DownloadAllContractors(
            Boolean includeActiveBlacklisted, Boolean excludeWaitingBlacklisted)
        {
            AssertAuthorization();
            // The two flags are formatted as "True" or "False" in the query.
            var url = GenerateURI("/contractor/{0}/allContractors?includeActiveBlacklisted={1}&excludeWaitingBlacklisted={2}",
                configuration.ContractorUUID.Value, includeActiveBlacklisted, excludeWaitingBlacklisted);
            List<ContractorDto> contractorList;
            SendRequest(url, "GET", null, true, out contractorList);
            return contractorList;
        }
        #endregion


        #region IPuchatekServiceArchive

        /// <summary>
        /// Not wrapped in CatchExceptions: errors from Init, Authorization or the request reach the
        /// caller.
        /// </summary>
        public LabelItem[] GetArchiveLabels()
        {
            Init();
            Authorization();
            LabelItem[] labelResults;
            var url = GenerateURI("/contractors/{0}/archives/label",
                configuration.ContractorUUID.Value);
            try
            {
                SendRequest(url, "GET", null, true, out labelResults);
            }
            catch (JsonSerializationException)
            {
                throw;
            }
            return labelResults;
        }

        /// <summary>
        /// Posts the query object and returns the deserialized result. Errors reach the caller as
        /// exceptions.
        /// </summary>
        public ArchiveResponse GetArchiveItems(ArchiveRequest request)
        {
            Init();
            Authorization();
            var url = GenerateURI("/contractors/{0}/archives/query",
                configuration.ContractorUUID.Value);
            ArchiveResponse queryResult;
            try
            {
                SendRequest(url, "POST", request, true, out queryResult);
            }
            catch (JsonSerializationException)
            {
                throw;
            }
            return queryResult;
        }


        /// <summary>
        /// Returns true only for a 200 answer. Any exception gives false, so a missing file and a
        /// failed request look the same.
        /// </summary>
        public bool CheckIfFileExists(String fileName)
        {
            Init();
            Authorization();
            var url = GenerateURI("/web/contractor/{0}/archive/fileExists?file={1}",
                configuration.ContractorUUID.Value, HttpUtility.UrlEncode(fileName));
            try
            {
                using (var response = SendRequestAndGetResponse(url, "GET", null, true))
                return response.StatusCode == HttpStatusCode.OK /*200*/;
            }
            catch
            {
            }
            return false;
        }

        public bool SendFileToArchive(PutArchiveRequest request)
        {
            return UploadFileToArchive(request).Success;
        }

        public IOperationResult UploadFileToArchive(PutArchiveRequest request)
        {
            return CatchExceptions(delegate
            {
                Init();
                Authorization();
                var url = GenerateURI("/web/contractor/{0}/archive/info",
                    configuration.ContractorUUID.Value);
                // Two-step upload: a PUT with the metadata must answer 201 Created with a Location
                // header, and the file body is then posted to that address.
                using (var response = SendRequestAndGetResponse(url, "PUT", request, true))
                if (response.StatusCode == HttpStatusCode.Created) /*201*/
                {
                    string location = response.Headers.GetValues("Location").FirstOrDefault();

                    // A fresh UserState is a new dictionary key, because the class keeps default
                    // reference equality, so the ContainsKey test always adds it. The entry is
                    // needed because UploadFileContent looks the key up. Nothing outside this
                    // method holds the key, so this transfer cannot be cancelled.
                    UserState userInfo = new UserState();

                    lock (asyncOperationStateMap)
                    {
                        if (!asyncOperationStateMap.ContainsKey(userInfo))
                        {
                            asyncOperationStateMap.Add(userInfo, new AsyncOperationState());
                        }
                    }

                    lock (uploadSyncLock)
                    {
                        // The file is read from request.FilePath, and request.Size is sent as
                        // ContentLength, so the size must match the file's length.
                        using (FileStream fileContentInputStream = new FileStream(request.FilePath, FileMode.Open, FileAccess.Read))
                        {
                            using (var uploaded = UploadFileContent(fileContentInputStream, request.Size, userInfo, new Uri(location)))
                            return uploaded.StatusCode == HttpStatusCode.OK
                                ? (IOperationResult)new DefaultOperationResult()
                                : new DefaultOperationResult("UPLOAD_ERROR", "Błąd podczas wysyłki pliku.");
                        }
                    }
                }

                return new DefaultOperationResult("UPLOAD_ERROR", "Błąd podczas wysyłki pliku.");

            },
                (c, m) => CreateDefaulOperationErrorResult(c, m)
            );
        }

        /// <summary>
        /// First half of a split upload: only the metadata PUT runs here, under uploadSyncLock. The
        /// status code, the upload address and the archive id are returned for
        /// SendFileToArchiveEnd.
        /// </summary>
        public IOperationResult<SendFileToArchiveResult> SendFileToArchiveBegin(PutArchiveRequest request)
        {
            return CatchExceptions(delegate
            {

                SendFileToArchiveResult result = new SendFileToArchiveResult();

                Init();
                Authorization();
                var url = GenerateURI("/web/contractor/{0}/archive/info",
                    configuration.ContractorUUID.Value);
                HttpWebResponse response = null;
                lock (uploadSyncLock)
                {
                    response = SendRequestAndGetResponse(url, "PUT", request, true);
                }

                if (response != null) using (response)
                {
                    result.StatusCode = (int)response.StatusCode;

                    if (result.StatusCode == 201 /* Created */ )
                    {

                        result.Url = response.Headers.GetValues("Location").FirstOrDefault();

                        Guid guidFromURL;
                        // Dobór ID archiwum z adresu URL podanego przez system Forte
                        if (!String.IsNullOrEmpty(result.Url) && Guid.TryParse(new Regex("/archive/(.*?)/upload").Match(result.Url).Groups[1].ToString(), out guidFromURL))
                        {
                            result.ArchiveUUID = guidFromURL;
                        }

                    }
                }

                return new DefaultOperationResult<SendFileToArchiveResult>(result);

            },
                (c, m) => new DefaultOperationResult<SendFileToArchiveResult>(c, m)
            );
        }

        /// <summary>
        /// Posts the file to the address from SendFileToArchiveBegin. It uploads only when
        /// sendResult.Result is true; otherwise it returns UPLOAD_ERROR after Init and
        /// Authorization.
        /// </summary>
        public IOperationResult SendFileToArchiveEnd(PutArchiveRequest request, SendFileToArchiveResult sendResult)
        {
            return CatchExceptions(delegate
            {
                Init();
                Authorization();

                if (sendResult.Result == true)
                {
                    UserState userInfo = new UserState();

                    lock (asyncOperationStateMap)
                    {
                        if (!asyncOperationStateMap.ContainsKey(userInfo))
                        {
                            asyncOperationStateMap.Add(userInfo, new AsyncOperationState());
                        }
                    }

                    lock (uploadSyncLock)
                    {
                        using (FileStream fileContentInputStream = new FileStream(request.FilePath, FileMode.Open, FileAccess.Read))
                        {
                            using (var uploaded = UploadFileContent(fileContentInputStream, request.Size, userInfo, new Uri(sendResult.Url)))
                            return uploaded.StatusCode == HttpStatusCode.OK
                                ? (IOperationResult)DefaultOperationResult.SuccessResult
                                : new DefaultOperationResult("UPLOAD_ERROR", "Błąd podczas wysyłki pliku.");
                        }
                    }

                }
                return new DefaultOperationResult("UPLOAD_ERROR", "Błąd podczas wysyłki pliku.");

            },
                CreateDefaulOperationErrorResult
            );
        }


        public bool UpdateLabels(List<Guid> documentIds, List<string> labels)
        {
            Init();
            Authorization();
            var url = GenerateURI("/web/contractor/{0}/archive/label",
                configuration.ContractorUUID.Value);
            try
            {
                // The body pairs the document ids with the labels in one anonymous object. Only a
                // 200 answer counts as success.
                var requestData = new { documentIds = documentIds, labels = labels };
                using (var response = SendRequestAndGetResponse(url, "POST", requestData, true))
                return response.StatusCode == HttpStatusCode.OK /*200*/;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// In-memory variant of SendFileToArchiveEnd, where content.Length is the declared size. It
        /// runs without uploadSyncLock and without CatchExceptions, so errors from the upload reach
        /// the caller.
        /// </summary>
        public bool SendFileToArchiveEnd(byte[] content, SendFileToArchiveResult sendResult)
        {
            Init();
            Authorization();

            if (sendResult.Result == true)
            {
                UserState userInfo = new UserState();

                lock (asyncOperationStateMap)
                {
                    if (!asyncOperationStateMap.ContainsKey(userInfo))
                    {
                        asyncOperationStateMap.Add(userInfo, new AsyncOperationState());
                    }
                }

                using (MemoryStream stream = new MemoryStream(content))
                        using (var uploaded = UploadFileContent(stream, content.Length, userInfo, new Uri(sendResult.Url)))
                        return uploaded.StatusCode == HttpStatusCode.OK;
                
            }
            return false;
        }

        /// <summary>
        /// Any failure yields an empty array, so an empty stored file and a failed request cannot
        /// be told apart.
        /// </summary>
        public Byte[] GetFileContent(Guid archiveUUID)
        {
            Init();
            Authorization();
            var url = GenerateURI("/web/contractor/{0}/archive/{1}/content",
                  configuration.ContractorUUID.Value, archiveUUID);
            try
            {
                using (var response = SendRequestAndGetResponse(url, "GET", null, true))
                return ReadFromStream(response.GetResponseStream());
            }
            catch
            {
                // w przypadku błędu ( timeout czy wyjątku o braku pliku nie ma potrzeby informowania aplikacji, aby nie zakłócać pracy
            }
            return new Byte[0];
        }


        /// <summary>
        /// Queries the archive for the file name and downloads the first item returned. No match
        /// gives an empty array.
        /// </summary>
        public Byte[] GetFileContent(String fileName)
        {
            Init();
            Authorization();
            ArchiveRequest referencja = new ArchiveRequest() { FileName = fileName };
            ArchiveResponse response = GetArchiveItems(referencja);
            if (response != null && response.Data != null)
            {
                var archiveItem = response.Data.FirstOrDefault();
                if (archiveItem != null)
                {
                    return GetContent(archiveItem);
                }
            }
            return new Byte[0];
        }

        private Byte[] GetContent(ArchiveItem item)
        {
            var url = GenerateURI("/web/contractor/{0}/archive/{1}/content",
                    configuration.ContractorUUID.Value, item.ArchiveUUID);
            try
            {
                using (var response = SendRequestAndGetResponse(url, "GET", null, true))
                return ReadFromStream(response.GetResponseStream());
            }
            catch (Exception)
            {
            }
            return new Byte[0];
        }



        // Pobiera pliki do katalogu o ile się da.
        public bool GetFile(Archives.ArchiveItem item, String directory)
        {
            Init();
            Authorization();
            if (item != null)
            {
                string filePath = Path.Combine(directory, item.fileName);
                // Rejects names that would resolve outside directory, such as "..\x" or a rooted
                // path. Content is written only when the download returned bytes, and
                // FileMode.Create replaces any existing file.
                if (!IsPathInsideDirectory(directory, filePath))
                {
                    return false;
                }
                byte[] content = GetContent(item);

                if (content != null && content.Length > 0)
                {
                    using (FileStream stream = new FileStream(filePath, FileMode.Create))
                    {
                        stream.Write(content, 0, content.Length);
                    }
                    return true;
                }
            }
            return false;
        }

        private static bool IsPathInsideDirectory(String directory, String filePath)
        {
            // Compares full paths after adding a trailing separator. For directory C:\out and name
            // "..\x", the full path C:\x does not start with "C:\out\", so it is refused. The
            // separator also stops "C:\outer\f" from matching "C:\out". The comparison ignores
            // case, and an empty directory means the current one.
            string basePath = Path.GetFullPath(String.IsNullOrEmpty(directory) ? "." : directory);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(filePath).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        private Byte[] ReadFromStream(Stream input)
        {
            // Copies in 0x4000 = 16384-byte chunks until Read returns 0, so the whole body is held
            // in memory before it is returned.
            var buffer = new Byte[0x4000];
            using (var memoryStream = new MemoryStream())
            {
                Int32 read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    memoryStream.Write(buffer, 0, read);
                }
                return memoryStream.ToArray();
            }
        }

        private T GetDataFromStream<T>(Stream input)
        {
            return default(T);
        }

        public bool DeleteFile(Guid archiveUUID)
        {
            // Guid.Empty is refused without a request. Otherwise the result is true only for a 200
            // answer, and false on any exception.
            if (archiveUUID.Equals(Guid.Empty)) return false;
            Init();
            Authorization();
            var url = GenerateURI("/web/contractor/{0}/archive/{1} ",
                configuration.ContractorUUID.Value, archiveUUID);
            try
            {
                using (var response = SendRequestAndGetResponse(url, "DELETE", null, true))
                return response.StatusCode == HttpStatusCode.OK /*200*/;
            }
            catch
            {
            }
            return false;
        }

        public bool DeleteFile(ArchiveItem archiveItem)
        {
            if (archiveItem != null)
            {
                if (!archiveItem.ArchiveUUID.Equals(System.Guid.Empty))
                {
                    return DeleteFile(archiveItem.ArchiveUUID);
                }
            }
            return false;
        }

        public bool CreateGroup(GroupRequest requestData)
        {
            Init();
            Authorization();
            var url = GenerateURI("/contractors/{0}/groups",
                configuration.ContractorUUID.Value);

            try
            {
                // Only 201 Created counts as success. Any exception gives false.
                using (var response = SendRequestAndGetResponse(url, "POST", requestData, true))
                return response.StatusCode == HttpStatusCode.Created; /*201*/
            }
            catch (Exception)
            {
            }
            return false;
        }

        public List<Login> GetAllLogins()
        {
            Init();
            Authorization();
            // Sorted by e-mail ascending, fixed in the query. Returns null on any failure.
            var url = GenerateURI("/www/contractor/{0}/login?sort_by={1}&sort_dir={2}",
                configuration.ContractorUUID.Value, "Email", "asc");

            try
            {
                List<Login> ulr = null;
                SendRequest(url, "GET", null, true, out ulr);
                return ulr;
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Returns the Groups list from the wrapper, or null when the response was empty or the
        /// request failed.
        /// </summary>
        public List<GroupData> GetAllGroupsForContractor()
        {
            Init();
            Authorization();
            var url = GenerateURI("/contractors/{0}/groups ",
                configuration.ContractorUUID.Value);

            try
            {
                GroupsDataList result = null;
                SendRequest(url, "GET", null, true, out result);
                if (result != null)
                {
                    return result.Groups;
                }
            }
            catch
            {
            }
            return null;
        }

        public bool ModifyGroup(Int64 groupId, GroupDataPost groupData)
        {
            Init();
            Authorization();
            var url = GenerateURI("/contractors/{0}/groups/{1} ",
                configuration.ContractorUUID.Value, groupId);

            try
            {
                // Only 200 counts as success. GetGroupData reads the same path with GET.
                using (var response = SendRequestAndGetResponse(url, "PUT", groupData, true))
                return response.StatusCode == HttpStatusCode.OK; /*200*/
            }
            catch
            {
            }
            return false;
        }

        public GroupDataPost GetGroupData(Int64 groupId)
        {
            Init();
            Authorization();
            var url = GenerateURI("/contractors/{0}/groups/{1} ",
                configuration.ContractorUUID.Value, groupId);

            try
            {
                GroupDataPost result = null;
                SendRequest(url, "GET", null, true, out result);
                return result;
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// True only for a 200 answer; other statuses and errors give false. The e-mail is
        /// URL-encoded into the query.
        /// </summary>
        public bool IsLoginUnique(string email)
        {
            Init();
            Authorization();
            var url = GenerateURI("/login/unique?email={0}", HttpUtility.UrlEncode(email));

            try
            {
                using (var response = SendRequestAndGetResponse(url, "GET", null, true))
                return response.StatusCode == HttpStatusCode.OK; /*200*/
            }
            catch (Exception)
            {
            }
            return false;
        }

        public bool CreateLogin(CreateLoginRequest requestData)
        {
            Init();
            Authorization();
            var url = GenerateURI("/forte/contractor/{0}/login",
                configuration.ContractorUUID.Value);

            try
            {
                // Posts the request object to the login collection. Only 200 counts as success.
                using (var response = SendRequestAndGetResponse(url, "POST", requestData, true))
                return response.StatusCode == HttpStatusCode.OK; /*200*/
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Group ids become LoginGroup entries with empty names. On a 201 answer the JSON body is
        /// returned as the created Login; anything else, or any exception, gives null.
        /// </summary>
        public Login CreateLogin(string email, IEnumerable<Permission> permissions, IEnumerable<long> groups)
        {
            Init();
            Authorization();
            var url = GenerateURI("/www/contractor/{0}/login",
                configuration.ContractorUUID.Value);

            try
            {
                Login requestData = new Login()
                {
                    Email = email,
                    Permissions = permissions as List<Permission> ?? new List<Permission>(),
                    Groups = new List<LoginGroup>()
                };

                if (groups != null)
                {
                    requestData.Groups.AddRange(groups.Select(x => new LoginGroup() { Id = x, Name = string.Empty }));
                }

                using (var response = SendRequestAndGetResponse(url, "POST", requestData, true))
                {
                    if (response.StatusCode == HttpStatusCode.Created
                        && response != null)
                    {
                        using (StreamReader streamReader = new StreamReader(response.GetResponseStream()))
                        {
                            return JsonConvert.DeserializeObject<Login>(streamReader.ReadToEnd());
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Same body as CreateLogin but without Email, sent with PUT to the login's id. Only a 200
        /// answer returns the updated Login.
        /// </summary>
        public Login EditLogin(int userId, IEnumerable<Permission> permissions, IEnumerable<long> groups)
        {
            Init();
            Authorization();
            var url = GenerateURI("/www/contractor/{0}/login/{1}",
                configuration.ContractorUUID.Value, userId);

            try
            {
                Login requestData = new Login()
                {
                    Permissions = permissions as List<Permission> ?? new List<Permission>(),
                    Groups = new List<LoginGroup>()
                };

                if (groups != null)
                {
                    requestData.Groups.AddRange(groups.Select(x => new LoginGroup() { Id = x, Name = string.Empty }));
                }

                using (var response = SendRequestAndGetResponse(url, "PUT", requestData, true))
                {
                    if (response.StatusCode == HttpStatusCode.OK
                        && response != null)
                    {
                        using (StreamReader streamReader = new StreamReader(response.GetResponseStream()))
                        {
                            return JsonConvert.DeserializeObject<Login>(streamReader.ReadToEnd());
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Reads one login by id. Returns null for any status other than 200 and for any exception.
        /// </summary>
        public Login GetLogin(int userId)
        {
            Init();
            Authorization();
            var url = GenerateURI("/www/contractor/{0}/login/{1}",
                configuration.ContractorUUID.Value, userId);

            try
            {
                using (var response = SendRequestAndGetResponse(url, "GET", null, true))
                {
                    if (response.StatusCode == HttpStatusCode.OK
                        && response != null)
                    {
                        using (StreamReader streamReader = new StreamReader(response.GetResponseStream()))
                        {
                            return JsonConvert.DeserializeObject<Login>(streamReader.ReadToEnd());
                        }
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Reads the current login's details. The path has no contractor id. Returns null on
        /// failure.
        /// </summary>
        public UserInfo GetLoginInfo()
        {
            Init();
            Authorization();
            var url = GenerateURI("/www/login");

            try
            {
                using (var response = SendRequestAndGetResponse(url, "GET", null, true))
                {
                    if (response.StatusCode == HttpStatusCode.OK
                        && response != null)
                    {
                        using (StreamReader streamReader = new StreamReader(response.GetResponseStream()))
                        {
                            return JsonConvert.DeserializeObject<UserInfo>(streamReader.ReadToEnd());
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Reads the profile, which holds the notification settings. Returns null on failure.
        /// </summary>
        public UserNotifications GetNotifications()
        {
            Init();
            Authorization();
            var url = GenerateURI("/contractor/profile");

            try
            {
                using (var response = SendRequestAndGetResponse(url, "GET", null, true))
                {
                    if (response.StatusCode == HttpStatusCode.OK
                        && response != null)
                    {
                        using (StreamReader streamReader = new StreamReader(response.GetResponseStream()))
                        {
                            return JsonConvert.DeserializeObject<UserNotifications>(streamReader.ReadToEnd());
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        public NotificationFrequency GetNotificationFrequency()
        {
            // Returns null both when the profile request failed and when the profile holds no
            // frequency.
            UserNotifications notifications = GetNotifications();
            if (notifications != null) return notifications.NotificationFrequency;
            return null;
        }

        public bool SetNotificationsFrequency(NotificationFrequency request)
        {
            Init();
            Authorization();
            // Sends the frequency object with PUT. Only 200 counts as success.
            var url = GenerateURI("/login/notifications");

            try
            {
                using (var response = SendRequestAndGetResponse(url, "PUT", request, true))
                {
                    return response.StatusCode == HttpStatusCode.OK;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        public CompanyData GetCompanyData()
        {
            Init();
            Authorization();
            // Reads the contractor's stored application data. Returns null on any failure.
            var url = GenerateURI("/contractor/{0}/application/contractRequest",
                configuration.ContractorUUID.Value);

            try
            {
                CompanyData result = null;
                SendRequest(url, "GET", null, true, out result);
                return result;
            }
            catch (Exception)
            {

            }
            return null;
        }


        #endregion

        #region OutOfScope
        /// <summary>
        /// Keys read from ParametersContainer for this instance by the document upload overloads:
        /// the out-of-package flag and its security code.
        /// </summary>
        private const string HP_OUTOFPACKAGE = "OUT_OF_PACKAGE";
        private const string HP_SECURITYCODE = "SECURITY_CODE";
        /// <summary>
        /// Prefix of every registration query parameter, giving names of the form prefix[key].
        /// </summary>
        private const string CRM_APPLICATION_REGISTRATION = "crm_application_registration";


        /// <summary>
        /// Builds a URL and makes no request of its own. Field lengths are checked, the NIP is also
        /// checked for the 10-digit format when present, and Init supplies the registration base
        /// address from the configuration.
        /// </summary>
        string IPuchatekService.GetRegistrationURL(IContractorData application)
        {
            AssertNullParameter(application, "application");
            AssertStringLength(application.Name, 255, "application.Name");
            AssertStringLength(application.NIP, 20, "application.NIP");
            AssertStringLength(application.City, 255, "application.City");
            AssertStringLength(application.PostCode, 10, "application.PostCode");
            AssertStringLength(application.Street, 255, "application.Street");
            AssertStringLength(application.StreetNo, 11, "application.StreetNo");
            AssertStringLength(application.FlatNo, 10, "application.FlatNo");
            AssertStringLength(application.Email, 255, "application.Email");
            AssertStringLength(application.Phone, 255, "application.Phone");
            AssertStringLength(application.SageSerialNumber, 80, "application.SageSerialNumber");
            AssertStringLength(application.REGON, 20, "application.REGON");
            AssertStringLength(application.KRS, 255, "application.KRS");
            AssertInvalidNip(application.NIP);

            Init();

            string url = configuration.WebfrontRegistrationUrl;
            return RequestContract(application, url);

        }

        /// <summary>
        /// Same checks and parameters as GetRegistrationURL, but with the data-modification base
        /// address.
        /// </summary>
        string IPuchatekService.GetDataModificationURL(IContractorData application)
        {
            AssertNullParameter(application, "application");
            AssertStringLength(application.Name, 255, "application.Name");
            AssertStringLength(application.NIP, 20, "application.NIP");
            AssertStringLength(application.City, 255, "application.City");
            AssertStringLength(application.PostCode, 10, "application.PostCode");
            AssertStringLength(application.Street, 255, "application.Street");
            AssertStringLength(application.StreetNo, 11, "application.StreetNo");
            AssertStringLength(application.FlatNo, 10, "application.FlatNo");
            AssertStringLength(application.Email, 255, "application.Email");
            AssertStringLength(application.Phone, 255, "application.Phone");
            AssertStringLength(application.SageSerialNumber, 80, "application.SageSerialNumber");
            AssertStringLength(application.REGON, 20, "application.REGON");
            AssertStringLength(application.KRS, 255, "application.KRS");
            AssertInvalidNip(application.NIP);

            Init();

            string url = configuration.WebfrontDataModificationUrl;
            return RequestContract(application, url);

        }

        /// <summary>
        /// Null or empty always passes. A longer value than maxLength throws ArgumentException
        /// naming paramName.
        /// </summary>
        private void AssertStringLength(String str, Int32 maxLength, String paramName)
        {
            if (string.IsNullOrEmpty(str))
                return;

            if (str.Length > maxLength)
                throw new ArgumentException("String too long", paramName);
        }


        /// <summary>
        /// Asks the server to make the contract document available for the given contractee. Errors
        /// come back as result codes.
        /// </summary>
        IOperationResult IPuchatekService.RequestContractDocument(Guid contracteeUUID)
        {
            return CatchExceptions(delegate
            {
                Init();
                Authorization();
                RequestContractDocument(contracteeUUID);
                return DefaultOperationResult.SuccessResult;
            },
                CreateDefaulOperationErrorResult
            );
        }

        /// <summary>
        /// Produces prefix[key]=value with only the value URL-encoded: key "city" and value "a b"
        /// give "crm_application_registration[city]=a+b". The key and the brackets are not encoded.
        /// </summary>
        private static string RegistrationParameter(string key, string value)
        {
            return String.Join("=", String.Format("{0}[{1}]", CRM_APPLICATION_REGISTRATION, key), HttpUtility.UrlEncode(value));
        }

        /// <summary>Funkcja zwraca adres URL na którym znajduje się strona przez którą klient może uruchomić proces rejestracji umowy z Forte</summary>
        /// <exception cref="ArgumentNullException"></exception>
        internal string RequestContract(IContractorData application, string baseURL)
        {
            Init();
            AssertNullParameter(application, "application");

            List<string> requestParameters = new List<string>();
            requestParameters.Add(RegistrationParameter("city", application.City));
            requestParameters.Add(RegistrationParameter("user_email", application.Email));
            requestParameters.Add(RegistrationParameter("flat_number", application.FlatNo));
            requestParameters.Add(RegistrationParameter("krs", application.KRS));
            requestParameters.Add(RegistrationParameter("company_name", application.Name));
            requestParameters.Add(RegistrationParameter("nip", application.NIP));
            requestParameters.Add(RegistrationParameter("phone", application.Phone));
            requestParameters.Add(RegistrationParameter("post_code", application.PostCode));
            requestParameters.Add(RegistrationParameter("regon", application.REGON));
            requestParameters.Add(RegistrationParameter("street_name", application.Street));
            requestParameters.Add(RegistrationParameter("street_number", application.StreetNo));

            string serialNumberHash = String.Empty;
            // When a serial number is present, its MD5 is computed over the UTF-8 bytes that
            // StreamWriter writes, with no byte-order mark, and rendered as 32 uppercase hex
            // digits. Otherwise the hash parameter is sent empty. Flush pushes the writer's
            // buffered text into the stream before ToArray; without it the hash would cover no
            // bytes.
            if (!string.IsNullOrEmpty(application.SageSerialNumber))
            {
                using (MD5 hasher = MD5.Create())
                using (MemoryStream stream = new MemoryStream())
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    writer.Write(application.SageSerialNumber);
                    writer.Flush();
                    serialNumberHash = BytesToHex(hasher.ComputeHash(stream.ToArray()));
                }
            }

            requestParameters.Add(RegistrationParameter("sage_serial_number", application.SageSerialNumber));
            requestParameters.Add(RegistrationParameter("sage_serial_number_hash", serialNumberHash));

            // Joins as baseURL?param&param…, so baseURL must not already contain a query string.
            return String.Join("?", baseURL, String.Join("&", requestParameters.ToArray()));
        }



        /// <summary>Metoda wysyła żądanie wypowiedzenia umowy</summary>
        internal void UploadContractDeclineApplication(DateTime endingDate)
        {
            String url = GenerateURI("/contractor/{0}/application/declineContract", configuration.ContractorUUID.Value);
            // The ending date itself is the JSON body.
            SendRequest(url, "POST", endingDate, true);
        }

        /// <summary>Funkcja realizuje wypowiedzenie umowy</summary>
        internal void DeclineContract(DateTime endingDate)
        {
            AssertAuthorization();
            UploadContractDeclineApplication(endingDate);
        }

        /// <summary>Funkcja realizuje wypowiedzenie umowy</summary>
        IOperationResult IPuchatekService.DeclineContract(DateTime endingDate)
        {
            // Runs Init and Authorization, then DeclineContract checks credentials before posting.
            // Errors come back as result codes.
            return CatchExceptions(
                delegate
                {
                    Init();
                    Authorization();
                    DeclineContract(endingDate);
                    return DefaultOperationResult.SuccessResult;
                },
                CreateDefaulOperationErrorResult
            );
        }

        /// <summary>Wysyła żądanie o usunięcie danych</summary>
        internal void UploadRemovalApplication()
        {
            // The path has no contractor id. The request is authenticated by the credentials
            // alone.
            String url = GenerateURI("/contractor/application/removeData");
            SendRequest(url, "POST", null, true);
        }

        /// <summary>Funkcja realizuje usunięcie danych</summary>
        internal void RemoveData()
        {
            AssertAuthorization();
            UploadRemovalApplication();
        }

        /// <summary>Funkcja realizuje usunięcie danych</summary>
        IOperationResult IPuchatekService.RemoveData()
        {
            // Calls Init but not Authorization, so only the credentials check in RemoveData guards
            // the request.
            return CatchExceptions(
                delegate
                {
                    Init();
                    RemoveData();
                    return DefaultOperationResult.SuccessResult;
                },
                CreateDefaulOperationErrorResult
            );
        }



        /// <summary>Wysyła żądanie udostępnienia dokumentu umowy</summary>
        internal void UploadContractDocumentApplication(Guid contracteeUUID)
        {
            String url = GenerateURI("/contractor/{0}/application/contractDocument", configuration.ContractorUUID.Value);
            // The contractee id is sent as the body, not in the path.
            SendRequest(url, "POST", contracteeUUID, true);
        }

        /// <summary>Funkcja realizuje udostępnienie dokumentu umowy</summary>
        internal void RequestContractDocument(Guid contracteeUUID)
        {
            AssertAuthorization();
            UploadContractDocumentApplication(contracteeUUID);
        }
        #endregion

        #region Nested types
        /// <summary>
        /// Per-transfer cancellation flag, read and written only under the asyncOperationStateMap
        /// lock.
        /// </summary>
        private class AsyncOperationState
        {
            public bool IsCancelled { get; set; }
        }

        /// <summary>
        /// Used only as an identity key in asyncOperationStateMap for archive uploads. Default
        /// reference equality makes every instance a distinct key.
        /// </summary>
        private class UserState
        {
            public int id { get; set; }
        }
        #endregion
    }
    #endregion
}
