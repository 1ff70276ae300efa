// Stand-in for the vendor's online-services server (NetworkHelper.SosUrl of PrilaDex.Lorvomex.Online.Services.Client):
// answers the client's JSON POSTs on http://127.0.0.1:PORT/ from the data it is started with, and serves each
// message's page. Usage: OnlineServicesServer PORT MESSAGES_DIR REGISTRATIONS_FILE DISPLAYS_FILE
//   MESSAGES_DIR: one message per ID.json ({Subject, StartDate, ExpiredDate, Timestamp}) with its page ID.html.
//   REGISTRATIONS_FILE: a JSON list of VAT registrations ({CountryCode, VatNumber, VatStatus, Valid, Name, Address,
//   CompanyType, Postcode, Street, City}; Valid: registered in VIES).
//   DISPLAYS_FILE: the displays reported, a line "hash id" each, loaded at the start and added to (made when missing).
// POST /communications  the messages in force (started, not expired) not yet displayed for the body's Hash
// POST /history         every started message, newest first
// POST /displayInfo     records that the message CommunicationId was displayed for HashInfo
// POST /checkNip/NIP    the VatStatus of the Polish registration NIP; NotRegistered when there is none
// POST /checkVies/CC/NUMBER, /checkViesDetail/CC/NUMBER  the VIES registration; Valid false when there is none
// GET  /messages/ID.html  the message's page
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace OnlineServicesServer
{
    class Message
    {
        public string CommunicationId { get; set; }
        public string Hyperlink { get; set; }
        public string Subject { get; set; }
        public DateTime ExpiredDate { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime Timestamp { get; set; }
    }

    class Registration
    {
        public string CountryCode { get; set; }
        public string VatNumber { get; set; }
        public string VatStatus { get; set; }
        public bool Valid { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string CompanyType { get; set; }
        public string Postcode { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
    }

    static class Program
    {
        static string prefix, messagesDir, displaysFile;
        static List<Registration> registrations;
        /// <summary>The displays reported: "hash id".</summary>
        static readonly HashSet<string> displays = new HashSet<string>();

        static int Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.Error.WriteLine("Usage: OnlineServicesServer PORT MESSAGES_DIR REGISTRATIONS_FILE DISPLAYS_FILE");
                return 2;
            }
            prefix = $"http://127.0.0.1:{args[0]}/";
            messagesDir = args[1];
            registrations = JsonConvert.DeserializeObject<List<Registration>>(File.ReadAllText(args[2]));
            displaysFile = args[3];
            if (File.Exists(displaysFile))
                displays.UnionWith(File.ReadAllLines(displaysFile));
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("OnlineServicesServer: listening on " + prefix);
            while (true)
            {
                var context = listener.GetContext();
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("OnlineServicesServer: " + e.Message);
                    Reply(context, 400, "text/plain", e.Message);
                }
            }
        }

        static void Answer(HttpListenerContext context)
        {
            string[] path = context.Request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            Console.WriteLine($"OnlineServicesServer: {context.Request.HttpMethod} {context.Request.Url.AbsolutePath}");
            if (context.Request.HttpMethod == "GET" && path.Length == 2 && path[0] == "messages" && File.Exists(Path.Combine(messagesDir, path[1])))
            {
                Reply(context, 200, "text/html; charset=utf-8", File.ReadAllText(Path.Combine(messagesDir, path[1])));
                return;
            }
            if (context.Request.HttpMethod != "POST")
            {
                Reply(context, 404, "text/plain", "not found");
                return;
            }
            var json = JObject.Parse(body);
            DateTime now = DateTime.Now;
            object answer;
            switch (path[0] + "/" + (path.Length - 1))
            {
                case "communications/0":
                    string hash = (string)json["Hash"];
                    answer = Messages().Where(m => m.StartDate <= now && (m.ExpiredDate == default(DateTime) || m.ExpiredDate >= now)
                                                   && !displays.Contains(hash + " " + m.CommunicationId)).OrderBy(m => m.StartDate).ToList();
                    break;
                case "history/0":
                    answer = Messages().Where(m => m.StartDate <= now).OrderByDescending(m => m.StartDate).ToList();
                    break;
                case "displayInfo/0":
                    string display = (string)json["HashInfo"] + " " + (string)json["CommunicationId"];
                    if (displays.Add(display))
                        File.AppendAllLines(displaysFile, new[] { display });
                    Console.WriteLine($"OnlineServicesServer: displayed {json["CommunicationId"]} for {json["HashInfo"]}");
                    answer = "";
                    break;
                case "checkNip/1":
                    answer = registrations.FirstOrDefault(r => r.CountryCode == "PL" && r.VatNumber == path[1])?.VatStatus ?? "NotRegistered";
                    break;
                case "checkVies/2":
                case "checkViesDetail/2":
                    var found = registrations.FirstOrDefault(r => r.Valid && string.Equals(r.CountryCode, path[1], StringComparison.OrdinalIgnoreCase) && r.VatNumber == path[2]);
                    var vies = JObject.FromObject(found ?? new Registration { CountryCode = path[1].ToUpperInvariant(), VatNumber = path[2] });
                    vies.Remove("VatStatus");
                    if (path[0] == "checkVies")
                        foreach (var detail in new[] { "CompanyType", "Postcode", "Street", "City" }) vies.Remove(detail);
                    answer = vies;
                    break;
                default:
                    Reply(context, 404, "text/plain", "not found");
                    return;
            }
            Reply(context, 200, "application/json; charset=utf-8", JsonConvert.SerializeObject(answer));
        }

        /// <summary>The messages of the folder, each with its id (the file name) and the address of its page.</summary>
        static IEnumerable<Message> Messages()
        {
            foreach (string file in Directory.GetFiles(messagesDir, "*.json"))
            {
                var message = JsonConvert.DeserializeObject<Message>(File.ReadAllText(file));
                message.CommunicationId = Path.GetFileNameWithoutExtension(file);
                message.Hyperlink = $"{prefix}messages/{Uri.EscapeDataString(message.CommunicationId)}.html";
                yield return message;
            }
        }

        static void Reply(HttpListenerContext context, int status, string type, string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            context.Response.StatusCode = status;
            context.Response.ContentType = type;
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write(data, 0, data.Length);
            context.Response.Close();
        }
    }
}
