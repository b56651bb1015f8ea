/*
 * Maps a row of TBL_TIPO_DOCUMENTOS whose flags and codes steer how documents of that type are
 * handled. These cover the operation, default nature, payables and receivables generation,
 * industrialized-sale note, tax grid use, future delivery, NF-e purpose, report visibility and
 * return type.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Faturamento
{
    [Table(Name = "TBL_TIPO_DOCUMENTOS")]
    public class TipoDocumento : IEntidadeBase
    {
        [Column(Name = "CD_TIPODOCUMENTO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_OPERACAO")]
        public int CodigoOperacao { get; set; }

        /// <summary>
        /// The CD_CME column is exposed as CodigoNaturezaOutrasNotas, so queries must use that
        /// property name.
        /// </summary>
        [Column(Name = "CD_CME")]
        public int CodigoNaturezaOutrasNotas { get; set; }

        /// <summary>
        /// The payables and receivables flags are separate columns, so a type may set both, one or
        /// neither.
        /// </summary>
        [Column(Name = "X_GERA_FIN_CP")]
        public bool GerarFinanceiroContasPagar { get; set; }

        [Column(Name = "X_GERA_FIN_CR")]
        public bool GerarFinanceiroContasReceber { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "X_GERA_NOTA_VENDA_PRODUTO_INDUSTRIALIZADO")]
        public bool GeraNotaVendaProdutoIndustrializado { get; set; }

        [Column(Name = "X_UTILIZA_GRADE_TRIBUTARIA")]
        public bool UtilizaGradeTributaria { get; set; }

        /// <summary>
        /// A plain int, with no enum here to name its values.
        /// </summary>
        [Column(Name = "NR_TIPO_ENTREGA_FUTURA")]
        public int NumeroTipoEntregaFutura { get; set; }

        /// <summary>
        /// Also a plain int rather than an enum.
        /// </summary>
        [Column(Name = "NR_FINALIDADE_NFE")]
        public int NumeroFinalidadeNfe { get; set; }

        [Column(Name = "X_EXIBIR_REL_FATURAMENTO")]
        public bool ExibirRelatorioFaturamento { get; set; }

        [Column(Name = "CD_TIPO_DEVOLUCAO")]
        public int CodigoTipoDevolucao { get; set; }
    }
}
