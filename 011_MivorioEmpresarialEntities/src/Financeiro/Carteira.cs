/*
 * Maps TBL_FINANCEIRO_CARTEIRA rows through LINQ to SQL, keyed by CD_CARTEIRA. Besides the
 * description and the user and date columns, it holds boolean X_ flags and DDA-related text and
 * numeric settings. The class only carries values; any effect of the flags comes from the code
 * that reads them.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Financeiro
{
    [Table(Name = "TBL_FINANCEIRO_CARTEIRA")]
    public class Carteira : IEntidadeBase
    {
        #region Propriedades

        [Column(Name = "CD_CARTEIRA", IsPrimaryKey = true)]
        public Int32 Codigo { get; set; }

        [Column(Name = "DS_CARTEIRA")]
        public String Descricao { get; set; }

        [Column(Name = "DS_FORMA_PAGAMENTO_DDA")]
        public String DescricaoFormaPagamentoDda { get; set; }

        [Column(Name = "DS_CODIGOS_OCORRENCIAS_DDA")]
        public String DescricaoCodigosOcorrenciasDda { get; set; }

        [Column(Name = "CD_USUARIO")]
        public Int32 CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public Int32 CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "X_IMPRIME_BOLETO")]
        public Boolean ImprimeBoleto { get; set; }

        [Column(Name = "X_SOMENTE_VENDA")]
        public Boolean SomenteVenda { get; set; }

        [Column(Name = "X_EXIBIR_ABERTURA_FECHAMENTO_CAIXA")]
        public Boolean ExibirAberturaFechamentoCaixa { get; set; }

        /// <summary>
        /// CodigoConvenio is a String here, while Convenios keys CD_CONVENIO as an Int32, so
        /// matching the two needs a conversion.
        /// </summary>
        [Column(Name = "CD_CONVENIO")]
        public String CodigoConvenio { get; set; }

        [Column(Name = "X_BAIXAR_PARCELA_DEVOLUCAO")]
        public Boolean BaixarParcelaDevolucao { get; set; }

        /// <summary>
        /// TipoServico is a non-nullable Int32, so a new object starts at 0 until it is set.
        /// </summary>
        [Column(Name = "NR_TIPO_SERVICO_DDA")]
        public Int32 TipoServico { get; set; }
        #endregion
    }
}
