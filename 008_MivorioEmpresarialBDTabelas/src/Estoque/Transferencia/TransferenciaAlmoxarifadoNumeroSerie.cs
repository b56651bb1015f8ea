/*
 * Maps TBL_TRANSFERENCIA_ALMOXARIFADO_NUMERO_SERIE for LinqToDB. Each row records one serial
 * number under a transfer item, with material, lançamento, entry almoxarifado, observation,
 * company and branch.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.Transferencia
{
    [Table(Name = "TBL_TRANSFERENCIA_ALMOXARIFADO_NUMERO_SERIE")]
    public class TransferenciaAlmoxarifadoNumeroSerie : TabelaBase
    {
        /// <summary>
        /// CD_ID is an identity key skipped on both insert and update, so the database owns its
        /// value and entity updates never rewrite it.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, IsIdentity = true, SkipOnInsert = true, SkipOnUpdate = true)]
        public int CodigoId { get; set; }

        [Column(Name = "CD_ITEM_TRANSFERENCIA")]
        public int CodigoItemTransferencia { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }

        [Column(Name = "CD_ALMOXARIFADO_ENTRADA")]
        public int CodigoAlmoxarifadoEntrada { get; set; }

        /// <summary>
        /// The initializer makes a new object write empty text instead of NULL when no serial is
        /// set. DescricaoObs below has no initializer and stays null.
        /// </summary>
        [Column(Name = "DS_NR_SERIE")]
        public string DescricaoNumeroSerie { get; set; } = string.Empty;

        [Column(Name = "DS_OBS")]
        public string DescricaoObs { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
    }
}
