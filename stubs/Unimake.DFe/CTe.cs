// Stand-in for Unimake.DFe: CT-e, CT-e simplificado, CT-e OS and DC-e messages and services. Only the
// members the code reads; no service is reached: a CT-e send answers with an empty answer of its kind.
using System.Collections.Generic;
using Unimake.Business.DFe.Servicos;

namespace Unimake.Business.DFe.Xml.CTe
{
    public class InfProt
    {
        public TipoAmbiente TpAmb { get; set; }
        public string VerAplic { get; set; }
        public string ChCTe { get; set; }
        public string DhRecbtoField { get; set; }
        public string NProt { get; set; }
        public string DigVal { get; set; }
        public int CStat { get; set; }
        public string XMotivo { get; set; }
    }

    public class ProtCTe
    {
        public InfProt InfProt { get; set; }
    }

    public class RetCTe
    {
        public TipoAmbiente TpAmb { get; set; }
        public string VerAplic { get; set; }
        public int CStat { get; set; }
        public string XMotivo { get; set; }
        public ProtCTe ProtCTe { get; set; }
    }

    public class RetCTeOS : RetCTe { }

    public class RetConsSitCTe
    {
        public int CStat { get; set; }
        public string XMotivo { get; set; }
        public ProtCTe ProtCTe { get; set; }
    }

    public class CteOSProc : DocumentoProcessado
    {
        public DocumentoProcessado CTeOS { get; set; }
    }
}

namespace Unimake.Business.DFe.Xml.CTeSimp
{
    public class RetCTeSimp : Unimake.Business.DFe.Xml.CTe.RetCTe { }

    public class CteSimpProc : DocumentoProcessado
    {
        public DocumentoProcessado CTeSimp { get; set; }
    }
}

namespace Unimake.Business.DFe.Servicos.CTe
{
    using Unimake.Business.DFe.Xml.CTe;
    using Unimake.Business.DFe.Xml.CTeSimp;

    public class AutorizacaoSinc : ServicoBase<RetCTe>
    {
        public AutorizacaoSinc(string xml, Configuracao configuracao) : base(xml, configuracao) { }

        /// <summary>The web service is not reachable here: the answer comes back empty (no status, no protocol).</summary>
        public override void Executar() => Result = new RetCTe();

        /// <summary>
        /// This stays empty because Executar reaches no service, like CteProcResults and the lists
        /// of the other CT-e services. Unimake.DFe fills them from the protocols in the answer.
        /// </summary>
        public List<RetConsSitCTe> RetConsSitCTe { get; } = new List<RetConsSitCTe>();

        public Dictionary<string, DocumentoProcessado> CteProcResults { get; } = new Dictionary<string, DocumentoProcessado>();
    }

    public class AutorizacaoSimp : ServicoBase<RetCTeSimp>
    {
        public AutorizacaoSimp(string xml, Configuracao configuracao) : base(xml, configuracao) { }

        public override void Executar() => Result = new RetCTeSimp();

        public List<RetConsSitCTe> RetConsSitCTes { get; } = new List<RetConsSitCTe>();

        public Dictionary<string, CteSimpProc> CteSimpProcResults { get; } = new Dictionary<string, CteSimpProc>();
    }
}

namespace Unimake.Business.DFe.Servicos.CTeOS
{
    using Unimake.Business.DFe.Xml.CTe;

    public class Autorizacao : ServicoBase<RetCTeOS>
    {
        public Autorizacao(string xml, Configuracao configuracao) : base(xml, configuracao) { }

        public override void Executar() => Result = new RetCTeOS();

        public List<RetConsSitCTe> RetConsSitCTes { get; } = new List<RetConsSitCTe>();

        public Dictionary<string, CteOSProc> CteOSProcResults { get; } = new Dictionary<string, CteOSProc>();
    }
}

namespace Unimake.Business.DFe.Xml.DCe
{
    public class InfProt
    {
        public TipoAmbiente TpAmb { get; set; }
        public string VerAplic { get; set; }
        public string ChDCe { get; set; }
        public string DhRecbtoField { get; set; }
        public string NProt { get; set; }
        public string DigVal { get; set; }
        public int CStat { get; set; }
        public string XMotivo { get; set; }
    }

    public class ProtDCe
    {
        public InfProt InfProt { get; set; }
    }

    public class RetDCe
    {
        public int CStat { get; set; }
        public string XMotivo { get; set; }
        public ProtDCe ProtDCe { get; set; }
    }

    public class RetConsSitDCe
    {
        public int CStat { get; set; }
        public string XMotivo { get; set; }
        public ProtDCe ProtDCe { get; set; }
    }

    public class InfEventoRet
    {
        public TipoAmbiente TpAmb { get; set; }
        public string VerAplic { get; set; }
        public int CStat { get; set; }
        public string XMotivo { get; set; }
        public string ChDCe { get; set; }
        public string DhRegEventoField { get; set; }
        public string NProt { get; set; }
    }

    public class RetEventoDCe : DocumentoProcessado
    {
        public InfEventoRet InfEvento { get; set; }
    }
}

namespace Unimake.Business.DFe.Servicos.DCe
{
    using Unimake.Business.DFe.Xml.DCe;

    public class AutorizacaoSinc : ServicoBase<RetDCe>
    {
        public AutorizacaoSinc(string xml, Configuracao configuracao) : base(xml, configuracao) { }

        public List<RetConsSitDCe> RetConsSitDCe { get; } = new List<RetConsSitDCe>();

        public Dictionary<string, DocumentoProcessado> DCeProcResults { get; } = new Dictionary<string, DocumentoProcessado>();
    }

    public class RecepcaoEvento : ServicoBase<RetEventoDCe>
    {
        public RecepcaoEvento(string xml, Configuracao configuracao) : base(xml, configuracao) { }
    }
}
