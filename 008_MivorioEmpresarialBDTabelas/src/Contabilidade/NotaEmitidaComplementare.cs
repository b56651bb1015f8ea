/*
 * Maps TBL_NOTAS_EMITIDAS_COMPLEMENTARES for LinqToDB, with one row per complementary rate, base
 * and value for a note item under an operation. Its columns mirror
 * CompraNotafiscalEntradaComplementare, except that CD_NOTA replaces CD_ENTRADA, and it inherits
 * whatever TabelaBase declares.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Contabilidade
{
    [Table(Name="TBL_NOTAS_EMITIDAS_COMPLEMENTARES")]
    public class NotaEmitidaComplementare : TabelaBase
    {
        /// <summary>
        /// The database generates this key, so LinqToDB leaves it out of inserts.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true, IsIdentity = true)]
        public int CodigoId { get; set; }

        [Column(Name = "CD_NOTA")]
        public int CodigoNota { get; set; }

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
        /// Nullable, so an item may have no material code.
        /// </summary>
        [Column(Name = "CD_MATERIAL")]
        public int? CodigoMaterial { get; set; }

        [Column(Name = "DS_DESCRICAO_COMPLEMENTAR")]
        public string DescricaoDescricaoComplementar { get; set; }
    }
}
