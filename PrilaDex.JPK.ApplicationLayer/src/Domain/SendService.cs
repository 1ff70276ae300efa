using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using PrilaDex.JPK.ApplicationLayer.Upload;

namespace PrilaDex.JPK.ApplicationLayer.Domain
{
    /// <summary>
    /// The sending service of JPK files: the calls to the gate that SendManager makes, and the
    /// signed metadata files of the trusted profile.
    /// </summary>
    public static class SendService
    {
        /// <summary>
        /// Asked for the credentials of the proxy (its address given) when the proxy wants them;
        /// null stops the call.
        /// </summary>
        public static event Func<Uri, NetworkCredential> ShowNetAuthenticate;

        /// <summary>
        /// The first of the candidate files that exists; null when none does.
        /// </summary>
        public static string FindSignedMetadataFilename(IEnumerable<string> possibleFilenames)
        {
            return possibleFilenames.FirstOrDefault(File.Exists);
        }

        /// <summary>
        /// One call to the gate, its answer (JSON) read whatever the HTTP status: the upload's
        /// status, and for the start of an upload its reference number and where the file goes.
        /// </summary>
        internal static GateAnswer Call(string method, string url, byte[] body)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            if (body != null)
            {
                request.ContentType = "application/xml";
                request.ContentLength = body.Length;
                using (Stream stream = request.GetRequestStream())
                    stream.Write(body, 0, body.Length);
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e) when (e.Response is HttpWebResponse refused)
            {
                if (refused.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                {
                    refused.Close();
                    NetworkCredential credential = ShowNetAuthenticate?.Invoke(request.Proxy.GetProxy(request.RequestUri));
                    if (credential == null)
                        throw;
                    request.Proxy.Credentials = credential;
                    return Call(method, url, body);
                }
                response = refused;
            }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream()))
                return JsonConvert.DeserializeObject<GateAnswer>(reader.ReadToEnd());
        }
    }

    /// <summary>
    /// An answer of the gate.
    /// </summary>
    internal class GateAnswer : Status
    {
        public string ReferenceNumber { get; set; }

        public string UploadUrl { get; set; }
    }
}
