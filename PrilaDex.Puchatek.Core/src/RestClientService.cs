/*
 * Base class for JSON-over-HTTP clients. Derived classes supply the endpoint, timeout, Basic
 * credentials and an optional API key, then call the protected SendRequest overloads. Each call
 * funnels into the Uri overload, which builds an HttpWebRequest, adds headers, lets a callback
 * write the body and sends the request. The generic overload then deserializes the reply into
 * TResult with the shared Newtonsoft serializer. Every WebException goes to HandleWebException,
 * which always throws and maps HTTP status codes to the project's exception types.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Security.Authentication;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace PrilaDex.Puchatek.Core
{
    public abstract class RestClientService
    {
        /// <summary>
        /// Defaults to false. Only the requestLogging app setting can turn it on.
        /// </summary>
        private bool requestLogging;
        private JsonSerializer serializer;
        /// <summary>
        /// Assigned inside InitJsonSerializer. An override that does not assign it leaves it null
        /// for subclasses.
        /// </summary>
        protected IsoDateTimeConverter isoDateTimeConverter;
        /// <summary>
        /// Applied only when the request has a proxy. Null means the proxy gets no explicit
        /// credentials.
        /// </summary>
        private NetworkCredential proxyCredential;

        /// <summary>
        /// Called on every request, so derived classes may return values that change between calls.
        /// </summary>
        protected abstract string GetAPIEndPoint();
        protected abstract int GetConnectionTimeout();
        protected abstract NetworkCredential GetCredentials();
        protected abstract string GetApiKey();

        /// <summary>
        /// A missing, empty or unparsable setting leaves logging off, and any configuration
        /// exception is swallowed with the same result.
        /// </summary>
        public RestClientService()
        {
            serializer = InitJsonSerializer();

            try
            {
                var requestLogging = ConfigurationManager.AppSettings["requestLogging"];

                if (!string.IsNullOrEmpty(requestLogging))
                {
                    var val = false;
                    // bool.TryParse ignores case, so "True" enables logging and "yes" disables it.
                    if (bool.TryParse(requestLogging, out val))
                        this.requestLogging = val;
                    else
                        this.requestLogging = false;
                }
                else
                {
                    this.requestLogging = false;
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Runs from the base constructor, before any derived constructor body, so an override must
        /// not rely on derived fields being set.
        /// </summary>
        protected virtual JsonSerializer InitJsonSerializer()
        {
            var js = new JsonSerializer();
            isoDateTimeConverter = new IsoDateTimeConverter();

            js.Converters.Add(isoDateTimeConverter);
            return js;
        }

        private static void AssertNullParameter(object parameter)
        {
            if (parameter == null) throw new ArgumentNullException();
        }

        private static void AssertNullParameter(object parameter, string parameterName)
        {
            if (parameter == null) throw new ArgumentNullException(parameterName);
        }

        public JsonSerializer Serializer
        {
            get => serializer;
            // A null value throws ArgumentNullException, which keeps serializer non-null for every
            // request.
            set
            {
                AssertNullParameter(value);
                serializer = value;
            }
        }

        /// <summary>
        /// The whole body is read into a string before JSON parsing. The response and all readers
        /// are disposed on every path, including when deserialization throws.
        /// </summary>
        protected void SendRequest<TResult>(string path, string httpMethod, object requestData,
            bool requireAuthentication, out TResult resultData)
        {
            using (var response = SendRequestAndGetResponse(path, httpMethod, requestData, requireAuthentication))
            {
                using (var strream = response.GetResponseStream())
                {
                    using (var streamReader = new StreamReader(strream))
                    {
                        using (var textReader = new StringReader(streamReader.ReadToEnd()))
                        {
                            using (var jsonReader = new JsonTextReader(textReader))
                            {
                                resultData = serializer.Deserialize<TResult>(jsonReader);
                            }
                        }
                    }
                }
            }
        }

        public NetworkCredential ProxyCredential => proxyCredential;

        public void SetProxyCredentials(NetworkCredential proxyCredential)
        {
            this.proxyCredential = proxyCredential;
        }

        /// <summary>
        /// Checked only when authentication is required. GetCredentials is called again afterwards,
        /// so it must return a non-null value on both calls.
        /// </summary>
        protected void AssertCredentials()
        {
            if (GetCredentials() == null) throw new InvalidOperationException("Credentials not set");
        }

        /// <summary>
        /// Empty hook that runs before headers are added, for subclasses that attach a certificate
        /// to the request.
        /// </summary>
        protected virtual void SetClientCertificate(HttpWebRequest request)
        {
        }

        /// <summary>
        /// Sends the request and disposes the response at once, so callers see only whether it
        /// threw.
        /// </summary>
        protected void SendRequest(string path, string httpMethod, object requestData, bool requireAuthentication)
        {
            using (SendRequestAndGetResponse(path, httpMethod, requestData, requireAuthentication))
            {
            }
        }

        /// <summary>
        /// Serializes requestData straight into the request stream. When the data is null,
        /// ContentLength is set to 0 so the request declares an empty body.
        /// </summary>
        protected HttpWebResponse SendRequestAndGetResponse(string path, string httpMethod, object requestData,
            bool requireAuthentication)
        {
            return SendRequest(path, httpMethod, requireAuthentication, request =>
            {
                if (requestData != null)
                    using (var writer = new StreamWriter(request.GetRequestStream()))
                    {
                        serializer.Serialize(writer, requestData);
                        writer.Flush();
                    }
                else
                    request.ContentLength = 0;

                return true;
            });
        }

        /// <summary>
        /// Endpoint and path are joined by plain concatenation, so exactly one of them must supply
        /// the separating slash.
        /// </summary>
        protected HttpWebResponse SendRequest(string path, string httpMethod, bool requireAuthentication,
            Function<HttpWebRequest, bool> fillStreamAction)
        {
            var uri = new Uri(GetAPIEndPoint() + path);
            return SendRequest(uri, httpMethod, requireAuthentication, fillStreamAction);
        }

        protected HttpWebResponse SendRequest(Uri uri, string httpMethod, bool requireAuthentication,
            Function<HttpWebRequest, bool> fillStreamAction)
        {
            // The cast assumes an http or https URI; other schemes make the cast yield null.
            var request = WebRequest.Create(uri) as HttpWebRequest;
            request.ContentType = "application/json;charset=utf8";
            request.Method = httpMethod;
            // HttpWebRequest.Timeout is in milliseconds.
            request.Timeout = GetConnectionTimeout();
            request.AllowAutoRedirect = true;
            request.CachePolicy = new RequestCachePolicy(RequestCacheLevel.Revalidate);

            SetClientCertificate(request);

            // Builds a Basic header from UTF-8 "user:password". For example, user "a" with
            // password "b" gives "a:b", which encodes to "Basic YTpi".
            if (requireAuthentication)
            {
                AssertCredentials();
                var c = GetCredentials();
                request.Headers.Add("Authorization",
                    string.Format("Basic {0}",
                        Convert.ToBase64String(
                            Encoding.UTF8.GetBytes(string.Format("{0}:{1}", c.UserName, c.Password)))));
            }

            if (request.Proxy != null && proxyCredential != null)
                request.Proxy.Credentials = proxyCredential;

            // The X-CALLER header is added before the body stream is written: HttpWebRequest
            // refuses header changes after GetRequestStream.
            var apiKey = GetApiKey();
            if (!string.IsNullOrEmpty(apiKey))
                request.Headers.Add("X-CALLER", apiKey);

            // Returning false from the callback aborts the call, so the request is never sent and
            // null is returned.
            if (!fillStreamAction(request))
                return null;

            // The stopwatch runs only when logging is on, so a failure without logging reports 0
            // ms elapsed.
            var sw = new Stopwatch();
            HttpWebResponse response = null;
            try
            {
                if (requestLogging)
                {
                    sw.Start();
                    response = request.GetResponse() as HttpWebResponse;
                    sw.Stop();
                    Trace.TraceInformation(string.Format("\t{0}\tStatusCode\t{1}\tRequest\t{2}\t{3}\t{4}\tElapsed(ms)\t{5}",
                        DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fff"),
                        ((int)response.StatusCode).ToString(),
                        uri != null ? uri.AbsoluteUri : string.Empty,
                        uri != null ? uri.Query : string.Empty,
                        httpMethod,
                        sw.ElapsedMilliseconds));
                    Trace.Flush();
                    sw.Reset();
                }
                else
                {
                    response = request.GetResponse() as HttpWebResponse;
                }

                return response;
            }
            catch (WebException ex)
            {
                // HandleWebException never returns normally, so every WebException leaves this
                // method as some exception.
                sw.Stop();
                var elapsedMs = sw.ElapsedMilliseconds;
                sw.Reset();
                HandleWebException(ex, uri, httpMethod, elapsedMs);
            }

            return response;
        }

        /// <summary>
        /// Traces the failure, then throws. A reply with an HTTP status is mapped by code, and a
        /// failure with no response, such as a timeout or DNS error, becomes
        /// EndpointConnectionException.
        /// </summary>
        protected void HandleWebException(WebException ex, Uri requestUri = null, string httpMethod = "", long elapsedTime = 0)
        {
            var httpResponse = ex.Response as HttpWebResponse;
            if (httpResponse != null)
            {
                Trace.TraceInformation(string.Format("\t{0}\tStatusCode\t{1}\tRequest\t{2}\t{3}\t{4}\tElapsed(ms)\t{5}",
                    DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fff"),
                    ((int)httpResponse.StatusCode).ToString(),
                    requestUri != null ? requestUri.AbsoluteUri : string.Empty,
                    requestUri != null ? requestUri.Query : string.Empty,
                    httpMethod,
                    elapsedTime));
                Trace.Flush();

                switch (httpResponse.StatusCode)
                {
                    // Reads the body and compares it with a fixed text, ignoring case. A match
                    // means there is no agreement, and any other body becomes
                    // AuthenticationException.
                    case HttpStatusCode.Unauthorized:
                        using (var reader = new StreamReader(httpResponse.GetResponseStream()))
                        {
                            var ec = reader.ReadToEnd();
                            if ("Unauthorized!\nNo valid contract.".Equals(ec,
                                StringComparison.InvariantCultureIgnoreCase))
                                throw new NoValidAgreementException("Użytkownik nie posiada ważnej umowy.", ex);
                            throw new AuthenticationException(httpResponse.StatusDescription, ex);
                        }
                    // Subscribers run before the exception propagates to the caller.
                    case HttpStatusCode.ProxyAuthenticationRequired:
                        FireProxyAuthenticationRequired();
                        throw new ProxyAuthenticationRequiredException(ex.Message, ex);
                    // Only an Error-Code header that exactly equals NO_VALID_AGREEMENT is mapped.
                    // Any other 400 rethrows the original WebException.
                    case HttpStatusCode.BadRequest:
                        var err = httpResponse.Headers["Error-Code"];
                        if ("NO_VALID_AGREEMENT".Equals(err)) throw new NoValidAgreementException("Użytkownik nie posiada ważnej umowy.", ex);
                        throw ex;
                    case HttpStatusCode.NotFound:
                        throw new ResourceNotFoundException("Żądany zasób nie istnieje", ex);
                    case HttpStatusCode.Conflict:
                        throw new DataConflictException("Wystąpił konflikt", ex);
                    case HttpStatusCode.Forbidden:
                        throw new ContraintViolationException(ex.Message, ex)
                        {
                            StatusDetails = httpResponse.Headers["StatusDetail"]
                        };
                    case HttpStatusCode.Gone:
                        throw new MethodDeprecatedException("Serwer nie obsługuje już tej wersji metody", ex);
                    case HttpStatusCode.PaymentRequired:
                        throw new PaymentRequiredException("Brak wykupionego pakietu", ex);
                    // Other statuses, such as 500, rethrow the original WebException unchanged.
                    default:
                        throw ex;
                }
            }

            // Logs the WebExceptionStatus name, for example Timeout, in place of a numeric status
            // code.
            Trace.TraceInformation(string.Format("\t{0}\tStatusCode\t{1}\tRequest\t{2}\t{3}\t{4}\tElapsed(ms)\t{5}",
                DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fff"),
                ex.Status.ToString(),
                requestUri != null ? requestUri.AbsoluteUri : string.Empty,
                requestUri != null ? requestUri.Query : string.Empty,
                httpMethod,
                elapsedTime));
            Trace.Flush();

            throw new EndpointConnectionException(ex.Status.ToString(), ex);
        }

        /// <summary>
        /// Raised from HandleWebException on HTTP 407, with EventArgs.Empty as the event data.
        /// </summary>
        public event EventHandler ProxyAuthenticationRequired;

        protected void FireProxyAuthenticationRequired()
        {
            if (ProxyAuthenticationRequired != null)
                ProxyAuthenticationRequired(this, EventArgs.Empty);
        }
    }
}
