/*
 * Checks eSignature signing of a VAT-7 declaration, mostly through its XML output. With a PFX
 * certificate the result is an enveloping XAdES signature, which SignedXml verifies and XPath then
 * inspects. A card certificate signs after a PIN dialog, and authorisation data is added to the
 * declaration as DaneAutoryzujace. Every instance subscribes Confirm to the static ShowDeclaration
 * event and records each declaration shown in seen. Dispose clears the event so the next test
 * starts with no handler. The refusal cases cover the licence check, a missing certificate, a
 * missing handler and a declined confirmation.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Windows.Forms;
using System.Xml;
using PrilaDex.EDK.Definition;
using PrilaDex.EDK.Service.Signature;
using Xunit;
using static PrilaDex.Tests.EDKCryptoTests;

namespace PrilaDex.Tests
{
    /// <summary>
    /// Signing runs behind the licence check (Signer → eDeklaracjeActivation), which the stand-in
    /// refuses; past the check, these tests call eSignature as Signer.SignDeclaration does.
    /// </summary>
    [Collection("SoftHSM2 token")]
    public class EDKServiceSignatureTests : IDisposable
    {
        /// <summary>
        /// Internal so the send tests sign the same declaration; the NIP inside it is read back by
        /// XPath after signing.
        /// </summary>
        internal const string Declaration = "<Deklaracja xmlns=\"http://crd.gov.pl/wzor/2023/12/29/13064/\"><Naglowek><KodFormularza kodSystemowy=\"VAT-7 (23)\">VAT-7</KodFormularza></Naglowek><Podmiot1><NIP>5260000005</NIP></Podmiot1></Deklaracja>";
        const string DS = "http://www.w3.org/2000/09/xmldsig#", XADES = "http://uri.etsi.org/01903/v1.3.2#", PODP = "http://e-deklaracje.mf.gov.pl/Repozytorium/Definicje/Podpis/";
        readonly SoftHsmToken card;
        /// <summary>
        /// Each declaration passed to the confirmation handler; it stays empty when signing stops
        /// before the confirmation step.
        /// </summary>
        readonly List<IDokument> seen = new List<IDokument>();
        readonly SDokument dokument = new SDokument(Declaration) { Path = "VAT-7.xml" };

        public EDKServiceSignatureTests(SoftHsmToken card)
        {
            this.card = card;
            // The event is static, so this handler reaches every eSignature until Dispose clears
            // it.
            eSignature.ShowDeclaration += Confirm;
        }

        void Confirm(object sender, IDokument declaration, out bool iHaveSeenDeclaration)
        {
            seen.Add(declaration);
            iHaveSeenDeclaration = true;
        }

        public void Dispose() => eSignature.ClearShowDeclarationEvent();

        X509Certificate2 Pfx() => Pfx(card);

        /// <summary>
        /// Reads the PFX file that MakePfx writes for this token and opens it with PfxPassword; it
        /// is internal static so the send tests can sign as well.
        /// </summary>
        internal static X509Certificate2 Pfx(SoftHsmToken card) => new X509Certificate2(File.ReadAllBytes(EDKServiceCertificateTests.MakePfx(card, "Podpis")), EDKServiceCertificateTests.PfxPassword);

        /// <summary>Checks the signature with the certificate and returns the signed document.</summary>
        static XmlDocument Verified(ISigDok signed, X509Certificate2 certificate)
        {
            // Whitespace must be preserved, because reformatting changes the canonical bytes and
            // the digests would no longer match.
            var xml = new XmlDocument { PreserveWhitespace = true };
            xml.Load(new MemoryStream(signed.SignedDocumentData));
            var signedXml = new SignedXml(xml);
            signedXml.LoadXml(xml.DocumentElement);
            // The true argument checks only the signature against the certificate's key and skips
            // chain validation.
            Assert.True(signedXml.CheckSignature(certificate, true));
            return xml;
        }

        static XmlNamespaceManager Names(XmlDocument xml)
        {
            var names = new XmlNamespaceManager(xml.NameTable);
            names.AddNamespace("ds", DS);
            names.AddNamespace("xades", XADES);
            names.AddNamespace("podp", PODP);
            // XPath 1.0 has no default namespace, so the declaration's namespace needs the d
            // prefix.
            names.AddNamespace("d", "http://crd.gov.pl/wzor/2023/12/29/13064/");
            return names;
        }

        [Fact]
        public void SignDeclaration_IsRefusedByTheLicenceCheck()
        {
            // The licence check refuses before any confirmation, so seen stays empty and no signed
            // document comes out.
            IResult result = Signer.SignDeclaration(dokument, new SCert(Pfx()), out ISigDok sigDok);

            Assert.True(result.Error);
            Assert.Null(sigDok);
            Assert.Empty(seen);
            Assert.True(SignatureService.GetElectronicSignature(out ICert cert).Error);
            Assert.Null(cert);
        }

        [Fact]
        public void Sign_WithAPfxCertificate_GivesAnEnvelopingXadesSignatureThatVerifies()
        {
            X509Certificate2 certificate = Pfx();
            var signature = new eSignature();

            IResult result = signature.Sign(dokument, new SCert(certificate));

            Assert.True(result.Success, result.ToString());
            Assert.Equal(Declaration, Assert.Single(seen).Dokument);
            XmlDocument xml = Verified(signature.SigXMLDok, certificate);
            XmlNamespaceManager ns = Names(xml);
            // The declaration sits inside the signature, in ds:Object with Id Dokument, which
            // makes the signature enveloping.
            Assert.Equal("5260000005", xml.SelectSingleNode("/ds:Signature/ds:Object[@Id='Dokument']/d:Deklaracja/d:Podmiot1/d:NIP", ns).InnerText);
            // QualifyingProperties must target the root Signature element's Id.
            Assert.Equal("#" + xml.DocumentElement.GetAttribute("Id"), xml.SelectSingleNode("//xades:QualifyingProperties/@Target", ns).Value);
            Assert.Equal("http://uri.etsi.org/01903#SignedProperties", xml.SelectSingleNode("//ds:Reference[@URI='#SignedProperties']/@Type", ns).Value);
            XmlNode cert = xml.SelectSingleNode("//xades:SignedProperties[@Id='SignedProperties']/xades:SignedSignatureProperties/xades:SigningCertificate/xades:Cert", ns);
            // CertDigest holds the SHA-256 of the certificate's DER bytes, in Base64.
            Assert.Equal(Convert.ToBase64String(SHA256.Create().ComputeHash(certificate.RawData)), cert.SelectSingleNode("xades:CertDigest/ds:DigestValue", ns).InnerText);
            Assert.Equal(certificate.Issuer, cert.SelectSingleNode("xades:IssuerSerial/ds:X509IssuerName", ns).InnerText);
            // SerialNumber is hex text, and the leading "0" keeps the parse positive: "80" alone
            // parses as -128, while "080" gives 128, the decimal that X509SerialNumber holds.
            Assert.Equal(BigInteger.Parse("0" + certificate.SerialNumber, NumberStyles.HexNumber).ToString(), cert.SelectSingleNode("xades:IssuerSerial/ds:X509SerialNumber", ns).InnerText);
        }

        [Fact]
        public void Sign_WithACardCertificate_SignsOnTheCardWithThePinEntered()
        {
            var signature = new eSignature();
            var unexpected = new List<string>();

            IResult result = WithDialogs(() => signature.Sign(dokument, new SCert(card.CardCertificate())), form =>
            {
                // The PIN dialog has a single TextBox, which receives the token PIN.
                All(form).OfType<TextBox>().Single().Text = SoftHsmToken.Pin;
                ClickOK(form);
            }, unexpected);

            Assert.Empty(unexpected);
            Assert.True(result.Success, result.ToString());
            // Checked against the token's certificate, so the key on the card made the signature.
            Verified(signature.SigXMLDok, card.Certificate);
        }

        [Fact]
        public void Sign_WithAuthorisationData_AppendsDaneAutoryzujace()
        {
            // 1234.5 must come out as "1234.50", and the birth date as yyyy-MM-dd.
            var data = new SAutorizationData(IdentifierType.PESEL, "80030712345", "Jan", "Kowalski", new DateTime(1980, 3, 7), 1234.5);
            var signature = new eSignature();

            IResult result = signature.Sign(dokument, data);

            Assert.True(result.Success, result.ToString());
            Assert.Single(seen);
            var xml = new XmlDocument();
            xml.Load(new MemoryStream(signature.SigXMLDok.SignedDocumentData));
            // DaneAutoryzujace is added as a child of the root Deklaracja in the podp namespace,
            // and no XML signature is made.
            XmlNode dane = xml.SelectSingleNode("/d:Deklaracja/podp:DaneAutoryzujace", Names(xml));
            Assert.Equal(new[] { "PESEL=80030712345", "ImiePierwsze=Jan", "Nazwisko=Kowalski", "DataUrodzenia=1980-03-07", "Kwota=1234.50" },
                dane.ChildNodes.Cast<XmlNode>().Select(n => n.LocalName + "=" + n.InnerText));
        }

        [Fact]
        public void Sign_IsRefusedWithoutACertificate_OrWhenTheDeclarationIsNotConfirmed()
        {
            // The cast picks the certificate overload of Sign.
            IResult none = new eSignature().Sign(dokument, (ICert)null);
            Assert.True(none.Error);
            Assert.Equal("Nie wybrano certyfikatu.", none.Message);

            // The certificate form gives an empty SCert when it is cancelled.
            Assert.True(new eSignature().Sign(dokument, new SCert(null)).Error);
            Assert.Empty(seen);

            // With no handler subscribed, signing fails with
            // NoShowDeclarationEventHandlingException.
            eSignature.ClearShowDeclarationEvent();
            var signature = new eSignature();
            Assert.IsType<NoShowDeclarationEventHandlingException>(Assert.Single(signature.Sign(dokument, new SCert(Pfx())).Exceptions));
            // A handler that declines makes signing fail with a cancel exception and leaves
            // SigXMLDok null.
            eSignature.ShowDeclaration += (object sender, IDokument d, out bool ok) => ok = false;
            IResult declined = signature.Sign(dokument, new SCert(Pfx()));
            Assert.IsType<eDeklaracjeCancelOperException>(Assert.Single(declined.Exceptions));
            Assert.Null(signature.SigXMLDok);
        }

        [Fact]
        public void ShowDeclarationDefault_OpensTheViewer_AndOkConfirms()
        {
            string text = null;
            var unexpected = new List<string>();
            bool iHaveSeen = false;
            // The lambda returns 0 only to give the call a result; the viewer's text box must show
            // the declaration unchanged.
            WithDialogs(() => { eSignature.ShowDeclarationDefault(null, dokument, out iHaveSeen); return 0; }, form =>
            {
                text = All(form).OfType<TextBox>().Single().Text;
                ClickOK(form);
            }, unexpected, f => f is ViewSignDataForm);

            Assert.Empty(unexpected);
            Assert.True(iHaveSeen);
            Assert.Equal(Declaration, text);
        }
    }
}
