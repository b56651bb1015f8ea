// Stand-in for Unimake.DFe: NF-e and NFCom messages and services (Unimake.Business.DFe.Xml.NFe/.NFCom,
// Unimake.Business.DFe.Servicos.NFe/.NFCom). Only the members the code reads; no service is reached.
using System.Collections.Generic;
using System.Xml;
using Unimake.Business.DFe.Servicos;

namespace Unimake.Business.DFe.Xml.NFe
{
    public class EnviNFe
    {
        public XmlDocument Documento { get; private set; }

        /// <summary>
        /// Only parses the text into Documento. The library's LoadFromXML deserializes the XML into
        /// the message's own properties, which this stub does not have.
        /// </summary>
        public EnviNFe LoadFromXML(string xml)
        {
            Documento = new XmlDocument();
            Documento.LoadXml(xml);
            return this;
        }
    }

    public class InfProt
    {
        public string Id { get; set; }
        public TipoAmbiente TpAmb { get; set; }
        public string VerAplic { get; set; }
        public string ChNFe { get; set; }
        public string DhRecbtoField { get; set; }
        public string NProt { get; set; }
        public string DigVal { get; set; }
        public int CStat { get; set; }
        public string XMotivo { get; set; }
    }

    public class ProtNFe
    {
        public InfProt InfProt { get; set; }
    }

    public class InfRec
    {
        public string NRec { get; set; }
        public string TMed { get; set; }
    }

    public class RetEnviNFe
    {
        public int CStat { get; set; }
        public string XMotivo { get; set; }
        public UFBrasil CUF { get; set; }
        public string DhRecbtoField { get; set; }
        public InfRec InfRec { get; set; }
        public ProtNFe ProtNFe { get; set; }
    }

    public class ConsReciNFe
    {
        public string Versao { get; set; }
        public TipoAmbiente TpAmb { get; set; }
        public string NRec { get; set; }
    }

    public class RetConsReciNFe
    {
        public int CStat { get; set; }
        public string XMotivo { get; set; }
        public string NRec { get; set; }
        public UFBrasil CUF { get; set; }
        public string DhRecbtoField { get; set; }
        public List<ProtNFe> ProtNFe { get; set; } = new List<ProtNFe>();
    }

    public class ConsSitNFe
    {
        public string Versao { get; set; }
        public TipoAmbiente TpAmb { get; set; }
        public string ChNFe { get; set; }
    }

    public class RetConsSitNFe
    {
        public int CStat { get; set; }
        public string XMotivo { get; set; }
        public string ChNFe { get; set; }
        public string DhRecbtoField { get; set; }
        public ProtNFe ProtNFe { get; set; }
    }
}

namespace Unimake.Business.DFe.Servicos.NFe
{
    using Unimake.Business.DFe.Xml.NFe;

    public class Autorizacao : ServicoBase<RetEnviNFe>
    {
        public Autorizacao(string xml, Configuracao configuracao) : base(xml, configuracao) { }

        public Autorizacao(EnviNFe enviNFe, Configuracao configuracao) : base(enviNFe?.Documento?.OuterXml, configuracao) { }

        public RetConsReciNFe RetConsReciNFe { get; set; }

        public List<RetConsSitNFe> RetConsSitNFes { get; } = new List<RetConsSitNFe>();

        public Dictionary<string, DocumentoProcessado> NfeProcResults { get; } = new Dictionary<string, DocumentoProcessado>();
    }

    public class RetAutorizacao : ServicoBase<RetConsReciNFe>
    {
        /// <summary>
        /// The consReciNFe argument is ignored and no XML is loaded, so ConteudoXMLAssinado stays
        /// empty. The library's RetAutorizacao builds its request from that argument.
        /// </summary>
        public RetAutorizacao(ConsReciNFe consReciNFe, Configuracao configuracao) : base(null, configuracao) { }
    }

    public class ConsultaProtocolo : ServicoBase<RetConsSitNFe>
    {
        /// <summary>
        /// The consSitNFe argument is ignored and ConteudoXMLAssinado stays empty, whereas the
        /// library's ConsultaProtocolo builds the query from it.
        /// </summary>
        public ConsultaProtocolo(ConsSitNFe consSitNFe, Configuracao configuracao) : base(null, configuracao) { }
    }
}

namespace Unimake.Business.DFe.Xml.NFCom
{
    public class InfProt
    {
        public TipoAmbiente TpAmb { get; set; }
        public string VerAplic { get; set; }
        public string ChNFCom { get; set; }
        public string DhRecbtoField { get; set; }
        public string NProt { get; set; }
        public string DigVal { get; set; }
        public int CStat { get; set; }
        public string XMotivo { get; set; }
    }

    public class ProtNFCom
    {
        public InfProt InfProt { get; set; }
    }

    public class RetNFCom
    {
        public int CStat { get; set; }
        public string XMotivo { get; set; }
        public ProtNFCom ProtNFCom { get; set; }
    }

    public class RetConsSitNFCom
    {
        public int CStat { get; set; }
        public string XMotivo { get; set; }
        public ProtNFCom ProtNFCom { get; set; }
    }
}

namespace Unimake.Business.DFe.Servicos.NFCom
{
    using Unimake.Business.DFe.Xml.NFCom;

    public class AutorizacaoSinc : ServicoBase<RetNFCom>
    {
        public AutorizacaoSinc(string xml, Configuracao configuracao) : base(xml, configuracao) { }

        public List<RetConsSitNFCom> RetConsSitNFCom { get; } = new List<RetConsSitNFCom>();

        public Dictionary<string, DocumentoProcessado> NFComProcResults { get; } = new Dictionary<string, DocumentoProcessado>();
    }
}
