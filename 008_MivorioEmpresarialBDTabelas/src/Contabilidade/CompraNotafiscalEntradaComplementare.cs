/*
 * Maps each row of TBL_COMPRAS_NOTAFISCAL_ENTRADA_COMPLEMENTARES for LinqToDB, holding a
 * complementary rate, base and value for one entry, item and operation. Its columns are the same
 * as those of NotaEmitidaComplementare except that CD_ENTRADA takes the place of CD_NOTA, and it
 * inherits whatever TabelaBase declares.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Contabilidade
{
    [Table(Name="TBL_COMPRAS_NOTAFISCAL_ENTRADA_COMPLEMENTARES")]
    public class CompraNotafiscalEntradaComplementare : TabelaBase
    {
        /// <summary>
        /// The database generates this key, so LinqToDB skips it on insert.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, IsIdentity = true)]
        public int CodigoId { get; set; }

        [Column(Name = "CD_ENTRADA")]
        public int CodigoEntrada { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        [Column(Name = "CD_OPERACAO")]
        public int CodigoOperacao { get; set; }

        [Column(Name = "AL_COMPLEMENTAR")]
        public decimal AliquotaComplementar { get; set; }

        [Column(Name = "VL_BASE_COMPLEMENTAR")]
        public decimal ValorBaseComplementar { get; set; }

        [Column(Name = "VL_COMPLEMENTAR")]
        public decimal ValorComplementar { get; set; }

        /// <summary>
        /// Nullable, so a row may carry no material code.
        /// </summary>
        [Column(Name = "CD_MATERIAL")]
        public int? CodigoMaterial { get; set; }

        [Column(Name = "DS_DESCRICAO_COMPLEMENTAR")]
        public string DescricaoDescricaoComplementar { get; set; }
    }
}
