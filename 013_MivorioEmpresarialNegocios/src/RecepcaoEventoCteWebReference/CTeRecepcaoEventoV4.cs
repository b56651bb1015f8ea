using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;

namespace Mivorio.Empresarial.Negocios.RecepcaoEventoCteWebReference
{
    /// <summary>
    /// Client of the tax authority's CT-e 4.00 event reception service (CTeRecepcaoEventoV4), in the
    /// form of a web reference proxy: the signed event goes in cteDadosMsg, the reply comes back in
    /// cteRecepcaoEventoResult. The address is set by the caller.
    /// </summary>
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "CTeRecepcaoEventoV4Soap12", Namespace = Ns)]
    public class CTeRecepcaoEventoV4 : SoapHttpClientProtocol
    {
        internal const string Ns = "http://www.portalfiscal.inf.br/cte/wsdl/CTeRecepcaoEventoV4";

        [SoapDocumentMethod(Ns + "/cteRecepcaoEvento", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("cteRecepcaoEventoResult", Namespace = Ns)]
        public cteRecepcaoEventoResult cteRecepcaoEvento([XmlElement(Namespace = Ns)] cteDadosMsg cteDadosMsg)
        {
            return (cteRecepcaoEventoResult)Invoke("cteRecepcaoEvento", new object[] { cteDadosMsg })[0];
        }
    }

    [XmlType(AnonymousType = true, Namespace = CTeRecepcaoEventoV4.Ns)]
    public class cteDadosMsg
    {
        [XmlText]
        [XmlAnyElement]
        public XmlNode[] Any { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = CTeRecepcaoEventoV4.Ns)]
    public class cteRecepcaoEventoResult
    {
        [XmlText]
        [XmlAnyElement]
        public XmlNode[] Any { get; set; }
    }
}
