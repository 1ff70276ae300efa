// Stand-in for the Ministry of Finance's JPK gateway that 033's SendManager sends files to (through
// SendService). The protocol is the project's own client's, written from what the sender needs:
//   JpkGateway.exe PORT DATA_FOLDER [PROCESSING_SECONDS]
// serves http://127.0.0.1:PORT/ until it is stopped:
//   POST /upload             the metadata of a file (XML: Metadane with KodFormularza, NIP, Plik/Nazwa,
//                            Rozmiar, SkrotSHA256), either inside an XML signature, checked with the
//                            certificate it carries, or carrying the taxpayer's authorisation data
//                            (DaneAutoryzujace, JPK_V7 only) -> ReferenceNumber and UploadUrl
//   PUT  /upload/REF/file    the file
//   POST /upload/REF/finish  checks the file against the metadata and that it is well-formed XML
//   GET  /status/REF         the upload's status with the receipt (UPO) once processed
// Every answer is JSON {Code, Description, Details, ...}; a code of 400 or more is also the HTTP status.
// Codes: 300 the upload not finished, 301 being processed (PROCESSING_SECONDS after the finish, 5 by
// default), 200 processed with the UPO naming the reference number; 400 a document that can't be
// read, 401 a signature or authorisation data refused, 404 an unknown reference number, 406 a file
// that is not well-formed XML, 409 a file unlike its metadata. DATA_FOLDER keeps each upload in a
// folder named by its reference number: metadata.xml, file.xml, status.json, upo.xml.
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using Newtonsoft.Json;

namespace JpkGateway
{
    public static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Usage: JpkGateway.exe PORT DATA_FOLDER [PROCESSING_SECONDS]");
                return 2;
            }
            new Gateway(int.Parse(args[0]), args[1], TimeSpan.FromSeconds(args.Length > 2 ? double.Parse(args[2]) : 5)).Start();
            Console.WriteLine("JPK gateway stand-in listening on http://127.0.0.1:" + args[0] + "/");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }

    /// <summary>An upload's status, as it is kept and answered.</summary>
    public class Reply
    {
        public int Code;
        public string Description, Details, ReferenceNumber, UploadUrl, Upo;
        public DateTime? ProcessedAt;

        public Reply(int code, string description, string details = null)
        {
            Code = code;
            Description = description;
            Details = details;
        }
    }

    public class Gateway
    {
        const string Podp = "http://e-deklaracje.mf.gov.pl/Repozytorium/Definicje/Podpis/";
        readonly HttpListener listener = new HttpListener();
        readonly string folder;
        readonly TimeSpan processing;

        public Gateway(int port, string folder, TimeSpan processing)
        {
            this.folder = folder;
            this.processing = processing;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            Directory.CreateDirectory(folder);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    ThreadPool.QueueUserWorkItem(_ => Answer(context));
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop() => listener.Close();

        void Answer(HttpListenerContext context)
        {
            Reply reply;
            try
            {
                var body = new MemoryStream();
                context.Request.InputStream.CopyTo(body);
                lock (listener)
                    reply = Handle(context.Request.HttpMethod, context.Request.Url.AbsolutePath.Trim('/').Split('/'), body.ToArray(), context.Request.Url.Authority);
            }
            catch (Exception e)
            {
                reply = new Reply(500, "Błąd bramki", e.Message);
            }
            byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply));
            context.Response.StatusCode = reply.Code >= 400 ? reply.Code : 200;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        Reply Handle(string method, string[] path, byte[] body, string authority)
        {
            if (method == "POST" && path.Length == 1 && path[0] == "upload")
                return Begin(body, authority);
            string upload = path.Length > 1 && Regex.IsMatch(path[1], "^[0-9a-f]{32}$") ? Path.Combine(folder, path[1]) : null;
            if (upload == null || !Directory.Exists(upload))
                return new Reply(404, "Nieznany numer referencyjny");
            if (method == "PUT" && path.Length == 3 && path[0] == "upload" && path[2] == "file")
            {
                File.WriteAllBytes(Path.Combine(upload, "file.xml"), body);
                return Read(upload);
            }
            if (method == "POST" && path.Length == 3 && path[0] == "upload" && path[2] == "finish")
                return Finish(upload);
            if (method == "GET" && path.Length == 2 && path[0] == "status")
                return Status(upload, path[1]);
            return new Reply(404, "Nieznane wywołanie");
        }

        /// <summary>Starts an upload: the metadata checked and kept under a new reference number.</summary>
        Reply Begin(byte[] body, string authority)
        {
            var document = new XmlDocument { PreserveWhitespace = true };
            try
            {
                document.Load(new MemoryStream(body));
            }
            catch (XmlException e)
            {
                return new Reply(400, "Dokument inicjujący nie jest poprawnym dokumentem XML", e.Message);
            }
            string refusal = Check(document, out XmlElement metadata);
            if (refusal != null)
                return new Reply(401, "Dokument inicjujący odrzucony", refusal);
            if (metadata == null || string.IsNullOrEmpty(metadata["Plik"]?["Nazwa"]?.InnerText) || !long.TryParse(metadata["Plik"]["Rozmiar"]?.InnerText, out _)
                || string.IsNullOrEmpty(metadata["Plik"]["SkrotSHA256"]?.InnerText))
                return new Reply(400, "Dokument inicjujący nie opisuje pliku");
            string reference = Guid.NewGuid().ToString("N"), upload = Path.Combine(folder, reference);
            Directory.CreateDirectory(upload);
            File.WriteAllBytes(Path.Combine(upload, "metadata.xml"), body);
            Reply reply = Save(upload, new Reply(300, "Przesyłanie pliku nie zostało zakończone"));
            reply.ReferenceNumber = reference;
            reply.UploadUrl = "http://" + authority + "/upload/" + reference + "/file";
            return reply;
        }

        /// <summary>
        /// The metadata of a start document and null, or why it is refused: a signature that does not
        /// verify with its certificate, or authorisation data missing, incomplete, for another
        /// taxpayer or for a form other than JPK_V7.
        /// </summary>
        static string Check(XmlDocument document, out XmlElement metadata)
        {
            XmlElement root = document.DocumentElement;
            var names = new XmlNamespaceManager(document.NameTable);
            names.AddNamespace("ds", SignedXml.XmlDsigNamespaceUrl);
            if (root.LocalName == "Signature" && root.NamespaceURI == SignedXml.XmlDsigNamespaceUrl)
            {
                metadata = root.SelectSingleNode("ds:Object/Metadane", names) as XmlElement;
                var signature = new SignedXml(document);
                signature.LoadXml(root);
                return signature.CheckSignature() ? null : "Podpis dokumentu jest nieprawidłowy";
            }
            metadata = root.LocalName == "Metadane" ? root : null;
            XmlElement data = root["DaneAutoryzujace", Podp];
            if (data == null)
                return "Dokument nie jest podpisany ani nie zawiera danych autoryzujących";
            if (metadata?["KodFormularza"]?.GetAttribute("kodSystemowy").StartsWith("JPK_V7") != true)
                return "Danymi autoryzującymi można podpisać tylko JPK_V7";
            string nip = data["NIP", Podp]?.InnerText;
            if (nip != null && nip != metadata["NIP"]?.InnerText)
                return "NIP danych autoryzujących nie jest NIP-em podatnika";
            foreach (string name in new[] { nip == null ? "PESEL" : "NIP", "ImiePierwsze", "Nazwisko", "DataUrodzenia", "Kwota" })
                if (string.IsNullOrWhiteSpace(data[name, Podp]?.InnerText))
                    return "Dane autoryzujące są niepełne";
            return null;
        }

        static XmlElement Metadata(string upload)
        {
            var document = new XmlDocument { PreserveWhitespace = true };
            document.Load(Path.Combine(upload, "metadata.xml"));
            return (XmlElement)document.SelectSingleNode("//Metadane");
        }

        /// <summary>Finishes an upload: the file checked against its metadata and for well-formedness, then processed.</summary>
        Reply Finish(string upload)
        {
            string file = Path.Combine(upload, "file.xml");
            if (!File.Exists(file))
                return Read(upload);
            XmlElement metadata = Metadata(upload)["Plik"];
            byte[] bytes = File.ReadAllBytes(file);
            using (SHA256 sha = SHA256.Create())
                if (bytes.Length != long.Parse(metadata["Rozmiar"].InnerText) || Convert.ToBase64String(sha.ComputeHash(bytes)) != metadata["SkrotSHA256"].InnerText)
                    return Save(upload, new Reply(409, "Plik nie zgadza się z metadanymi", "Rozmiar lub skrót SHA-256 pliku jest inny niż w metadanych"));
            try
            {
                using (XmlReader reader = XmlReader.Create(new MemoryStream(bytes), new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }))
                    while (reader.Read()) { }
            }
            catch (XmlException e)
            {
                return Save(upload, new Reply(406, "Plik nie jest poprawnym dokumentem XML", e.Message));
            }
            return Save(upload, new Reply(301, "Plik w trakcie przetwarzania") { ProcessedAt = DateTime.UtcNow + processing });
        }

        /// <summary>The upload's status; a file whose processing time has passed gets its receipt.</summary>
        Reply Status(string upload, string reference)
        {
            Reply status = Read(upload);
            if (status.Code == 301 && DateTime.UtcNow >= status.ProcessedAt)
            {
                XmlElement metadata = Metadata(upload);
                new XElement("Potwierdzenie",
                    new XElement("NumerReferencyjny", reference),
                    new XElement("NazwaPliku", metadata["Plik"]["Nazwa"].InnerText),
                    new XElement("KodFormularza", new XAttribute("kodSystemowy", metadata["KodFormularza"]?.GetAttribute("kodSystemowy") ?? ""), metadata["KodFormularza"]?.InnerText),
                    new XElement("NIP", metadata["NIP"]?.InnerText),
                    new XElement("SkrotDokumentu", metadata["Plik"]["SkrotSHA256"].InnerText),
                    new XElement("DataPrzyjecia", DateTime.Now.ToString("s"))).Save(Path.Combine(upload, "upo.xml"));
                status = Save(upload, new Reply(200, "Przetwarzanie dokumentu zakończone poprawnie, pobierz UPO"));
            }
            if (status.Code == 200)
                status.Upo = File.ReadAllText(Path.Combine(upload, "upo.xml"));
            return status;
        }

        static Reply Read(string upload) => JsonConvert.DeserializeObject<Reply>(File.ReadAllText(Path.Combine(upload, "status.json")));

        static Reply Save(string upload, Reply status)
        {
            File.WriteAllText(Path.Combine(upload, "status.json"), JsonConvert.SerializeObject(status));
            return status;
        }
    }
}
