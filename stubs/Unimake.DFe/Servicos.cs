// Stand-in for Unimake.DFe (Unimake.Business.DFe.Servicos): configuration, enums and the base of every
// web-service call. The tax authority's web services are not reachable here: a call keeps the XML it was
// given (ConteudoXMLAssinado, not signed) and leaves Result empty, as when the service gives no answer.
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Xml;

namespace Unimake.Business.DFe.Servicos
{
    public enum TipoDFe { NFe = 0, NFCe = 1, CTe = 2, MDFe = 3, CTeOS = 5, CIOT = 20, NFCom = 21, DCe = 22 }

    public enum TipoEmissao { Normal = 1, ContingenciaFSIA = 2, ContingenciaEPEC = 4, ContingenciaFSDA = 5, ContingenciaSVCAN = 6, ContingenciaSVCRS = 7, ContingenciaOffLine = 9 }

    public enum TipoAmbiente { Producao = 1, Homologacao = 2 }

    public enum UFBrasil { AC = 12, AL = 27, AP = 16, AM = 13, BA = 29, CE = 23, DF = 53, ES = 32, GO = 52, MA = 21, MT = 51, MS = 50, MG = 31, PA = 15, PB = 25, PR = 41, PE = 26, PI = 22, RJ = 33, RN = 24, RS = 43, RO = 11, RR = 14, SC = 42, SP = 35, SE = 28, TO = 17, AN = 91, EX = 99 }

    public enum Servico { DCeAutorizacao }

    /// <summary>Kind of answer a NF-e/NFCom call gave (matched by the answer's type name).</summary>
    public enum TipoRetornoNFe { RetNFCom, RetEnviNFe, RetConsReciNFe, RetConsSitNFe, ResEvento }

    /// <summary>Kind of answer a CT-e call gave (matched by the answer's type name).</summary>
    public enum TipoRetornoCTe { Desconhecido, RetCTe, RetCTeSimp, RetCTeOS }

    public enum TipoOperacaoTransporteCIOT { Padrao = 1, TACAgregado = 2, CargaFracionada = 3 }

    public enum TipoCargaCIOT { GranelSolido = 1, GranelLiquido = 2, Frigorificada = 3, Conteinerizada = 4, CargaGeral = 5, Neogranel = 6, PerigosaGranelSolido = 7, PerigosaGranelLiquido = 8, PerigosaCargaFrigorificada = 9, PerigosaConteinerizada = 10, PerigosaCargaGeral = 11 }

    public enum TipoPagamentoFreteCIOT { IPEF = 1, ContaCorrente = 2, ContaPoupanca = 3, ContaPagamento = 4, Outros = 5, Pix = 6 }

    public enum IndicadorPagamento { PagamentoVista = 0, PagamentoPrazo = 1 }

    public class Configuracao
    {
        public TipoDFe TipoDFe { get; set; }
        public TipoEmissao TipoEmissao { get; set; }
        public TipoAmbiente TipoAmbiente { get; set; }
        public Servico Servico { get; set; }
        public int CodigoUF { get; set; }
        public string SchemaVersao { get; set; }
        public X509Certificate2 CertificadoDigital { get; set; }
    }

    /// <summary>A call to a web service: the message sent and the answer (none here).</summary>
    public abstract class ServicoBase<TResultado> where TResultado : class
    {
        protected ServicoBase(string xml, Configuracao configuracao)
        {
            Configuracoes = configuracao;
            ConteudoXMLAssinado = new XmlDocument();
            if (!string.IsNullOrWhiteSpace(xml))
                ConteudoXMLAssinado.LoadXml(xml);
        }

        public Configuracao Configuracoes { get; }

        public XmlDocument ConteudoXMLAssinado { get; }

        public TResultado Result { get; protected set; }

        /// <summary>The web service is not reachable here: no answer comes back.</summary>
        public virtual void Executar() { }
    }

    /// <summary>A processed document (the signed XML with its protocol).</summary>
    public class DocumentoProcessado
    {
        public XmlDocument XmlDocumento { get; set; }

        public XmlDocument GerarXML() => XmlDocumento;
    }
}
