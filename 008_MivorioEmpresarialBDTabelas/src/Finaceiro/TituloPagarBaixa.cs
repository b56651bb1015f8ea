/*
 * Maps one settlement of a payable title installment from TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS,
 * recording the amount paid with its fine, interest and discount, the payment date, the cash
 * register and audit data. Each row points back to its installment through CD_LANCAMENTO and
 * NR_PARCELA, the same columns the title and installment tables use.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.BD.Enumeradores;

namespace Mivorio.Empresarial.BD.Tabelas.Finaceiro
{
    [LinqToDB.Mapping.Table(Name = "TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS")]
    public class TituloPagarBaixa
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        /// <summary>
        /// CD_LANCAMENTO together with NR_PARCELA locates the settled installment. This mapping
        /// declares no uniqueness on that pair.
        /// </summary>
        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }
        [Column(Name = "CD_TABELA_CONTABIL")]
        public int? CodigoTabelaContabil { get; set; }
        [Column(Name = "NR_PARCELA")]
        public int NumeroParcela { get; set; }
        [Column(Name = "CD_ITEM")]
        public int CodigoItem { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        /// <summary>
        /// Payment, fine, interest and discount are stored as separate columns, and the mapping
        /// computes no net amount from them.
        /// </summary>
        [Column(Name = "VL_PAGAMENTO")]
        public decimal ValorPagamento { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuarioCadastrou { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizo { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public System.DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public System.DateTime DataAtualizacao { get; set; }
        [Column(Name = "CD_CAIXA")]
        public int? CodigoCaixa { get; set; }
        [Column(Name = "CD_ORIGEM_DADOS")]
        public int? CodigoOrigemDados { get; set; }
        [Column(Name = "CD_MOEDA")]
        public int? CodigoMoeda { get; set; }
        [Column(Name = "DT_PAGAMENTO")]
        public System.DateTime DataPagamento { get; set; }
        [Column(Name = "VL_MULTA")]
        public decimal ValorMulta { get; set; }
        [Column(Name = "VL_JURO")]
        public decimal ValorJuros { get; set; }
        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }
    }
}
