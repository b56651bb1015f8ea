/*
 * Maps one row of TBL_CADASTRO_COMPLEMENTARES for LinqToDB: a base value and rate for an
 * operation, state and optional material, scoped by company and branch. The three associations
 * join on plain key columns of this class and load only when a query asks for them.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Contabilidade
{
    [Table(Name = "TBL_CADASTRO_COMPLEMENTARES")]
    public class CadastroComplementare : TabelaBase
    {
        /// <summary>
        /// The database generates CD_ID, and the column is left out of both INSERT and UPDATE
        /// statements, so any value set here is not written.
        /// </summary>
        [Column(Name = "CD_ID", IsIdentity = true, SkipOnInsert = true, SkipOnUpdate = true, IsPrimaryKey = true)]
        public int CodigoId { get; set; }

        /// <summary>
        /// Joins through CodigoOperacao; assigning a different OperacaoFiscal object does not
        /// change the stored key.
        /// </summary>
        [Association(ThisKey = nameof(CodigoOperacao), OtherKey = nameof(OperacaoFiscal.CodigoOperacaoFiscal))]
        public OperacaoFiscal OperacaoFiscal { get; set; }

        [Column(Name = "CD_CME")]
        public int CodigoNatureza { get; set; }

        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }

        [Column(Name = "CD_OPERACAO")]
        public int CodigoOperacao { get; set; }

        /// <summary>
        /// Nullable, so a row may have no material, and the Material association then finds no
        /// match.
        /// </summary>
        [Column(Name = "CD_MATERIAL")]
        public int? CodigoMaterial { get; set; }

        [Association(ThisKey = nameof(CodigoMaterial), OtherKey = nameof(Material.Codigo))]
        public Material Material { get; set; }

        [Column(Name = "CD_UF")]
        public int CodigoUf { get; set; }

        [Association(ThisKey = nameof(CodigoUf), OtherKey = nameof(Estado.Codigo))]
        public Estado Estado { get; set; }

        [Column(Name = "VL_BASE_CALCULO")]
        public decimal ValorBaseCalculo { get; set; }

        [Column(Name = "PR_ALIQUOTA")]
        public decimal PorcentagemAliquota { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
    }
}
