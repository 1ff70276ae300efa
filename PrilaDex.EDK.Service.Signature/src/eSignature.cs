/*
 * Turns a declaration XML document into a signed output document, stored as bytes in m_sigDok and
 * exposed through SigXMLDok. Along the certificate path, _Signature builds an enveloping XML-DSig
 * Signature with XAdES SignedProperties. It computes digests over canonical forms of the
 * referenced parts and signs the canonical SignedInfo with either a smart-card key or an RSA
 * provider key. Along the authorization path, _Autorization appends taxpayer data to the document
 * and writes its canonical form without a cryptographic signature. Both paths require the static
 * ShowDeclaration event to report that the user has seen the declaration before output is
 * produced. The public Sign overloads set the instance fields, run one path and fold any exception
 * into m_status.
 */
using System;
using System.Linq;
using System.Text;
using PrilaDex.EDK.Definition;
using System.Xml;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Security.Cryptography;
using System.IO;
using System.Numerics;
using System.Xml.Xsl;
using PrilaDex.EDK.Crypto;
using System.Deployment.Internal.CodeSigning;
using System.Windows.Forms;
using System.Reflection.Emit;

namespace PrilaDex.EDK.Service.Signature
{
    public class eSignature
    {     
        //CanonicalizationMethod
        public static Stream CanonicalForm(XmlNode node)
        {
            // The node is serialized to a UTF-8 stream, rewound and fed to the inclusive C14N
            // transform, which drops comments when built with the default constructor. The
            // returned stream holds the canonical bytes that are hashed or copied into the output.
            XmlDsigC14NTransform transform = new XmlDsigC14NTransform();
            XmlNodeReader reader = new XmlNodeReader(node);
            Stream writeTo = new MemoryStream();
            XmlTextWriter writer = new XmlTextWriter(writeTo, Encoding.UTF8);
            writer.WriteNode(reader, false);
            writer.Flush();
            // The writer leaves the stream positioned at its end, so without rewinding the
            // transform would read no input.
            writeTo.Position = 0;
            transform.LoadInput(writeTo);
            return (Stream)transform.GetOutput();
        }

        /// <summary>
        /// Static, so one handler serves every instance. Both signing paths throw when no handler
        /// is attached, and they cancel when the handler leaves its out flag false.
        /// </summary>
        public static event ShowSigningDeclaration ShowDeclaration;

        /// <summary>
        /// Requires a document and authorization data, and throws eDeklaracjeException when either
        /// is missing. No certificate is used.
        /// </summary>
        private PrilaDex.EDK.Definition.SResult _Autorization()
        {
            SResult status = new SResult(Resource.Signing);

            if (m_dokument == null)
            {
                throw new eDeklaracjeException(status, Resource.BrakDok);
            }

            if (m_autorizationData == null)
            {
                throw new eDeklaracjeException(status, Resource.BrakAutoryz);
            }

            XmlDocument xmlDok = new XmlDocument();
            xmlDok.PreserveWhitespace = false;
            xmlDok.LoadXml(m_dokument.Dokument);

            XmlNode autorization = xmlDok.CreateNode(XmlNodeType.Element, "podp", "DaneAutoryzujace", @"http://e-deklaracje.mf.gov.pl/Repozytorium/Definicje/Podpis/");
            // The new element goes under the document's last top-level node, which is the root
            // element when nothing follows it.
            xmlDok.LastChild.AppendChild(autorization);

            // The element name follows the identifier type: NIP for NIP, and PESEL for any other
            // type.
            XmlNode IdNumber = xmlDok.CreateNode(XmlNodeType.Element, "podp", m_autorizationData.IdentifierType == IdentifierType.NIP ? "NIP" : "PESEL", @"http://e-deklaracje.mf.gov.pl/Repozytorium/Definicje/Podpis/");
            IdNumber.InnerText = m_autorizationData.Identifier;
            autorization.AppendChild(IdNumber);

            XmlNode FName = xmlDok.CreateNode(XmlNodeType.Element, "podp", @"ImiePierwsze", @"http://e-deklaracje.mf.gov.pl/Repozytorium/Definicje/Podpis/");
            FName.InnerText = m_autorizationData.FName;
            autorization.AppendChild(FName);

            XmlNode LName = xmlDok.CreateNode(XmlNodeType.Element, "podp", @"Nazwisko", @"http://e-deklaracje.mf.gov.pl/Repozytorium/Definicje/Podpis/");
            LName.InnerText = m_autorizationData.LName;
            autorization.AppendChild(LName);

            XmlNode BDate = xmlDok.CreateNode(XmlNodeType.Element, "podp", @"DataUrodzenia", @"http://e-deklaracje.mf.gov.pl/Repozytorium/Definicje/Podpis/");
            BDate.InnerText = m_autorizationData.DateOfBirth.ToString("yyyy-MM-dd");
            autorization.AppendChild(BDate);

            XmlNode MInc = xmlDok.CreateNode(XmlNodeType.Element, "podp", @"Kwota", @"http://e-deklaracje.mf.gov.pl/Repozytorium/Definicje/Podpis/");
            // F2 formats with the current culture and no group separators. Under a comma-decimal
            // culture, 1234.5 becomes "1234,50", and the replacement yields "1234.50".
            MInc.InnerText = m_autorizationData.AmountOfIncome.ToString("F2").Replace(',', '.');
            autorization.AppendChild(MInc);

            // The user is asked only after the data has been added. Cancelling throws before
            // m_sigDok is replaced.
            if (ShowDeclaration == null)
            {
                throw new NoShowDeclarationEventHandlingException(status);
            }

            bool iHaveSeenDeclaration = false;

            ShowDeclaration(this, m_dokument, out iHaveSeenDeclaration);

            if (iHaveSeenDeclaration == false)
            {
                throw new eDeklaracjeCancelOperException(status, Resource.CancelSign);
            }

            XmlNodeReader XmlReaderReference = new XmlNodeReader(xmlDok.LastChild);

            MemoryStream msSigData = new MemoryStream();
            XmlTextWriter XmlTxtWriter = new XmlTextWriter(msSigData, System.Text.Encoding.UTF8);
            // The output is an XML declaration marked standalone="no" followed by the canonical
            // form of the root element, including the appended authorization data.
            XmlTxtWriter.WriteStartDocument(false);
            XmlTxtWriter.WriteNode(XmlReader.Create(CanonicalForm(xmlDok.LastChild)), false);
            XmlTxtWriter.WriteEndDocument();
            XmlTxtWriter.Flush();

            m_sigDok = new SSigDok(msSigData.ToArray());

            return status;
        }

        /// <summary>
        /// Throws when the certificate has no private key. The formatter is chosen by the public
        /// key OID: the group marked RSA gets a PKCS#1 formatter, the group marked DSA gets a DSA
        /// formatter, and any other OID throws CertTypeNotSuported.
        /// </summary>
        private AsymmetricSignatureFormatter GetSignatureFormatter(X509Certificate2 certificate)
        {
            if (certificate.PrivateKey == null)
            {
                throw new Exception(Resource.BrakPrivKey);
            }

            AsymmetricSignatureFormatter rsaFormatter = null;

            // The choice is keyed on the OID of the subject's public key algorithm, so it follows
            // the type of the key that signs.
            string keyType = certificate.PublicKey.Oid.Value;

            switch (keyType)
            {
                //RSA
                case @"1.2.840.113549.1.1.1":
                case @"1.2.840.113549.1.1.5":
                case @"1.3.14.3.2.29":
                case @"1.2.840.113549.1.1.2":
                case @"1.3.14.7.2.3.1":
                case @"1.2.840.113549.1.1.3":
                case @"1.3.14.3.2.2":
                case @"1.3.14.3.2.4":
                case @"1.2.840.113549.1.1.4":
                case @"1.3.14.3.2.3":
                case @"1.2.840.113549.1.1.10":
                case @"1.2.840.113549.1.1.14":
                case @"1.2.840.113549.1.1.11":
                case @"1.2.840.113549.1.1.12":
                case @"1.2.840.113549.1.1.13":
                case @"1.3.14.3.2.15":
                    rsaFormatter = new RSAPKCS1SignatureFormatter(certificate.PrivateKey);
                    rsaFormatter.SetHashAlgorithm("SHA256");//Wymagane wyznaczenie sumy kontrolej przed przypisaniem
                    break;
                //DSA
                case @"1.2.840.10040.4.1":
                case @"1.2.840.10040.4.3":
                case @"1.3.14.3.2.13":
                    rsaFormatter = new DSASignatureFormatter(certificate.PrivateKey);
                    rsaFormatter.SetHashAlgorithm("SHA256");//Wymagane wyznaczenie sumy kontrolej przed przypisaniem
                    break;
                default:
                    throw new Exception(Resource.CertTypeNotSuported);
            }

            return rsaFormatter;

        }

        // Apart from _Signature: the type is System.Deployment's, and Mono's copy lacks it (its CryptoConfig
        // knows the URI already), and a type that can't be resolved stops the whole method that names it.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void AddSignatureDescription()
        {
            // Registers the signature description under the signature-method URI from
            // Resource.SignatureMethod, so that the CryptoConfig lookup in _Signature can resolve
            // it.
            CryptoConfig.AddAlgorithm(typeof(RSAPKCS1SHA256SignatureDescription), new[] { Resource.SignatureMethod });
        }

        /// <summary>
        /// Requires a document and a certificate, and throws eDeklaracjeException when either is
        /// missing.
        /// </summary>
        private PrilaDex.EDK.Definition.SResult _Signature()
        {
            SResult status = new SResult(Resource.Signing);

            if (m_dokument == null)
            {
                throw new eDeklaracjeException(status, Resource.BrakDok);
            }

            if (m_cert == null)
            {
                throw new eDeklaracjeException(status, Resource.BrakCert);
            }

            XmlDocument xmlDok = new XmlDocument();
            xmlDok.PreserveWhitespace = false;
            xmlDok.LoadXml(m_dokument.Dokument);

            // Registration happens only when the lookup does not already yield a
            // SignatureDescription. The digest comes from that description, with
            // SHA256CryptoServiceProvider as the fallback if the lookup still returns null.
            if (CryptoConfig.CreateFromName(Resource.SignatureMethod) is SignatureDescription == false)
                AddSignatureDescription();
            var signDesc = CryptoConfig.CreateFromName(Resource.SignatureMethod) as SignatureDescription;
            var dgstDigestMethodName = signDesc?.CreateDigest() ?? new SHA256CryptoServiceProvider();

            // The template has two references, one to #SignedProperties and one to #Dokument, each
            // with an empty DigestValue that is filled in below. The placeholders {0}–{9} are
            // matched by position to the argument list.
            string signedInfo = string.Format("" +
                @"<ds:SignedInfo xmlns:ds=""{0}"">" +
                @"<ds:CanonicalizationMethod Algorithm=""{1}"" xmlns:ds=""{2}"" />" +
                @"<ds:SignatureMethod Algorithm=""{3}"" xmlns:ds=""{4}"" />" +
                @"<ds:Reference URI=""#SignedProperties"" Type=""{5}"" xmlns:ds=""{6}"">" +
                @"<ds:DigestMethod Algorithm=""{7}"" />" +
                @"<ds:DigestValue></ds:DigestValue>" +
                @"</ds:Reference>" +
                @"<ds:Reference URI=""#Dokument"" xmlns:ds=""{8}"">" +
                @"<ds:DigestMethod Algorithm=""{9}"" />" +
                @"<ds:DigestValue></ds:DigestValue>" +
                @"</ds:Reference>" +
                @"</ds:SignedInfo>", Resource.NamespaceDS, Resource.CanonicalizationMethod, Resource.NamespaceDS, Resource.SignatureMethod, Resource.NamespaceDS,
                            Resource.SignedPropertiesType, Resource.NamespaceDS, Resource.HashAlgorithm,
                            Resource.NamespaceDS, Resource.HashAlgorithm);

            string keyValue = string.Empty;

            try
            {
                // The certificate's raw bytes are written in Base64 with a line break every 76
                // characters. Any failure while reading them is reported as ZlyCert.
                keyValue = string.Format("<ds:KeyInfo><ds:X509Data><ds:X509Certificate>{0}</ds:X509Certificate></ds:X509Data></ds:KeyInfo>", Convert.ToBase64String(m_cert.X509Certificat.RawData, Base64FormattingOptions.InsertLineBreaks));
            }
            catch (Exception e)
            {
                throw new eDeklaracjeException(status, Resource.ZlyCert);
            }

            string SignatureValue = "<ds:SignatureValue></ds:SignatureValue>";

            // Wraps the whole declaration root element in an Object whose Id is the target of the
            // second Reference.
            string DokumentTag = string.Format("<ds:Object Id=\"Dokument\">{0}</ds:Object>", xmlDok.DocumentElement.OuterXml);

            string signatureDoc = string.Format("" +
                @"<ds:Signature xmlns:ds=""{0}"" Id=""Signature"">" +
                                "{1}" + //signed info
                                "{2}" + //signatre value
                                "{3}" + //key value
                                "{4}" + //xades bes
                                "{5}" + //definicja tresci dokumentu
                                "</ds:Signature>"
                                , Resource.NamespaceDS, signedInfo, SignatureValue, keyValue, _GetXMLelement_XAdESBES(xmlDok).OuterXml
                                , DokumentTag);

            XmlDocument sigDoc = new XmlDocument();
            sigDoc.PreserveWhitespace = false;
            // The assembled string is parsed so that its parts can be located by XPath, given
            // their digests and read back in canonical form.
            sigDoc.LoadXml(signatureDoc);

            // The queries below use the literal prefixes ds and xades, so they resolve only if
            // Resource.PrefixXSD and Resource.PrefixXADES are registered under those names.
            XmlNamespaceManager nspManager = new XmlNamespaceManager(sigDoc.NameTable);
            nspManager.AddNamespace(Resource.PrefixXSD, Resource.NamespaceDS);
            nspManager.AddNamespace(Resource.PrefixXADES, Resource.NamespaceXADES);

            XmlElement qualifyingPropertiesReference = sigDoc.SelectSingleNode(@"//xades:SignedProperties[@Id=""SignedProperties""]", nspManager) as XmlElement;
            XmlElement dokumentElement = sigDoc.SelectSingleNode(@"//ds:Object[@Id=""Dokument""]", nspManager) as XmlElement;

            MemoryStream msSigData = new MemoryStream();
            XmlTextWriter XmlTxtWriter = new XmlTextWriter(msSigData, System.Text.Encoding.UTF8);
            XmlTxtWriter.WriteStartDocument(false);
            // The output is written separately from sigDoc in this order: SignedInfo,
            // SignatureValue, KeyInfo, an Object holding QualifyingProperties, and the Dokument
            // Object.
            XmlTxtWriter.WriteStartElement(Resource.PrefixXSD, @"Signature", Resource.NamespaceDS);
            XmlTxtWriter.WriteAttributeString("Id", Resource.XMLidSignature);

            XmlElement SignedPropertiesDigestValue = sigDoc.SelectSingleNode("//ds:Reference[@URI=\"#SignedProperties\"]/ds:DigestValue", nspManager) as XmlElement;
            // Both digests must go into SignedInfo before it is canonicalized and signed, because
            // the digest values are part of the signed bytes.
            SignedPropertiesDigestValue.AppendChild(sigDoc.CreateTextNode(Convert.ToBase64String(dgstDigestMethodName.ComputeHash(CanonicalForm(qualifyingPropertiesReference)), Base64FormattingOptions.InsertLineBreaks)));
            XmlElement DokumentDigestValue = sigDoc.SelectSingleNode("//ds:Reference[@URI=\"#Dokument\"]/ds:DigestValue", nspManager) as XmlElement;
            DokumentDigestValue.AppendChild(sigDoc.CreateTextNode(Convert.ToBase64String(dgstDigestMethodName.ComputeHash(CanonicalForm(dokumentElement)), Base64FormattingOptions.InsertLineBreaks)));

            XmlElement signedInfoElement = sigDoc.SelectSingleNode(@"//ds:SignedInfo", nspManager) as XmlElement;
            XmlElement signatureValue = sigDoc.SelectSingleNode(@"//ds:SignatureValue", nspManager) as XmlElement;

            // SignedInfo is copied in the same canonical form whose hash is signed below, so a
            // verifier that re-canonicalizes it gets matching bytes.
            XmlTxtWriter.WriteNode(XmlReader.Create(CanonicalForm(signedInfoElement)), false);

            // The user is asked after all digests are computed but before the private key is used.
            // Cancelling throws before m_sigDok is set.
            if (ShowDeclaration == null)
            {
                throw new NoShowDeclarationEventHandlingException(status);
            }

            bool iHaveSeenDeclaration = false;

            ShowDeclaration(this, m_dokument, out iHaveSeenDeclaration);

            if (iHaveSeenDeclaration == false)
            {
                throw new eDeklaracjeCancelOperException(status, Resource.CancelSign);
            }

            //Pobranie z certyfikatu
            byte[] sigDataDigest = null;

            //RSA PKCSC11
            if (m_cert.X509Certificat is X509Certificate2OnSmartCard)
            {
                var xspxXSP = m_cert.X509Certificat as X509Certificate2OnSmartCard;
                if (xspxXSP == null)
                {
                    throw new eDeklaracjeException(status, Resource.ZlyCert);
                }
                FCryptokiUI.Verify(xspxXSP.SignHash(null, dgstDigestMethodName.ComputeHash(CanonicalForm(signedInfoElement)), out sigDataDigest, null));
                signatureValue.AppendChild(sigDoc.CreateTextNode(Convert.ToBase64String(sigDataDigest, Base64FormattingOptions.InsertLineBreaks)));
            }
            else //RSA PKCSC8
            {
                //----RSA----
                var smartCertMsCryptBaseKey = m_cert.X509Certificat.PrivateKey as RSACryptoServiceProvider;
                // Outside the smart-card path, only an RSACryptoServiceProvider key that holds its
                // private part is accepted. Any other key is rejected with ZlyCert or BrakPrivKey.
                if (smartCertMsCryptBaseKey == null)
                {
                    throw new eDeklaracjeException(status, Resource.ZlyCert);
                }
                if (smartCertMsCryptBaseKey.PublicOnly == true)
                {
                    throw new eDeklaracjeException(status, Resource.BrakPrivKey);
                }
                // Signs the same hash value as the smart-card branch, using the PKCS#1 formatter
                // from GetSignatureFormatter.
                sigDataDigest = GetSignatureFormatter(m_cert.X509Certificat).CreateSignature(dgstDigestMethodName.ComputeHash(CanonicalForm(signedInfoElement)));
                signatureValue.AppendChild(sigDoc.CreateTextNode(Convert.ToBase64String(sigDataDigest, Base64FormattingOptions.InsertLineBreaks)));
            }

            // SignatureValue and KeyInfo are copied from the parsed sigDoc, so the signature value
            // appended just above appears in the output.
            XmlTxtWriter.WriteNode(new XmlNodeReader(signatureValue), false);
            XmlTxtWriter.WriteNode(new XmlNodeReader(sigDoc.SelectSingleNode(@"//ds:KeyInfo", nspManager)), false);
            
            //begin: <xsd:Object>
            XmlTxtWriter.WriteStartElement(Resource.PrefixXSD, "Object", Resource.NamespaceDS);

            //begin: <xades:QualifyingProperties>
            XmlTxtWriter.WriteStartElement(Resource.PrefixXADES, "QualifyingProperties", Resource.NamespaceXADES);
            XmlTxtWriter.WriteAttributeString("Target", "#" + Resource.XMLidSignature);
            // SignedProperties is written in the same canonical form it was digested in. Target
            // points at the Signature element's Id.
            XmlTxtWriter.WriteNode(XmlReader.Create(CanonicalForm(qualifyingPropertiesReference)), false);
            XmlTxtWriter.WriteFullEndElement();
            //end: </xades:QualifyingProperties>

            XmlTxtWriter.WriteFullEndElement();
            //end: </xsd:Object>

            //begin: <xsd:Object>
            XmlTxtWriter.WriteNode(XmlReader.Create(CanonicalForm(dokumentElement)), false);
            // Closes the Signature element opened at the start of the output.
            XmlTxtWriter.WriteFullEndElement();

            XmlTxtWriter.WriteEndDocument();
            XmlTxtWriter.Flush();

            m_sigDok = new SSigDok(msSigData.ToArray());

            return status;
        }

        /// <summary>
        /// Builds the XAdES SignedProperties element with the SigningCertificate's digest, issuer
        /// and serial number, reading m_cert. Each chain of LastChild steps descends to the most
        /// recently appended element, so the order of the appends below determines where each node
        /// lands.
        /// </summary>
        private XmlElement _GetXMLelement_XAdESBES(XmlDocument dokumentContext)
        {
            XmlElement xades = dokumentContext.CreateElement(Resource.PrefixXADES, "SignedProperties", Resource.NamespaceXADES);

            // Declares the xades and ds prefixes as attributes on SignedProperties itself, so that
            // both declarations appear in its serialized OuterXml.
            xades.Attributes.Append(dokumentContext.CreateAttribute("xmlns:xades"));
            xades.Attributes.Append(dokumentContext.CreateAttribute("xmlns:ds"));
            xades.Attributes.Append(dokumentContext.CreateAttribute("Id"));

            xades.Attributes["xmlns:ds"].Value = Resource.NamespaceDS;
            xades.Attributes["xmlns:xades"].Value = Resource.NamespaceXADES;
            xades.Attributes["Id"].Value = Resource.XMLidSignedProperties;

            xades.AppendChild(dokumentContext.CreateElement(Resource.PrefixXADES, "SignedSignatureProperties",
                Resource.NamespaceXADES));

            xades.LastChild.AppendChild(dokumentContext.CreateNode(XmlNodeType.Element, Resource.PrefixXADES, "SigningCertificate",
                Resource.NamespaceXADES));

            xades.LastChild.LastChild.AppendChild(dokumentContext.CreateNode(XmlNodeType.Element, Resource.PrefixXADES, "Cert",
                Resource.NamespaceXADES));

            xades.LastChild.LastChild.LastChild.AppendChild(dokumentContext.CreateNode(XmlNodeType.Element, Resource.PrefixXADES, "CertDigest",
                Resource.NamespaceXADES));

            xades.LastChild.LastChild.LastChild.LastChild.AppendChild(dokumentContext.CreateElement(Resource.PrefixXSD, "DigestMethod",
                Resource.NamespaceDS));

            xades.LastChild.LastChild.LastChild.LastChild.LastChild.Attributes.Append(dokumentContext.CreateAttribute("Algorithm"));

            xades.LastChild.LastChild.LastChild.LastChild.LastChild.Attributes["Algorithm"].Value = Resource.HashAlgorithm;

            // Resource.HashAlgorithm is resolved through CryptoConfig, the same URI that is
            // written into DigestMethod's Algorithm attribute. The certificate digest below is
            // Base64 without line breaks.
            HashAlgorithm hdigest = CryptoConfig.CreateFromName(Resource.HashAlgorithm) as HashAlgorithm;

            xades.LastChild.LastChild.LastChild.LastChild.AppendChild(dokumentContext.CreateElement(Resource.PrefixXSD, "DigestValue",
                Resource.NamespaceDS));

            xades.LastChild.LastChild.LastChild.LastChild.LastChild.AppendChild(dokumentContext.CreateTextNode(Convert.ToBase64String(hdigest.ComputeHash(m_cert.X509Certificat.RawData))));

            // After CertDigest is filled in, three LastChild steps lead back to Cert, so
            // IssuerSerial becomes a sibling of CertDigest.
            xades.LastChild.LastChild.LastChild.AppendChild(dokumentContext.CreateElement(Resource.PrefixXADES, "IssuerSerial",
                Resource.NamespaceXADES));

            xades.LastChild.LastChild.LastChild.LastChild.AppendChild(dokumentContext.CreateElement(Resource.PrefixXSD, "X509IssuerName",
                Resource.NamespaceDS));

            xades.LastChild.LastChild.LastChild.LastChild.LastChild.AppendChild(dokumentContext.CreateTextNode(m_cert.X509Certificat.Issuer));

            xades.LastChild.LastChild.LastChild.LastChild.AppendChild(dokumentContext.CreateElement(Resource.PrefixXSD, "X509SerialNumber",
                Resource.NamespaceDS));

            // GetSerialNumber returns the bytes least-significant first, which is the order the
            // BigInteger constructor expects. For example, serial 0x0100 gives bytes {0x00, 0x01}
            // and the text "256".
            BigInteger big = new BigInteger(m_cert.X509Certificat.GetSerialNumber());

            xades.LastChild.LastChild.LastChild.LastChild.LastChild.AppendChild(dokumentContext.CreateTextNode(big.ToString()));

            return xades;
        }

		#region IeSignature Members
        /// <summary>
        /// Null until a signing path completes. A later failed call leaves the previous value in
        /// place.
        /// </summary>
        public ISigDok SigXMLDok
        {
            get
            {
                return m_sigDok;
            }
        }

		/// <summary>
		/// Resultat is set only if _Signature returns normally. On an exception, only the error is
		/// added to m_status.
		/// </summary>
		public IResult Sign(IDokument dokument, ICert certyfikat)
		{
			m_status = new SResult(Resource.Signing);
			m_dokument = new SDokument(dokument);
			m_cert = certyfikat;

			try
			{
				m_status.Add(_Signature());
				m_status.Resultat = this.SigXMLDok;
			}
			catch(Exception e)
			{
				m_status.Add(e);
			}

			return m_status;
		}
        /// <summary>
        /// Leaves m_cert as it was. Resultat is set only when _Autorization returns normally.
        /// </summary>
        public IResult Sign(IDokument dokument, SAutorizationData autorizationData)
        {
            m_status = new SResult(Resource.Signing);
            m_dokument = new SDokument(dokument);
            m_autorizationData = autorizationData;

            try
            {
                m_status.Add(_Autorization());
                m_status.Resultat = this.SigXMLDok;
            }
            catch (Exception e)
            {
                m_status.Add(e);
            }

            return m_status;
        }

        /// <summary>
        /// Signs whatever document and certificate an earlier call left in the fields. Resultat is
        /// not set, so the output must be read from SigXMLDok.
        /// </summary>
        public IResult Sign()
        {
            m_status = new SResult(Resource.Signing);

            try
            {
                m_status.Add(_Signature());
            }
            catch (Exception e)
            {
                m_status.Add(e);
            }

            return m_status;
        }

        public IResult Status
        {
            get
            {
                return m_status;
            }
        }

        public IDokument XMLDok
        {
            get
            {
                return m_dokument;
            }
            // Stores a new SDokument built from the value's Dokument text. A null value throws a
            // NullReferenceException.
            set
            {
                m_dokument = new SDokument(value.Dokument);
            }
        }

        private ICert Certyfikat
        {
            get
            {
                return m_cert;
            }
            set
            {
                m_cert = value;
            }
        }
		#endregion

		private SResult m_status;
		private SDokument m_dokument;
        private SSigDok m_sigDok;
        private ICert m_cert;
        private SAutorizationData m_autorizationData;

        /// <summary>
        /// Matches the ShowDeclaration handler shape. It reports true only when the dialog closes
        /// with OK. A null declaration, or any exception while parsing or showing it, reports
        /// false, and an exception also shows an error message box.
        /// </summary>
        public static void ShowDeclarationDefault(IWin32Window owner, IDokument declaration, out bool iHaveSeenDeclaration)
        {
            iHaveSeenDeclaration = false;

            if (declaration == null)
            {
                return;
            }
            try
            {
                XmlDocument docToView = new XmlDocument();
                docToView.PreserveWhitespace = false;
                docToView.LoadXml(declaration.Dokument);

                ViewSignDataForm viewDataForm = new ViewSignDataForm();
                viewDataForm.FilePath = declaration.Path;
                // The dialog shows the canonical form of the declaration's root element.
                viewDataForm.DataToView = eSignature.CanonicalForm(docToView.DocumentElement);

                iHaveSeenDeclaration = (viewDataForm.ShowDialog(owner) == DialogResult.OK);
            }
            catch (Exception e)
            {
                MessageBox.Show(string.
                    Format(Resource.ShowDeclarationError, e.Message), Resource.MessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;

            }
        }

        /// <summary>
        /// Removes every handler. After this, both signing paths throw
        /// NoShowDeclarationEventHandlingException until a handler is attached again.
        /// </summary>
        public static void ClearShowDeclarationEvent()
        {
            eSignature.ShowDeclaration = null;
        }

        
    }
}
