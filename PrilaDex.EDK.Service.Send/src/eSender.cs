/*
 * Performs the SOAP calls to the e-Deklaracje gateway for one document or one reference number. It
 * sends a signed or an unsigned declaration, which yields a reference number, and it requests the
 * UPO receipt for a reference. Each call builds a GateServicEDK client and loops. When a proxy
 * answers 407, the shared NetAuthenticateForm asks for a login, GetCreditalsExc and
 * GetCreditalsAll turn it into a credential cache covering the common schemes, and the call is
 * repeated. Results come back as SResult values carrying the gateway status and description, while
 * the reference and receipt stay in fields behind RefId and UPO.
 */
using System;
using System.Net;
using PrilaDex.EDK.Definition;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using PrilaDex.EDK.Service.File;


namespace PrilaDex.EDK.Service.Send
{
    public class eSender
    {
        //                                              Właściwości
        private SUPO                                    m_UPO;
        /// <summary>
        /// Declaration to send. Send and SendUnsign return an error result when it is null.
        /// </summary>
        private ISigDok                                 m_Signature;
        private SResult                                 m_status;
        /// <summary>
        /// Reference number set by a successful send, the IRefId constructor, GetUPO(IRefId) or the
        /// RefId setter. GetUPO needs it to be non-empty.
        /// </summary>
        private SRefId                                  m_RefId;

        private PrilaDex.EDK.Service.Send.pl.gov.mf.e_deklaracje.bramka.sendDocumentResponse        m_response     = null;
        private PrilaDex.EDK.Service.Send.pl.gov.mf.e_deklaracje.bramka.sendUnsignDocumentResponse  m_uresponse    = null;
        private PrilaDex.EDK.Service.Send.pl.gov.mf.e_deklaracje.bramka.requestUPOResponse           m_responseUPO  = null;
        /// <summary>
        /// One dialog shared by all instances, so the last typed login stays in it between prompts
        /// and is what Creditals returns.
        /// </summary>
        static NetAuthenticateForm                                                              s_fCredit       = null;


        /// <summary>
        /// Konstruktor domyślny
        /// </summary>
        /// <param name="Signature"></param>
        public eSender(ISigDok Signature)
        {
            // Replaces the ServicePointManager callback, which applies to every HTTPS connection
            // in the application domain, not only to this gateway. Each new eSender sets it again.
            System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(CheckValidationResult);
            _SetRequiredTLSProtocol();
            m_Signature = Signature;
        }

        /// <summary>
        /// Konstruktor domyślny
        /// </summary>
        /// <param name="RefId"></param>
        public eSender(IRefId RefId)
        {
            System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(CheckValidationResult);
            _SetRequiredTLSProtocol();
            m_RefId = new PrilaDex.EDK.Definition.SRefId();
            m_RefId.RefId = RefId.StringRefId;
        }

        /// <summary>
        /// Adds TLS 1.2 with a bitwise OR, so protocols already enabled stay on. This is done only
        /// on OS version 6.1 or later, and any exception from the setting is logged and ignored.
        /// </summary>
        private void _SetRequiredTLSProtocol()
        {
            // https://docs.microsoft.com/pl-pl/dotnet/framework/network-programming/tls
            if (System.Environment.OSVersion.Version >= new Version(6, 1)) {
                try {
                    System.Net.ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
                } catch (Exception exp) {
                    etdTrace.WriteExToLogFile(exp);
                }
            }
        }

        /// <summary>
        /// Accepts a server certificate only when the framework found no policy error, such as a
        /// name mismatch or an untrusted chain.
        /// </summary>
        private bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            return (sslPolicyErrors == System.Net.Security.SslPolicyErrors.None);
        }

        /// <summary>
        /// Registers the same credential for this URI under five schemes, so whichever scheme the
        /// server asks for finds it. CredentialCache.Add throws when a URI and scheme pair is
        /// already present, so the cache passed in must not hold this URI yet. GetCreditalsExc
        /// always passes a new, empty one.
        /// </summary>
        public static CredentialCache GetCreditalsAll(Uri uri, NetworkCredential myCred, ref CredentialCache cache)
        {
            if (cache == null)
                cache = new CredentialCache();

            cache.Add(uri, "Basic", myCred);
            cache.Add(uri, "NTLM", myCred);
            cache.Add(uri, "Digest", myCred);
            cache.Add(uri, "Kerberos", myCred);
            cache.Add(uri, "Negotiate", myCred);
            return cache;
        }

        public static CredentialCache GetCreditalsExc(WebException wex)
        {
            CredentialCache cache = new CredentialCache();
            // For anything but a 407 the returned cache is empty. The send and UPO methods reach
            // here only on a 407.
            if (wex.Response != null && ((HttpWebResponse)wex.Response).StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
            {
                if (s_fCredit == null)
                {
                    s_fCredit = new NetAuthenticateForm();
                }
                // The window title and the heading both show the URI of the response that asked
                // for the login.
                s_fCredit.labelLaczenie.Text = s_fCredit.Text = string.Format("Łączenie z {0}", wex.Response.ResponseUri);
                // The dialog is shown on every 407, so a rejected login can be corrected; the form
                // keeps the last entry. Cancel rethrows the original WebException, which
                // the send and UPO methods turn into an error result.
                if (s_fCredit.ShowDialog() == DialogResult.OK)
                {
                    GetCreditalsAll(wex.Response.ResponseUri, s_fCredit.Credential, ref cache);
                }
                else
                    throw wex;
            }
            return cache;
        }
        /// <summary>
        /// Metoda wysyła niepodpisaną XML-em deklarację podpisaną wewnętrznym podpisem
        /// </summary>
        /// <returns></returns>
        public IResult SendUnsign()
        {
            SResult result = new SResult("SendUnsign");
            if (m_Signature == null)
                return new SResult(ResultType.Error, 0, "Nie podana deklaracja do wysłania", null);

            try
            {
                pl.gov.mf.e_deklaracje.bramka.sendUnsignDocument SendUnsignDocument = new pl.gov.mf.e_deklaracje.bramka.sendUnsignDocument();
                // Encoding to Base64 and parsing it back yields the same bytes as
                // SignedDocumentData.
                SendUnsignDocument.document = System.Runtime.Remoting.Metadata.W3cXsd2001.SoapBase64Binary.Parse(Convert.ToBase64String(Signature.SignedDocumentData)).Value;
                GateServicEDK Service = new GateServicEDK();
                // Repeats the call until a response arrives. Each 407 prompts for a login and
                // retries, while other errors leave through the return below or the outer catch.
                do
                {
                    try
                    {
                        // Cleared first, so a call that throws keeps the loop going instead of
                        // ending on an earlier response.
                        m_uresponse = null;
                        m_uresponse = Service.sendUnsignDocument(SendUnsignDocument);
                    }
                    catch (WebException wex)
                    {
                        // No response means the server was never reached, for example a DNS or
                        // connection failure; any answer but 407 is an error of the server. No login
                        // can help, so the error is returned at once.
                        if (wex.Response == null || ((HttpWebResponse)wex.Response).StatusCode != HttpStatusCode.ProxyAuthenticationRequired)
                        {
                            result.Add(wex);
                            return result;
                        }
                        // Default Windows credentials are turned off. The new cache goes both to
                        // the proxy, which GateServicEDK set up, and to the service itself.
                        Service.UseDefaultCredentials = false;
                        Service.Proxy.Credentials = Service.Credentials = GetCreditalsExc(wex);
                    }
                } while (m_uresponse == null);
                m_RefId = new SRefId(m_uresponse.refId);
                // Success only means the call completed. Whether the gateway accepted the document is
                // in status and statusOpis.
                result = new SResult(ResultType.Success, m_uresponse.status, m_uresponse.statusOpis, RefId);
            }
            catch(Exception exc)
            {
                // Any other exception replaces the result with an error carrying the exception's
                // message.
                result = new SResult(ResultType.Error, 0, exc.Message, exc);
                result.Add(exc);
            }

            return result;
        }

        /// <summary>
        /// Metoda wysyła podpisaną XML-ern deklarację
        /// </summary>
        /// <returns></returns>
        public IResult Send()
        {
            // Same retry and login loop as SendUnsign, but for a document with an XML signature,
            // sent through sendDocument.
            SResult result = new SResult("Send");
            if (m_Signature == null)
                return new SResult(ResultType.Error, 0, "Nie podana deklaracja do wysłania", null);

            try
            {
                pl.gov.mf.e_deklaracje.bramka.sendDocument SendDocument = new pl.gov.mf.e_deklaracje.bramka.sendDocument();
                SendDocument.document = System.Runtime.Remoting.Metadata.W3cXsd2001.SoapBase64Binary.Parse(Convert.ToBase64String(Signature.SignedDocumentData)).Value;
                GateServicEDK Service = new GateServicEDK();
                do
                {
                    try
                    {
                        m_response = null;
                        m_response = Service.sendDocument(SendDocument);
                    }
                    catch(WebException wex)
                    {
                        if (wex.Response == null || ((HttpWebResponse)wex.Response).StatusCode != HttpStatusCode.ProxyAuthenticationRequired)
                        {
                            result.Add(wex);
                            return result;
                        }
                        Service.UseDefaultCredentials = false;
                        Service.Proxy.Credentials = Service.Credentials = GetCreditalsExc(wex);
                    }
                } while (m_response == null);
                // The reference number is kept, so RefId and a later GetUPO on this instance can
                // use it.
                m_RefId = new SRefId(m_response.refId);
                result = new SResult(ResultType.Success, m_response.status, m_response.statusOpis, RefId);
            }
            catch (Exception exc)
            {
                result = new SResult(ResultType.Error, 0, exc.Message, exc);
                result.Add(exc);
            }

            return result;
        }

        /// <summary>
        /// Replaces the stored declaration, so one instance can send several documents in turn.
        /// Each send overwrites the reference.
        /// </summary>
        public IResult Send(ISigDok Signature)
        {
            m_Signature = Signature;
            return this.Send();
        }
        public IResult SendUnsign(ISigDok Signature)
        {
            m_Signature = Signature;
            return SendUnsign();
        }

        /// <summary>
        /// Metoda pobiera UPO z podanego tokenu (RefId)
        /// </summary>
        /// <returns></returns>
        public IResult GetUPO()
        {
            SResult result = new SResult("GetUPO");
            // Fails early unless a reference number was set by the IRefId constructor, a
            // successful send, GetUPO(IRefId) or the RefId setter.
            if (m_RefId == null || String.IsNullOrEmpty(m_RefId.RefId))
                return new SResult(ResultType.Error, 0, "Nie podana identyfikatora", null);

            try
            {
                GateServicEDK Service = new GateServicEDK();
                pl.gov.mf.e_deklaracje.bramka.requestUPO RequestUPO = new pl.gov.mf.e_deklaracje.bramka.requestUPO();
                RequestUPO.refId = m_RefId.RefId;
                do
                {
                    try
                    {
                        m_responseUPO = null;
                        m_responseUPO = Service.requestUPO(RequestUPO);
                    }
                    catch (WebException wex)
                    {
                        if (wex.Response == null || ((HttpWebResponse)wex.Response).StatusCode != HttpStatusCode.ProxyAuthenticationRequired)
                        {
                            result.Add(wex);
                            return result;
                        }
                        Service.UseDefaultCredentials = false;
                        Service.Proxy.Credentials = Service.Credentials = GetCreditalsExc(wex);
                    }
                } while (m_responseUPO == null);
                // The receipt is stored for the UPO property and also returned as the result's
                // Resultat, next to the gateway status and description.
                m_UPO = new SUPO(m_responseUPO.upo);
                result = new SResult(ResultType.Success, m_responseUPO.status, m_responseUPO.statusOpis, RefId);
                result.Resultat = m_UPO;

            }
            catch (Exception exc)
            {
                result = new SResult(ResultType.Error, 0, exc.Message, exc);
                result.Add(exc);
            }

            return result;

        }

        /// <summary>
        /// Metoda pobiera UPO z podanego tokenu
        /// </summary>
        /// <param name="refId"></param>
        /// <returns></returns>
        public IResult GetUPO(IRefId refId)
        {
            // Reuses the existing SRefId when there is one and replaces only its text. A null
            // refId throws here, before any call is made.
            if (m_RefId == null)
                m_RefId = new SRefId();
            m_RefId.RefId = refId.StringRefId;
            return GetUPO();
        }

        /// <summary>
        /// Login from the shared dialog. It is null before any 407 has prompted for one, or when
        /// the typed user name is empty.
        /// </summary>
        public static NetworkCredential Creditals
        {
            get
            {
                if (s_fCredit != null)
                    return s_fCredit.Credential;
                return null;
            }
        }
        public IUPO UPO
        {
            get { return m_UPO; }
            private set
            {
                // The setter builds a new SUPO and copies the string and parsed receipt into it,
                // rather than keeping the given object.
                m_UPO = new SUPO();
                m_UPO.StringUPO = value.StringUPO;
                m_UPO.UPO = value.UPO;
            }
        }

        public IResult Status
        {
            get { return m_status; }
        }


        /// <summary>
        /// Właściwość dla deklaracji
        /// </summary>
        public ISigDok Signature
        {
            get { return m_Signature; }
            set { m_Signature = value; }
        }

        /// <summary>
        /// Właściwość dla RefID
        /// </summary>
        public IRefId RefId
        {
            get { return m_RefId; }
            set {
                // Stores a new SRefId holding only the reference text of the given value.
                m_RefId         = new SRefId();
                m_RefId.RefId   = value.StringRefId;
            }
        }
    }
}
