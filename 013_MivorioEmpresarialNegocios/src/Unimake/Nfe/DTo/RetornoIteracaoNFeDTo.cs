/*
 * Property-only class with the same members as RetornoIteracaoNFComDTo plus CodigoUf and Id, and
 * it reuses MotivoStatusDto for its message list.
 */
using System.Collections.Generic;
using Unimake.Business.DFe.Servicos;

namespace Mivorio.Empresarial.Negocios.Unimake.Nfe.DTo
{
    public class RetornoIteracaoNFeDTo
    {        
        public int CStat { get; set; }
        /// <summary>
        /// Nullable enum, so null marks an unassigned value, distinct from the enum's default
        /// member.
        /// </summary>
        public UFBrasil? CodigoUf { get; set; }
        public string XMotivo { get; set; }        
        public string XmlDistribuicao { get; set; }
        public string ChNFe { get; set; }
        public string Id { get; set; }
        public string NProt { get; set; }
        public string NRec { get; set; }
        public string XmlAssinado { get; set; }
        public System.DateTime? DhRecbto { get; set; }
        public TipoAmbiente TpAmb { get; set; }
        public TipoRetornoNFe TipoRetorno { get; set; }
        public int? CStatAtual { get; set; }
        public string VerAplic { get; set; }        
        /// <summary>
        /// Initialized empty, as in the NFCom class, so it is non-null on a fresh instance.
        /// </summary>
        public List<MotivoStatusDto> Mensagens { get; set; } = new List<MotivoStatusDto>();
        public System.DateTime? DhRegEvento { get; set; }
        public string DigVal { get; set; }
        public string TpEvento { get; set; }
    }
}
