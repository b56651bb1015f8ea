/*
 * Maps each row of SEL_GRADE_TRIBUTARIA_ITENS onto a flat object through LINQ to SQL Table and
 * Column attributes, with each property bound by name to the column given in its attribute. The
 * class has no behavior of its own. Each row carries codes next to their matching descriptions
 * (cdCmeSaida with dsCmeSaida, cdFilial with dsFilial), decimal rates and margins, and flag
 * columns. No member is marked IsPrimaryKey, so LINQ to SQL can read these objects but will not
 * insert, update or delete them.
 */
using System;
using System.Data.Linq.Mapping;
using System.Data.SqlTypes;
using Mivorio.Empresarial.Dominio.Atributos;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    /// <summary>
    /// Renaming a property leaves the mapping intact as long as its Column Name stays the same.
    /// Changing the Name string instead rebinds the property to a different column, or makes the
    /// query fail when it runs if no such column exists.
    /// </summary>
    [Table(Name = "SEL_GRADE_TRIBUTARIA_ITENS")]
    public class GradeTributariaItens
    {
        /// <summary>
        /// The int, DateTime, decimal and bool properties are non-nullable and need a value in
        /// every row read, because LINQ to SQL throws when a NULL reaches one of them. Only the
        /// int? and bool? members below can take NULL.
        /// </summary>
        [Column(Name = "CD_GRADE")]
        public int cdGrade { get; set; }

        [Column(Name = "CD_ESTADO")]
        public int cdEstado { get; set; }

        [Column(Name = "CD_ID")]
        public int cdId { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int cdUsuarioat { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }

        [Column(Name = "AL_ICMS_MARGEM_LUCRO")]
        public decimal alIcmsMargemLucro { get; set; }

        [Column(Name = "NR_PERCENTUAL_RED_ICMS")]
        public decimal nrPercentualRedIcms { get; set; }

        [Column(Name = "NR_MARGEM_SITUACAO_TRIBUTARIA")]
        public decimal nrMargemSituacaoTributaria { get; set; }

        [Column(Name = "NR_MARGEM_LUCRO")]
        public decimal nrMargemLucro { get; set; }

        [Column(Name = "VL_PAUTA")]
        public decimal vlPauta { get; set; }

        [Column(Name = "DS_LOGIN")]
        public string dsLogin { get; set; }

        [Column(Name = "DS_LOGINAT")]
        public string dsLoginat { get; set; }

        [Column(Name = "DS_UF")]
        public string dsUf { get; set; }

        [Column(Name = "DS_ESTADO")]
        public string dsEstado { get; set; }

        [Column(Name = "AL_ICMS")]
        public decimal alIcms { get; set; }

        [Column(Name = "AL_ICMS_SUBST")]
        public decimal alIcmsSubst { get; set; }

        /// <summary>
        /// Being int?, this lets a row have no code here. The paired description, dsCmeSaida, is a
        /// string and can likewise come back null.
        /// </summary>
        [Column(Name = "CD_CME_SAIDA")]
        public int? cdCmeSaida { get; set; }

        [Column(Name = "CD_CME_ENTRADA")]
        public int? cdCmeEntrada { get; set; }

        [Column(Name = "DS_CME_SAIDA")]
        public string dsCmeSaida { get; set; }

        [Column(Name = "DS_CME_ENTRADA")]
        public string dsCmeEntrada { get; set; }

        [Column(Name = "CD_CLASSIFICACAO")]
        public int? cdClassificacao { get; set; }

        [Column(Name = "DS_CLASSIFICACAO")]
        public string dsClassificacao { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int? cdFilial { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int? cdEmpresa { get; set; }

        [Column(Name = "DS_FILIAL")]
        public string dsFilial { get; set; }

        [Column(Name = "DS_GRADE")]
        public string dsGrade { get; set; }

        [Column(Name = "NR_PERCENTUAL_RED_ICMSST")]
        public decimal nrPercentualRedIcmsst { get; set; }

        [Column(Name = "CD_CME_SIMPLES_REMESSA")]
        public int? cdCmeSimplesRemessa { get; set; }

        [Column(Name = "DS_CME_SIMPLES_REMESSA")]
        public string dsCmeSimplesRemessa { get; set; }

        [Column(Name = "DS_OBSERVACOES")]
        public string dsObservacoes { get; set; }

        [Column(Name = "DS_GERAR_GNRE_ST")]
        public string dsGerarGnreSt { get; set; }

        [Column(Name = "CD_TIPODOCUMENTO")]
        public int? cdTipodocumento { get; set; }

        [Column(Name = "DS_TIPODOCUMENTO")]
        public string dsTipodocumento { get; set; }

        [Column(Name = "NR_MARGEM_SITUACAO_TRIBUTARIA_AJUSTAVEL")]
        public decimal nrMargemSituacaoTributariaAjustavel { get; set; }

        /// <summary>
        /// These two flags are bool?, unlike xFreteBicms, xFreteBipi and xGerarGnreSt. A null here
        /// means the column held NULL, which is a third state apart from true and false.
        /// </summary>
        [Column(Name = "X_IPI_BICMS")]
        public bool? xIpiBicms { get; set; }

        [Column(Name = "X_IPI_BICMSST")]
        public bool? xIpiBicmsst { get; set; }

        [Column(Name = "X_FRETE_BICMS")]
        public bool xFreteBicms { get; set; }

        [Column(Name = "X_FRETE_BIPI")]
        public bool xFreteBipi { get; set; }

        [Column(Name = "X_GERAR_GNRE_ST")]
        public bool xGerarGnreSt { get; set; }

        [Column(Name = "AL_PIS")]
        public decimal alPis { get; set; }

        [Column(Name = "AL_COFINS")]
        public decimal alCofins { get; set; }
    }
}
