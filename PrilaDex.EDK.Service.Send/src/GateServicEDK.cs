/*
 * Gateway web-service client that, when constructed, sends calls through the system default proxy
 * and logs in to both proxy and service with the current Windows account.
 */
using System.Net;


namespace PrilaDex.EDK.Service.Send
{
    internal class GateServicEDK : pl.gov.mf.e_deklaracje.bramka.GateService
    {
        public GateServicEDK()
            : base()
        {
            WebProxy defaultProxy = WebProxy.GetDefaultProxy();
            defaultProxy.UseDefaultCredentials = true;
            Proxy = defaultProxy;
            UseDefaultCredentials = true;
        }
    }
}
