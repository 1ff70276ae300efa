// The gateway's SOAP client, in the form a web reference generates from the gateway's WSDL (the WSDL
// is not in the repo: the operations and fields are the ones eSender calls). Document/literal, each
// message one element in the namespace of the web reference's name. The address is the setting gateUrl.
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace PrilaDex.EDK.Service.Send.pl.gov.mf.e_deklaracje.bramka
{
    [WebServiceBinding(Name = "GateServiceSoapBinding", Namespace = GateService.Namespace)]
    public partial class GateService : SoapHttpClientProtocol
    {
        /// <summary>
        /// Serves as both the XML namespace of every message element and the prefix of every SOAP
        /// action, so changing it changes the whole wire format.
        /// </summary>
        public const string Namespace = "https://bramka.e-deklaracje.mf.gov.pl/";

        public GateService()
        {
            // Read once at construction, so a later change to the setting does not reach a client
            // that already exists, though Url can still be set directly.
            Url = global::PrilaDex.EDK.Service.Send.Properties.Settings.Default.gateUrl;
        }

        /// <summary>
        /// The bare style makes the sendDocument object itself the body element, and the action is
        /// the namespace followed by the operation name.
        /// </summary>
        [SoapDocumentMethod(Namespace + "sendDocument", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("sendDocumentResponse", Namespace = Namespace)]
        public sendDocumentResponse sendDocument([XmlElement(Namespace = Namespace)] sendDocument sendDocument)
        {
            // Invoke returns one object per output, and the response element is the only one.
            return (sendDocumentResponse)Invoke("sendDocument", new object[] { sendDocument })[0];
        }

        [SoapDocumentMethod(Namespace + "sendUnsignDocument", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("sendUnsignDocumentResponse", Namespace = Namespace)]
        public sendUnsignDocumentResponse sendUnsignDocument([XmlElement(Namespace = Namespace)] sendUnsignDocument sendUnsignDocument)
        {
            // Same shape as sendDocument, with its own action and response element.
            return (sendUnsignDocumentResponse)Invoke("sendUnsignDocument", new object[] { sendUnsignDocument })[0];
        }

        [SoapDocumentMethod(Namespace + "requestUPO", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("requestUPOResponse", Namespace = Namespace)]
        public requestUPOResponse requestUPO([XmlElement(Namespace = Namespace)] requestUPO requestUPO)
        {
            // The request carries only a refId string.
            return (requestUPOResponse)Invoke("requestUPO", new object[] { requestUPO })[0];
        }
    }

    [XmlType(AnonymousType = true, Namespace = GateService.Namespace)]
    public partial class sendDocument
    {
        /// <summary>
        /// The byte array is written into the element as base64 text.
        /// </summary>
        [XmlElement(DataType = "base64Binary")]
        public byte[] document;
    }

    [XmlType(AnonymousType = true, Namespace = GateService.Namespace)]
    public partial class sendUnsignDocument
    {
        [XmlElement(DataType = "base64Binary")]
        public byte[] document;
    }

    [XmlType(AnonymousType = true, Namespace = GateService.Namespace)]
    public partial class requestUPO
    {
        public string refId;
    }

    [XmlType(AnonymousType = true, Namespace = GateService.Namespace)]
    public partial class sendDocumentResponse
    {
        public string refId;
        /// <summary>
        /// A numeric code sent together with a text field in the same response.
        /// </summary>
        public int status;
        public string statusOpis;
    }

    [XmlType(AnonymousType = true, Namespace = GateService.Namespace)]
    public partial class sendUnsignDocumentResponse
    {
        public string refId;
        public int status;
        public string statusOpis;
    }

    [XmlType(AnonymousType = true, Namespace = GateService.Namespace)]
    public partial class requestUPOResponse
    {
        /// <summary>
        /// Returned as a plain string, not as base64 bytes.
        /// </summary>
        public string upo;
        public int status;
        public string statusOpis;
    }
}
