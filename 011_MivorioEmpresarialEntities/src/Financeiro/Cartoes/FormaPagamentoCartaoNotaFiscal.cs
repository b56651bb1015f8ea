/*
 * Maps each row of TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO_CARTAO to an object through LINQ to SQL
 * attributes. Its columns match FormaPagamentoCartaoOutrasNotas, which maps another table, and
 * both implement IFormaPagamentoCartao so callers can handle card payments from either table the
 * same way.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Financeiro.Cartoes
{
    [Table(Name = "TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO_CARTAO")]
    public class FormaPagamentoCartaoNotaFiscal : IFormaPagamentoCartao
    {
        /// <summary>
        /// The DataContext identifies the row by this key when it tracks changes and writes
        /// updates.
        /// </summary>
        [Column(Name = "CD_CODIGO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_PAGAMENTO")]
        public int CodigoPagamento { get; set; }

        [Column(Name = "NR_TIPO_PAGAMENTO_CARTAO")]
        public int NumeroTipoPagamentoCartao { get; set; }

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
