/*
 * Flat result filled by the EmissaoCTe readers from a Unimake authorization response, holding
 * status, reason, key, protocol data, both XML forms and the return kind. Those readers leave the
 * event, series, number-range, year and message fields at their defaults.
 */
using System;
using System.Collections.Generic;
using Unimake.Business.DFe.Servicos;

namespace Mivorio.Empresarial.Negocios.Unimake.Cte
{
    public class RetornoIteracaoCTeDTo
    {
        public int CStat { get; set; }
        public string XMotivo { get; set; }
        public string XmlDistribuicao { get; set; }
        public string ChNFe { get; set; }
        public string NProt { get; set; }
        public string XmlAssinado { get; set; }
        public DateTime? DhRecbto { get; set; }
        public TipoAmbiente TpAmb { get; set; }
        public TipoRetornoCTe TipoRetorno { get; set; }
        public int? CStatAtual { get; set; }
        public string VerAplic { get; set; }
        public DateTime? DhRegEvento { get; set; }
        public string DigVal { get; set; }
        public string TpEvento { get; set; }
        public string Mod { get; set; }
        public string Serie { get; set; }
        public int? NumeroInicial { get; set; }
        public int? NumeroFinal { get; set; }
        public int? Ano { get; set; }
        public string NRec { get; set; }
        /// <summary>
        /// Starts as an empty list, so callers can add status messages without a null check.
        /// </summary>
        public List<MotivoStatusDto> Mensagens { get; set; } = new List<MotivoStatusDto>();
    }
}
