using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;

namespace PrilaDex.PWF.Defs
{
    public static class NetworkTools
    {
        /// <summary>
        /// The page that the internet check opens: the program's setting "internetCheckUrl", by
        /// default a public page.
        /// </summary>
        public static string InternetCheckUrl { get; set; } = Extensions.GetAppSettings<string>("internetCheckUrl") ?? "http://www.google.com";

        /// <summary>
        /// Passes when any interface other than loopback or tunnel is up, and optionally when a web
        /// request also succeeds.
        /// </summary>
        public static bool CheckNetworkConnection(bool checkInternetConnection = true)
        {
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                return false;
            }

            var connected = NetworkInterface.GetAllNetworkInterfaces()
                .Where
                (x =>
                    x.NetworkInterfaceType != NetworkInterfaceType.Loopback
                    && x.NetworkInterfaceType != NetworkInterfaceType.Tunnel
                    && x.OperationalStatus == OperationalStatus.Up
                ).ToList().Count > 0;

            //sprawdza dostępność netu jeszcze przez próbę pobrania strony
            if (checkInternetConnection)
            {
                return connected && CheckForInternetConnection(InternetCheckUrl);
            }

            return connected;
        }


        /// <summary>
        /// Sprawdza czy da się nawiązać połączenie z podanym adresem, czyli czy jest w ogóle możliwe połączenie z internetem
        /// </summary>
        /// <returns>wynik sprawdzania połączenia z internetem.</returns>
        public static bool CheckForInternetConnection(string url = "http://www.google.com")
        {
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }

            try
            {
                using (var client = new WebClientWithTimeout())
                {
                    // The request has to succeed and the stream open; the body is never read.
                    using (client.OpenRead(url))
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceError(ex);
                return false;
            }
        }

        public static void TraceError(Exception ex)
        {
            if (ex != null)
            {
                // The stack trace logged is the current one, not the exception's.
                Trace.TraceError($" {DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss")} : {ex.Message} \r\nCallStack:\r\n{Environment.StackTrace}");
                Trace.Flush();
            }
        }


        private class WebClientWithTimeout : WebClient
        {
            protected override WebRequest GetWebRequest(Uri uri)
            {
                var w = base.GetWebRequest(uri);
                // 5000 ms, so each check waits at most about 5 seconds.
                w.Timeout = 5000;
                return w;
            }
        }
    }
}
