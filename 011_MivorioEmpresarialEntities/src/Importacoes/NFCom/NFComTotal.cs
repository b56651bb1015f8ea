/*
 * Holds the document-level totals of an NFCom. The amounts are nullable and stay null when a total
 * is not set.
 */
namespace Mivorio.Empresarial.Entities.Importacoes.NFCom
{
   public class NFComTotal
    {
        public decimal? ValorItens { get; set; }
        public decimal? ValorBaseCalculoICMS { get; set; }
        public decimal? ValorICMS { get; set; }
        public decimal? ValorCOFINS { get; set; }
        public decimal? ValorPIS { get; set; }
        public decimal? ValorFUST { get; set; }
        public decimal? ValorFUNTTEL { get; set; }
        public decimal? ValorRetidoIRRF { get; set; }
        public decimal? ValorDesconto { get; set; }
        public decimal? ValorOutrasDespesas { get; set; }
        public decimal? ValorTotalNota { get; set; }
        /// <summary>
        /// The IBS/CBS part keeps the situation and classification codes and one shared base,
        /// followed by deferred and due values for the state, municipal and CBS shares. Unlike the
        /// item taxes, it keeps no rates.
        /// </summary>
        public string CodigoSituacaoTributariaIBSCBS { get; set; }
        public string ClassificacaoTributariaIBSCBS { get; set; }
        public decimal? ValorBaseCalculoIBSCBS { get; set; }
        public decimal? ValorDiferimentoIBSEstadual { get; set; }
        public decimal? ValorIBSEstadual { get; set; }
        public decimal? ValorDiferimentoIBSMunicipal { get; set; }
        public decimal? ValorIBSMunicipal { get; set; }
        public decimal? ValorDiferimentoCBS { get; set; }
        public decimal? ValorCBS { get; set; }
    }
}
