/*
 * Maps each row of TBL_NOTAS_EMITIDAS_FORMAS_PAGAMENTO_CARTAO to an object through LINQ to SQL
 * attributes. The column list is the same as in FormaPagamentoCartaoNotaFiscal, so the table name
 * is the only difference, and both classes can be used through IFormaPagamentoCartao.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Financeiro.Cartoes
{
    [Table(Name = "TBL_NOTAS_EMITIDAS_FORMAS_PAGAMENTO_CARTAO")]
    public class FormaPagamentoCartaoOutrasNotas : IFormaPagamentoCartao
    {
        [Column(Name = "CD_CODIGO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_PAGAMENTO")]
        public int CodigoPagamento { get; set; }

        [Column(Name = "NR_TIPO_PAGAMENTO_CARTAO")]
        public int NumeroTipoPagamentoCartao { get; set; }

        /// <summary>
        /// DateTime is not nullable, so a row read through this mapping needs a value in this
        /// column.
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizo { get; set; }

        [Column(Name = "DS_NSU")]
        public string DescricaoNsu { get; set; }
    }
}
