/*
 * Maps the tax grid header table and its item table for linq2db. Each GradeTributariaItem points
 * to its header through CodigoGrade and stores, for one combination of classification, state,
 * branch and company, the natures and the ICMS, PIS and COFINS rates, reductions and margins. No
 * associations are declared, so the links to other tables must be joined by hand.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    #region TABELA GRADE TRIBUTÁRIA

    [Table(Name = "TBL_GRADE_TRIBUTARIA")]
    public class GradeTributaria : TabelaBase
    {
        [Column(Name = "CD_GRADE", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "DS_GRADE")]
        public string DescricaoGrade { get; set; }
    }

    #endregion

    [Table(Name = "TBL_GRADE_TRIBUTARIA_ITENS")]
    public class GradeTributariaItem : TabelaBase
    {
        /// <summary>
        /// Key without SkipOnInsert, so the caller assigns CD_ID on insert.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// Holds the CD_GRADE value of the parent GradeTributaria row.
        /// </summary>
        [Column(Name = "CD_GRADE")]
        public int CodigoGrade { get; set; }

        /// <summary>
        /// CD_CLASSIFICACAO, CD_ESTADO and CD_FILIAL share their names with the key columns of
        /// TBL_ENTIDADES_CLASSIFICACAO, TBL_ENDERECO_ESTADOS and TBL_EMPRESAS_FILIAIS.
        /// </summary>
        [Column(Name = "CD_CLASSIFICACAO")]
        public int CodigoClassificacao { get; set; }

        [Column(Name = "CD_ESTADO")]
        public int CodigoEstado { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column(Name = "CD_TIPODOCUMENTO")]
        public int? CodigoTipoDocumento { get; set; }

        [Column(Name = "DS_OBSERVACOES")]
        public string Observacoes { get; set; }

        /// <summary>
        /// Unlike the entry and exit natures below, this one is non-nullable, so an unset value is
        /// stored as 0 instead of NULL.
        /// </summary>
        [Column(Name = "CD_CME_SIMPLES_REMESSA")]
        public int CodigoNaturezaSimplesRemessa { get; set; }

        [Column(Name = "CD_CME_ENTRADA")]
        public int? CodigoNaturezaEntrada { get; set; }

        [Column(Name = "CD_CME_SAIDA")]
        public int? CodigoNaturezaSaida { get; set; }

        [Column(Name = "AL_ICMS")]
        public decimal AliquotaIcms { get; set; }

        [Column(Name = "AL_ICMS_SUBST")]
        public decimal AliquotaIcmsSubstituicao { get; set; }
        [Column(Name = "AL_ICMS_MARGEM_LUCRO")]
        public decimal AliquotaIcmsMargemLucro { get; set; }

        [Column(Name = "NR_PERCENTUAL_RED_ICMS")]
        public decimal PercentualReducaoIcms { get; set; }

        [Column(Name = "NR_PERCENTUAL_RED_ICMSST")]
        public decimal PercentualReducaoIcmsSubstituicao { get; set; }

        [Column(Name = "NR_MARGEM_SITUACAO_TRIBUTARIA")]
        public decimal MargemTributaria { get; set; }

        [Column(Name = "NR_MARGEM_SITUACAO_TRIBUTARIA_AJUSTAVEL")]
        public decimal MargemTributariaAjustavel { get; set; }

        [Column(Name = "NR_MARGEM_LUCRO")]
        public decimal MargemLucro { get; set; }

        [Column(Name = "VL_PAUTA")]
        public decimal ValorPauta { get; set; }

        [Column(Name = "AL_PIS")]
        public decimal AliquotaPis { get; set; }

        [Column(Name = "AL_COFINS")]
        public decimal AliquotaCofins { get; set; }
    }
}
