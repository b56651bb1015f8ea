/*
 * Builds, signs and sends a CT-e service-disagreement event to the state web service, then records
 * the protocol it returns. The constructor fixes TLS 1.2, reads the branch's transmission
 * environment and loads the certificate. Transmitir then builds the SOAP 1.2 client with the URL
 * looked up by UF and environment, a proxy from the user's Internet settings and the certificate.
 * It generates the event XML from the stored record, signs it with an enveloped XML signature and
 * sends it. A response is accepted only when cStat is "135"; any other value throws
 * RejeicaoWebServiceExcecao carrying xMotivo.
 */
using Microsoft.Win32;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Cte;
using Mivorio.Empresarial.Entities.Cte.Enums;
using Mivorio.Empresarial.Entities.Excecoes;
using Mivorio.Empresarial.Repositorio.Cte;
using Mivorio.Empresarial.Negocios.RecepcaoEventoCteWebReference;
using Mivorio.Empresarial.Utilitarios;
using Mivorio.Empresarial.Utilitarios.Seguranca;
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Web.Services.Protocols;
using System.Xml;

namespace Mivorio.Empresarial.Negocios.Cte
{
    public class EventoDesacordoCteServico
    {
        #region Atributos Somente Leitura

        private readonly int _codigoEvento;
        private readonly string _uf;
        private readonly CteRepositorio _cteRepositorio;
        private readonly int _ambiente;
        private readonly X509Certificate2 _certificadoDigital;

        #endregion Atributos Somente Leitura

        #region Construtores

        public EventoDesacordoCteServico(IRepositorioBase repositorioBase,
            int codigoEvento, string uf, int codigoFilial)
        {
            _codigoEvento = codigoEvento;
            _uf = uf;
            _cteRepositorio = new CteRepositorio(repositorioBase);

            // This static setting applies to the whole process, not only to this service's
            // requests.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            _ambiente = _cteRepositorio.RetornarAmbienteTransmissao(codigoFilial);
            _certificadoDigital = UtilitarioCertificadoDigital.ObterCertificado(false);
        }

        #endregion Construtores

        #region Métodos Privados

        private cteDadosMsg RetornarCteDadosMensagem()
        {
            var cteDadosMsg = new cteDadosMsg();
            cteDadosMsg.Any = new[]
            {
                RetornarXmlTransmissao()
            };
            return cteDadosMsg;
        }

        private XmlNode RetornarXmlTransmissao()
        {
            var documentoXml = new XmlDocument() { XmlResolver = null };
            // Setting XmlResolver to null keeps LoadXml from fetching external DTDs or entities
            // while parsing.
            documentoXml.LoadXml(GerarXml(_cteRepositorio.ObterEventoDesacordoCte(_codigoEvento)));
            return AssinarXml(documentoXml);
        }

        private string GerarXml(EventoDesacordoCte cteEventoDesacordo)
        {
            var xml = new StringBuilder();

            xml.AppendLine(@"<eventoCTe xmlns=""http://www.portalfiscal.inf.br/cte"" versao=""4.00"">");
            // The Id concatenates "ID", the event type, the key and the sequence "001", matching
            // tpEvento and nSeqEvento below. The signature reference points to it as "#" plus this
            // value.
            xml.AppendLine(@"   <infEvento Id=""ID" + "610110" + cteEventoDesacordo.ChaveCte + "001" + @""">");
            xml.AppendLine(@"      <cOrgao>" + BuscarCodigoUf(_uf) + "</cOrgao>");
            xml.AppendLine(@"      <tpAmb>" + _ambiente + "</tpAmb>");
            xml.AppendLine(@"      <CNPJ>" + UtilitarioTexto.RemoverFormatacaoCnpjCpf(cteEventoDesacordo.CnpjEmissor) + "</CNPJ>");
            xml.AppendLine(@"      <chCTe>" + cteEventoDesacordo.ChaveCte + "</chCTe>");
            // Combines the date part of DateCte, the time part of HoraCte and the machine's
            // current UTC offset. For an offset of -03:00:00, Substring(1, 5) yields "03:00", and
            // the hard-coded "-" makes it "-03:00".
            xml.AppendLine(@"      <dhEvento>" + cteEventoDesacordo.DateCte.ToString("yyyy-MM-dd") + "T" + cteEventoDesacordo.HoraCte.ToString("HH:mm:ss") + "-" + TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).ToString().Substring(1, 5) + "</dhEvento>");
            xml.AppendLine(@"      <tpEvento>610110</tpEvento>");
            xml.AppendLine(@"      <nSeqEvento>001</nSeqEvento>");
            xml.AppendLine(@"      <detEvento versaoEvento=""4.00"">");

            // For "SP" the element omits the namespace declaration; since the default namespace is
            // inherited, both forms place it in the same namespace.
            if (_uf != "SP")
                xml.AppendLine(@"         <evPrestDesacordo xmlns=""http://www.portalfiscal.inf.br/cte"">");
            else
                xml.AppendLine(@"         <evPrestDesacordo>");
            xml.AppendLine(@"            <descEvento>Prestacao do Servico em Desacordo</descEvento>");
            xml.AppendLine(@"            <indDesacordoOper>1</indDesacordoOper>");
            // Only this free-text field is escaped; the other values are inserted as they are.
            xml.AppendLine(@"            <xObs>" + System.Security.SecurityElement.Escape(cteEventoDesacordo.DescricaoMotivo) + "</xObs>");
            xml.AppendLine(@"         </evPrestDesacordo>");
            xml.AppendLine(@"      </detEvento>");


            xml.AppendLine(@"   </infEvento>");
            xml.AppendLine(@"</eventoCTe>");

            return xml.ToString();
        }

        private string BuscarCodigoUf(string uf)
        {
            // Enum.Parse matches the UF text to a member name and throws ArgumentException for an
            // unknown one. GetHashCode of an int-backed enum equals its numeric value, which
            // becomes cOrgao.
            return ((CodigosEstados)System.Enum.Parse(typeof(CodigosEstados), uf)).GetHashCode().ToString();
        }

        private CTeRecepcaoEventoV4 RetornarRecepcaoEvento()
        {
            return new CTeRecepcaoEventoV4
            {
                SoapVersion = SoapProtocolVersion.Soap12,
                Url = _cteRepositorio.ObterUrl(_uf, "CteRecepcaoEventoV4", _ambiente),
                Proxy = RetornarProxy(),
                ClientCertificates = { _certificadoDigital }
            };
        }

        private WebProxy RetornarProxy()
        {
            var proxy = new WebProxy();
            // When ProxyEnable is "1", ProxyServer is split on ':' into host and port, so
            // "proxy:8080" gives host "proxy" and port 8080. Otherwise the client gets a WebProxy
            // with no address.
            var registro = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings", false);
            if (registro.GetValue("ProxyEnable").ToString() == "1")
            {
                var vetorDados = registro.GetValue("ProxyServer").ToString().Split(':');
                proxy = new WebProxy(vetorDados[0], Convert.ToUInt16(vetorDados[1]));
            }
            return proxy;
        }

        /// <summary>
        /// Loops over the attributes of the first infEvento, which GerarXml gives only Id. It
        /// computes the signature and appends the Signature element as the last child of eventoCTe,
        /// after infEvento.
        /// </summary>
        private XmlNode AssinarXml(XmlDocument documentoXml)
        {
            var signedXml = new SignedXml(documentoXml);

            signedXml.SigningKey = _certificadoDigital.PrivateKey;

            foreach (XmlAttribute atributo in documentoXml.GetElementsByTagName("infEvento").Item(0).Attributes)
            {
                documentoXml.DocumentElement.AppendChild(documentoXml.ImportNode(RetornarXmlAssinado(atributo,
                    signedXml).GetXml(), true));
                documentoXml.PreserveWhitespace = false;
            }

            return documentoXml;
        }

        private Reference RetornarReferenciaXml(XmlAttribute atributo)
        {
            var reference = new Reference
            {
                Uri = "#" + atributo.InnerText
            };

            // The enveloped transform leaves the Signature element out of the digest, since it is
            // placed inside the signed document; C14N canonicalizes the content before hashing.
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            reference.AddTransform(new XmlDsigC14NTransform());

            return reference;
        }

        private SignedXml RetornarXmlAssinado(XmlAttribute atributo, SignedXml signedXml)
        {
            var keyInfo = new KeyInfo();
            keyInfo.AddClause(new KeyInfoX509Data(_certificadoDigital));

            signedXml.AddReference(RetornarReferenciaXml(atributo));

            signedXml.KeyInfo = keyInfo;
            signedXml.ComputeSignature();

            return signedXml;
        }

        private bool LerRetornoXml(cteRecepcaoEventoResult nodoConfiguracao)
        {
            // Reads cStat, xMotivo and nProt from the first returned node. On success it marks the
            // event as Emitido with the protocol, so the method either returns true or throws.
            if (nodoConfiguracao.Any[0].Attributes[0].OwnerElement.GetElementsByTagName("cStat")[0].LastChild.InnerText != "135")
                throw new RejeicaoWebServiceExcecao(nodoConfiguracao.Any[0].Attributes[0].OwnerElement.GetElementsByTagName("xMotivo")[0].LastChild.InnerText);
            _cteRepositorio.AtualizarProtocoloStatus(StatusCte.Emitido, nodoConfiguracao.Any[0].Attributes[0].OwnerElement.GetElementsByTagName("nProt")[0].LastChild.InnerText, _codigoEvento);
            return true;
        }

        #endregion Métodos Privados

        #region Métodos Públicos

        /// <summary>
        /// Each call reads the event from the repository again, then regenerates and re-signs the
        /// XML before sending.
        /// </summary>
        public bool Transmitir()
        {
            var cteRecepcao = RetornarRecepcaoEvento();
            return LerRetornoXml(cteRecepcao.cteRecepcaoEvento(RetornarCteDadosMensagem()));
        }

        #endregion Métodos Públicos
    }
}
