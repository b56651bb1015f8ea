/*
 * Holds the configuration of one title situation as settable properties with no behavior: optional
 * codes for fee and transfer accounting, a description, situation and fee kinds, a fee value and a
 * transfer flag.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.AtualizacaoSituacaoTitulo
{
    public sealed class SituacaoTitulo
    {
        #region Propriedades
        public int? cdCentroCustoTaxa { get; set; }

        public int? cdContaContabilTaxa { get; set; }

        public int? cdContaCorrenteTransferencia { get; set; }

        public int? cdHistoricoTaxa { get; set; }

        public int? cdHistoricoTransferencia { get; set; }

        public string dsSituacaoTitulo { get; set; }

        public Enumerador.TipoSituacaoTitulo nrTipoSituacao { get; set; }

        public Enumerador.TipoTaxaOperacao nrTipoTaxa { get; set; }

        public decimal vlTaxa { get; set; }

        /// <summary>
        /// Defaults to false, like every bool here; nothing in this class links it to the transfer
        /// codes above.
        /// </summary>
        public bool xGerarTransferencia { get; set; }
        #endregion Propriedades
    }
}
