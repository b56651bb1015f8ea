/*
 * Maps one card payment record to the TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO_CARTAO table through
 * LINQ to SQL attributes and exposes it as IPagamentoCartao. The class has only auto-properties
 * and no logic. CodigoPagamento holds the key of the payment this record belongs to, but no
 * Association attribute ties the two, so any link is made by callers comparing key values.
 */
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Entities.Financeiro.Enumeradores;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Financeiro.Cartoes
{
    [Table(Name = "TBL_NOTAS_FATURAMENTO_FORMAS_PAGAMENTO_CARTAO")]
    public class PagamentoCartaoNotaFiscal : IPagamentoCartao
    {
        /// <summary>
        /// IsDbGenerated is not set, so LINQ to SQL includes this value in the INSERT instead of
        /// reading a generated one back.
        /// </summary>
        [Column(Name = "CD_CODIGO", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        [Column(Name = "CD_PAGAMENTO")]
        public int CodigoPagamento { get; set; }
        [Column(Name = "NR_TIPO_PAGAMENTO_CARTAO")]
        public TipoPagamentoCartao? TipoPagamentoCartao { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizo { get; set; }
        [Column(Name = "DS_NSU")]
        public string Nsu { get; set; }
        [Column(Name = "DS_NSU_HOST")]
        public string NsuHost { get; set; }
        [Column(Name = "DS_RECIBO_OPERADORA")]
        public string ReciboOperadora { get; set; }
        [Column(Name = "DS_BANDEIRA")]
        public string Bandeira { get; set; }
        [Column(Name = "DS_NOME")]
        public string Nome { get; set; }
        [Column(Name = "DS_NUMERO_CARTAO")]
        public string NumeroCartao { get; set; }
        [Column(Name = "NR_PARCELAS")]
        public int? NumeroParcelas { get; set; }
        [Column(Name = "DT_CANCELAMENTO")]
        public DateTime? DataCancelamento { get; set; }
        [Column(Name = "NR_TIPO_CARTAO")]
        public TipoCartao TipoCartao { get; set; }
        [Column(Name = "CD_ID_PAGAMENTO_STONE")]
        public string CodigoIdPagamentoStone { get; set; }
    }
}
