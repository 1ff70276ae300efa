// Stand-in for the cloud document-exchange and archive service that 002 PrilaDex.Puchatek.AppClient
// calls (JSON over HTTP, Basic authentication). Written from the client's calls and DTOs.
//   CloudServer.exe PORT ACCOUNTS.json DATA_FOLDER
// serves http://127.0.0.1:PORT/ until it is stopped. ACCOUNTS.json lists the companies and their
// logins (see accounts.json beside this file); DATA_FOLDER keeps what the server is sent.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CloudServer
{
    public static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("Usage: CloudServer.exe PORT ACCOUNTS.json DATA_FOLDER");
                return 2;
            }
            new Server(int.Parse(args[0]), args[1], args[2]).Start();
            Console.WriteLine("Cloud stand-in listening on http://127.0.0.1:" + args[0] + "/");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }

    /// <summary>An answer other than 200 with JSON.</summary>
    class Reply
    {
        public int Code = 200;
        public object Json;
        public byte[] Bytes;
        public string Location;
    }

    /// <summary>An error answer: a status, the StatusDetail header of a 403, a text body.</summary>
    class Fail : Exception
    {
        public readonly int Code;
        public readonly string Detail, Body;
        public Fail(int code, string detail = null, string body = null) : base(code + " " + detail)
        {
            Code = code;
            Detail = detail;
            Body = body;
        }
    }

    /// <summary>One request as the handlers see it.</summary>
    class Call
    {
        public string Base;
        public Match M;
        public NameValueCollection Q;
        public byte[] Body;
        public Login Login;
        public Company Company;
        JToken json;
        public JToken Json => json ?? (json = JToken.Parse(Encoding.UTF8.GetString(Body)));
        public string this[string group] => M.Groups[group].Value;
    }

    public class Server
    {
        readonly HttpListener listener = new HttpListener();
        readonly object gate = new object();
        readonly Api api;

        public Server(int port, string accountsFile, string dataFolder)
        {
            api = new Api(new Store(accountsFile, dataFolder));
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    ThreadPool.QueueUserWorkItem(_ => Handle(context));
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop() => listener.Close();

        void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            Reply reply;
            try
            {
                var body = new MemoryStream();
                request.InputStream.CopyTo(body);
                var call = new Call { Base = "http://" + request.Url.Authority, Q = request.QueryString, Body = body.ToArray() };
                var path = Uri.UnescapeDataString(request.Url.AbsolutePath).Trim().TrimEnd('/');
                var route = api.Routes.FirstOrDefault(r => r.Method == request.HttpMethod && (call.M = r.Pattern.Match(path)).Success);
                if (route == null) throw new Fail(404);
                lock (gate)
                {
                    if (route.Auth) Authenticate(call, request.Headers["Authorization"]);
                    var result = route.Handler(call);
                    reply = result as Reply ?? new Reply { Json = result };
                    if (request.HttpMethod != "GET") api.Store.Save();
                }
            }
            catch (Fail f)
            {
                reply = new Reply { Code = f.Code, Bytes = Encoding.UTF8.GetBytes(f.Body ?? "") };
                if (f.Detail != null) response.AddHeader("StatusDetail", f.Detail);
            }
            catch (Exception e)
            {
                reply = new Reply { Code = e is JsonException || e is FormatException ? 400 : 500, Bytes = Encoding.UTF8.GetBytes(e.Message) };
            }
            try
            {
                response.StatusCode = reply.Code;
                if (reply.Location != null) response.AddHeader("Location", reply.Location);
                var bytes = reply.Bytes;
                if (bytes == null && reply.Json != null)
                {
                    response.ContentType = "application/json; charset=utf-8";
                    bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply.Json));
                }
                bytes = bytes ?? new byte[0];
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
                response.Close();
            }
            catch (Exception)
            {
                response.Abort();
            }
        }

        /// <summary>
        /// Basic authentication: the password sent is the SHA-256 (hex) of the login's password.
        /// A company without a valid contract gets the 401 that tells so; a path naming another
        /// company than the caller's is refused.
        /// </summary>
        void Authenticate(Call call, string header)
        {
            string user = null, password = null;
            if (header != null && header.StartsWith("Basic "))
            {
                var pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6)));
                var colon = pair.IndexOf(':');
                if (colon > 0) { user = pair.Substring(0, colon); password = pair.Substring(colon + 1); }
            }
            foreach (var company in api.Store.S.Companies)
                foreach (var login in company.Logins)
                    if (string.Equals(login.Email, user, StringComparison.OrdinalIgnoreCase) && login.Password != null
                        && string.Equals(Sha256(login.Password), password, StringComparison.OrdinalIgnoreCase))
                    {
                        call.Login = login;
                        call.Company = company;
                    }
            if (call.Login == null) throw new Fail(401, body: "Unauthorized!");
            if (!call.Company.HasValidContract) throw new Fail(401, body: "Unauthorized!\nNo valid contract.");
            var c = call.M.Groups["c"];
            if (c.Success && !(Guid.TryParse(c.Value, out var uuid) && uuid == call.Company.Uuid)) throw new Fail(403, "NO_ACCESS");
        }

        public static string Sha256(string text)
        {
            using (var sha = SHA256.Create())
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
        }
    }
}
