/*
 * Checks that eSender sends declarations and fetches their UPO from a local gateway server, and
 * that the Sender entry points stop at the licence check. Each test instance starts its own server
 * on a free loopback port, with its own temporary folder. The gateUrl setting points at that
 * server while the instance lives, and Dispose puts the old value back. Because the setting and
 * the ShowDeclaration event are static, the constructor and Dispose must bracket every test. The
 * confirming handler lets Signed() sign without opening a dialog. Extra HttpListeners on sub-paths
 * of the same port act as a busy gateway and as an authenticating proxy.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using PrilaDex.EDK.Definition;
using PrilaDex.EDK.Service.Send;
using PrilaDex.EDK.Service.Signature;
using PrilaDex.JPK.ApplicationLayer.Domain;
using Xunit;
using static PrilaDex.Tests.EDKCryptoTests;

namespace PrilaDex.Tests
{
    /// <summary>
    /// Sending runs behind the licence check (Sender.Initialize → eDeklaracjeActivation), which the stand-in
    /// refuses; past the check, these tests call eSender as Sender.SendDeclaration and ReceiveUPO do, against
    /// the gateway stand-in (stubs/GateServer) on a free port that gateUrl points at.
    /// </summary>
    [Collection("SoftHSM2 token")]
    public class EDKServiceSendTests : IDisposable
    {
        /// <summary>
        /// Token from the shared collection fixture; Signed() uses it to make the PFX certificate.
        /// </summary>
        readonly SoftHsmToken card;
        /// <summary>
        /// A GUID-named folder keeps each instance's received documents apart, because the server
        /// stores every accepted document here by reference number.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "gate-" + Guid.NewGuid().ToString("N"));
        readonly GateServer.Server server;
        readonly string url, gateUrl;

        public EDKServiceSendTests(SoftHsmToken card)
        {
            this.card = card;
            // Port 0 makes the OS pick a free port, and the probe is stopped at once so the
            // gateway server can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            url = "http://127.0.0.1:" + port + "/";
            server = new GateServer.Server(port, folder);
            server.Start();
            // The old value is saved so Dispose can restore it, since Settings is static and the
            // change reaches every later Sender or eSender call in the process.
            gateUrl = (string)Settings["gateUrl"];
            Settings["gateUrl"] = url;
            // Always confirms, so eSignature.Sign goes ahead without showing the declaration
            // viewer.
            eSignature.ShowDeclaration += (object sender, IDokument d, out bool seen) => seen = true;
        }

        public void Dispose()
        {
            // Restores the setting and clears the handler before stopping the server, then deletes
            // the folder recursively with whatever the server wrote.
            Settings["gateUrl"] = gateUrl;
            eSignature.ClearShowDeclarationEvent();
            server.Stop();
            Directory.Delete(folder, true);
        }

        /// <summary>016's Properties.Settings.Default, as the program's config fills it.</summary>
        static SettingsBase Settings => (SettingsBase)typeof(Sender).Assembly.GetType("PrilaDex.EDK.Service.Send.Properties.Settings").GetProperty("Default").GetValue(null);

        /// <summary>
        /// Signs the shared declaration with a PFX certificate made on the token, and asserts
        /// success so that a signing failure fails the test here rather than later as a send error.
        /// </summary>
        ISigDok Signed()
        {
            var signature = new eSignature();
            Assert.True(signature.Sign(new SDokument(EDKServiceSignatureTests.Declaration), new SCert(EDKServiceSignatureTests.Pfx(card))).Success);
            return signature.SigXMLDok;
        }

        /// <summary>
        /// Fails unless the result is an SResult, and returns it typed so OperationsState can be
        /// read.
        /// </summary>
        static SResult Sent(IResult result) => Assert.IsType<SResult>(result);

        [Fact]
        public void SendingAndReceiving_StopAtTheLicenceRefusal()
        {
            // Both calls pass through the licence check first, so neither reaches the gateway.
            IResult sent = Sender.SendDeclaration(new SSigDok(Encoding.UTF8.GetBytes(EDKServiceSignatureTests.Declaration)), out IRefId refId);
            IResult upo = Sender.ReceiveUPO(new SRefId("0123"), out IUPO received);

            Assert.True(sent.Error);
            Assert.Null(refId);
            Assert.True(upo.Error);
            Assert.Null(received);
            // An empty folder shows that no document reached the server.
            Assert.Empty(Directory.GetFiles(folder));
        }

        [Fact]
        public void SignedAndAuthorisationDataDocuments_GoByTheirOperations_AndEachGetsANewReferenceNumber()
        {
            ISigDok signed = Signed();
            var withData = new eSignature();
            Assert.True(withData.Sign(new SDokument(EDKServiceSignatureTests.Declaration), new SAutorizationData(IdentifierType.NIP, "5260000005", "Jan", "Kowalski", new DateTime(1980, 3, 7), 100)).Success);

            // The signed document goes by Send, and the one signed with authorisation data goes by
            // SendUnsign.
            var first = new eSender(signed);
            SResult result = Sent(first.Send());
            var second = new eSender(withData.SigXMLDok);
            SResult unsigned = Sent(second.SendUnsign());

            Assert.True(result.Success, result.ToString());
            // 301 is the state the gateway reports for a document it accepted and is still
            // processing.
            Assert.Equal(301, result.OperationsState);
            Assert.Equal(301, unsigned.OperationsState);
            Assert.NotEqual(first.RefId.StringRefId, second.RefId.StringRefId);
            // The server stores the request body as <reference number>.xml, and the signed bytes
            // must arrive unchanged.
            Assert.Equal(signed.SignedDocumentData, File.ReadAllBytes(Path.Combine(folder, first.RefId.StringRefId + ".xml")));
            Assert.Contains("DaneAutoryzujace", File.ReadAllText(Path.Combine(folder, second.RefId.StringRefId + ".xml")));
        }

        [Fact]
        public void Status_IsProcessingFirst_Then200WithTheUpoNamingTheReferenceNumberAndArrival()
        {
            // Taken one second early, so an arrival time stored with whole-second precision still
            // falls in the range.
            DateTime before = DateTime.Now.AddSeconds(-1);
            var sender = new eSender(Signed());
            Sent(sender.Send());
            IRefId refId = sender.RefId;

            // Each status query uses a new eSender built from the same reference number; the
            // server answers the first query with 301 and an empty UPO, and a later one with 200
            // and the UPO.
            var processing = new eSender(refId);
            SResult first = Sent(processing.GetUPO());
            var done = new eSender(refId);
            SResult second = Sent(done.GetUPO());

            Assert.Equal(301, first.OperationsState);
            Assert.Equal("", processing.UPO.StringUPO);
            Assert.Equal(200, second.OperationsState);
            var upo = new XmlDocument();
            upo.LoadXml(done.UPO.StringUPO);
            Assert.Equal(refId.StringRefId, upo.GetElementsByTagName("NumerReferencyjny")[0].InnerText);
            // The "*" namespace wildcard finds DataWplyniecia whatever namespace the UPO gives it.
            DateTime arrived = DateTime.Parse(upo.GetElementsByTagName("DataWplyniecia", "*")[0].InnerText);
            Assert.InRange(arrived, before, DateTime.Now);
        }

        [Fact]
        public void ADocumentThatIsNotWellFormed_IsRejectedWith4xx_AndAnUnknownReferenceNumberToo()
        {
            // Naglowek is never closed, so the body is not well-formed XML.
            var sender = new eSender(new SSigDok(Encoding.UTF8.GetBytes("<Deklaracja><Naglowek></Deklaracja>")));
            SResult sent = Sent(sender.Send());
            // The rejected document still gets a reference number, and a status query on it
            // returns the rejection message.
            SResult status = Sent(new eSender(sender.RefId).GetUPO());
            SResult unknown = Sent(new eSender(new SRefId("0123")).GetUPO());

            Assert.InRange(sent.OperationsState, 400, 499);
            Assert.InRange(status.OperationsState, 400, 499);
            Assert.Equal("Dokument nie jest poprawnym dokumentem XML.", status.Message);
            Assert.InRange(unknown.OperationsState, 400, 499);
            // An empty reference number only has to give Error; no status code is checked.
            Assert.True(new eSender(new SRefId("")).GetUPO().Error);
        }

        [Fact]
        public void AGatewayErrorOtherThan407_EndsTheSend_WithoutAnotherTry()
        {
            var gate = new HttpListener();
            // Shares the server's port under a longer prefix, so only requests to busy/ come here.
            gate.Prefixes.Add(url + "busy/");
            gate.Start();
            int calls = 0;
            AsyncCallback answer = null;
            // Answers 503; after three requests it stops listening, so a sender that kept trying meets a refused connection.
            answer = r => { var c = gate.EndGetContext(r); bool more = ++calls < 3; c.Response.StatusCode = 503; c.Response.Close(); if (more) gate.BeginGetContext(answer, null); else gate.Stop(); };
            gate.BeginGetContext(answer, null);
            // Dispose restores the original address, so leaving this value set is harmless.
            Settings["gateUrl"] = url + "busy/";
            try
            {
                SResult sent = Sent(new eSender(Signed()).Send());

                Assert.True(sent.Error);
                // One call shows the 503 ended the send without a second request.
                Assert.Equal(1, calls);
            }
            finally
            {
                // Closing is still needed when fewer than three requests arrived and the listener
                // is still running.
                gate.Close();
            }
        }

        [Fact]
        public void Sender_StartsAtTheTestGate_AtTheAddressInTheSettings_AndChangesNoGateWithoutALicence()
        {
            // A fresh program: its settings give gateUrl before Sender is first used.
            AppDomain program = AppDomain.CreateDomain("program", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // Data crosses into the new domain only through SetData and GetData, because the
                // static callback runs there with that domain's own statics.
                program.SetData("gateUrl", url);
                program.DoCallBack(StartSender);
                // Expected text: gate 1 as the test gate, at url; then setting GateOfficialJpk
                // errors, and both the gate and the address stay unchanged.
                Assert.Equal("1 True " + url + " | True GateTest " + url, program.GetData("seen"));
            }
            finally
            {
                // Unloading discards the new domain's Sender and Settings state, so nothing
                // carries over to other tests.
                AppDomain.Unload(program);
            }
        }

        static void StartSender()
        {
            AppDomain domain = AppDomain.CurrentDomain;
            Settings["gateUrl"] = domain.GetData("gateUrl");
            // Read before any gate change, to capture the state Sender starts with.
            string start = (int)Sender.Gate + " " + Sender.IsTestGate + " " + Settings["gateUrl"];
            IResult production = Sender.SetGateServiceURI(GateType.GateOfficialJpk);
            domain.SetData("seen", start + " | " + production.Error + " " + Sender.Gate + " " + Settings["gateUrl"]);
        }

        [Fact]
        public void AProxyAsking407_GetsTheLoginOnce_ForEachScheme_AndTheUserNameIsKeptInTheSettings()
        {
            // Answers one request with 407 and a Basic challenge; it exists only to produce a real
            // WebException that carries a 407 response.
            var proxy = new HttpListener();
            proxy.Prefixes.Add(url + "proxy/");
            proxy.Start();
            proxy.BeginGetContext(r => { var c = proxy.EndGetContext(r); c.Response.StatusCode = 407; c.Response.AddHeader("Proxy-Authenticate", "Basic realm=\"proxy\""); c.Response.Close(); }, null);
            WebException refused = Assert.Throws<WebException>(() => WebRequest.Create(url + "proxy/").GetResponse());
            var unexpected = new List<string>();
            try
            {
                // The handler fills the login form's user and password boxes and presses OK; any
                // other form lands in unexpected, which must stay empty.
                CredentialCache cache = WithDialogs(() => eSender.GetCreditalsExc(refused), form =>
                {
                    All(form).Single(c => c.Name == "textUzytkownik").Text = @"FIRMA\jan";
                    All(form).Single(c => c.Name == "textHaslo").Text = "tajne";
                    ClickOK(form);
                }, unexpected, f => f is NetAuthenticateForm);

                Assert.Empty(unexpected);
                foreach (string scheme in new[] { "Basic", "NTLM", "Digest", "Kerberos", "Negotiate" })
                {
                    NetworkCredential credential = cache.GetCredential(new Uri(url + "proxy/"), scheme);
                    Assert.Equal("jan|tajne|FIRMA", credential.UserName + "|" + credential.Password + "|" + credential.Domain);
                }
                // Only the user name, as typed with its domain, is kept in the settings; the
                // password is not checked there.
                Assert.Equal(@"FIRMA\jan", Settings["netAutUserName"]);
                // A second 407 asks again, with the login entered kept in the form, so a refused one can be corrected.
                string asked = null;
                // The second prompt is only read and confirmed, so the user name it returns comes
                // from the text that was prefilled.
                Assert.Equal("jan", WithDialogs(() => eSender.GetCreditalsExc(refused), form => { asked = All(form).Single(c => c.Name == "textUzytkownik").Text; ClickOK(form); }, unexpected, f => f is NetAuthenticateForm).GetCredential(new Uri(url + "proxy/"), "Basic").UserName);
                Assert.Equal(@"FIRMA\jan", asked);
                Assert.Empty(unexpected);
            }
            finally
            {
                proxy.Close();
            }
        }
    }
}
