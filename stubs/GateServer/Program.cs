// Stand-in for the tax office's e-declaration gateway: the SOAP service that 016's GateService calls
// (sendDocument, sendUnsignDocument, requestUPO), written from the client's calls.
//   GateServer.exe PORT DATA_FOLDER
// serves http://127.0.0.1:PORT/ until it is stopped. Each document sent is kept in DATA_FOLDER as
// REFID.xml under a new reference number and answered with status 301 (processing); the first status
// request after that answers 301 too, later ones 200 with a UPO naming the reference number, the time
// the document arrived and its digest. A document that is not well-formed XML gets status 400, an
// unknown reference number 404 (gateway statuses in the SOAP answer; a request that is no SOAP call
// gets a SOAP fault).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;

namespace GateServer
{
    public static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("Usage: GateServer.exe PORT DATA_FOLDER");
                return 2;
            }
            new Server(int.Parse(args[0]), args[1]).Start();
            Console.WriteLine("Gateway stand-in listening on http://127.0.0.1:" + args[0] + "/");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }

    public class Server
    {
        const string Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        class Document
        {
            public DateTime Arrived;
            public bool WellFormed;
            public bool Asked;
            public string Digest;
        }

        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<string, Document> documents = new Dictionary<string, Document>();
        readonly string folder;

        public Server(int port, string dataFolder)
        {
            folder = dataFolder;
            Directory.CreateDirectory(folder);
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
                    catch { return; }
                    ThreadPool.QueueUserWorkItem(_ => Handle(context));
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop() => listener.Close();

        void Handle(HttpListenerContext context)
        {
            var answer = new MemoryStream();
            var xml = XmlWriter.Create(answer, new XmlWriterSettings { Encoding = new UTF8Encoding(false) });
            xml.WriteStartElement("soap", "Envelope", Soap);
            xml.WriteStartElement("soap", "Body", Soap);
            try
            {
                var request = new XmlDocument();
                request.Load(context.Request.InputStream);
                XmlElement call = null;
                foreach (XmlNode node in request.DocumentElement?["Body", Soap]?.ChildNodes ?? throw new FormatException("No SOAP body."))
                    call = call ?? node as XmlElement;
                string operation = call?.LocalName;
                Func<string, string> field = name => call.GetElementsByTagName(name, call.NamespaceURI).Count > 0 ? call.GetElementsByTagName(name, call.NamespaceURI)[0].InnerText : null;
                string[] reply;
                lock (documents)
                {
                    // Both send operations take this same path: no signature is looked for or
                    // checked, and the content is only tested for being well-formed XML. The
                    // gateway this imitates checks the signature of a document sent with
                    // sendDocument.
                    if (operation == "sendDocument" || operation == "sendUnsignDocument")
                        reply = Send(Convert.FromBase64String(field("document") ?? ""));
                    else if (operation == "requestUPO")
                        reply = Status(field("refId") ?? "");
                    else
                        throw new FormatException("Unknown operation " + operation + ".");
                }
                xml.WriteStartElement(operation + "Response", call.NamespaceURI);
                xml.WriteElementString(operation == "requestUPO" ? "upo" : "refId", call.NamespaceURI, reply[0]);
                xml.WriteElementString("status", call.NamespaceURI, reply[1]);
                xml.WriteElementString("statusOpis", call.NamespaceURI, reply[2]);
                xml.WriteEndElement();
            }
            catch (Exception e) when (e is XmlException || e is FormatException)
            {
                context.Response.StatusCode = 500;
                xml.WriteStartElement("soap", "Fault", Soap);
                xml.WriteElementString("faultcode", "soap:Client");
                xml.WriteElementString("faultstring", e.Message);
                xml.WriteEndElement();
            }
            xml.WriteEndDocument();
            xml.Flush();
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(answer.ToArray(), 0, (int)answer.Length);
            context.Response.Close();
        }

        /// <summary>Keeps the document under a new reference number: refId, status, description.</summary>
        string[] Send(byte[] data)
        {
            string refId = Guid.NewGuid().ToString("N");
            File.WriteAllBytes(Path.Combine(folder, refId + ".xml"), data);
            var document = new Document { Arrived = DateTime.Now, WellFormed = true, Digest = Convert.ToBase64String(SHA256.Create().ComputeHash(data)) };
            try { new XmlDocument().Load(new MemoryStream(data)); }
            catch (XmlException) { document.WellFormed = false; }
            documents[refId] = document;
            return new[] { refId }.Concat(Processing(document)).ToArray();
        }

        /// <summary>The document's state: UPO, status, description.</summary>
        string[] Status(string refId)
        {
            if (!documents.TryGetValue(refId, out Document document))
                return new[] { "", "404", "Nieznany numer referencyjny " + refId + "." };
            if (!document.WellFormed || !document.Asked)
            {
                document.Asked = true;
                return new[] { "" }.Concat(Processing(document)).ToArray();
            }
            var upo = new StringWriter();
            using (var xml = XmlWriter.Create(upo, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                xml.WriteStartElement("Potwierdzenie");
                xml.WriteElementString("NumerReferencyjny", refId);
                xml.WriteElementString("DataWplyniecia", document.Arrived.ToString("yyyy-MM-ddTHH:mm:ss"));
                xml.WriteElementString("SkrotDokumentu", document.Digest);
                xml.WriteEndElement();
            }
            return new[] { upo.ToString(), "200", "Przetwarzanie dokumentu zakończone poprawnie, pobierz UPO." };
        }

        static string[] Processing(Document document) => document.WellFormed
            ? new[] { "301", "Dokument w trakcie przetwarzania, sprawdź wynik następnej weryfikacji dokumentu." }
            : new[] { "400", "Dokument nie jest poprawnym dokumentem XML." };
    }
}
