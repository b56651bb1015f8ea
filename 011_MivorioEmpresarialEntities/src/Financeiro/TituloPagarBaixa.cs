/*
 * Maps one settlement of a payable title to TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS and stores
 * properties only. A settlement is tied to its title by CodigoLancamento and to an installment by
 * NumeroParcela. The amount paid and each adjustment (interest, discount, fine, other additions
 * and other deductions) sit in separate decimal columns, and nothing here combines them into a net
 * figure.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Financeiro
{
    [Table(Name = "TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS")]
    public class TituloPagarBaixa : ITituloBaixa, IEntidadeBase
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        /// <summary>
        /// Holds the CD_LANCAMENTO key of the parent TituloPagar row. No Association attribute is
        /// declared, so the value is neither checked nor navigated here.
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
        [Column(Name = "VL_PAGAMENTO")]
        public decimal ValorPagamento { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }
        /// <summary>
        /// The cashier, origin, currency and bank-account codes are nullable, so a settlement may
        /// be stored without any of them.
        /// </summary>
        [Column(Name = "CD_CAIXA")]
        public int? CodigoCaixa { get; set; }
        [Column(Name = "CD_ORIGEM_DADOS")]
        public int? CodigoOrigemDados { get; set; }
        [Column(Name = "CD_MOEDA")]
        public int? CodigoMoeda { get; set; }
        [Column(Name = "CD_CONTA_CORRENTE")]
        public int? CodigoContaCorrente { get; set; }
        [Column(Name = "VL_JURO")]
        public decimal ValorJuros { get; set; }
        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }
        [Column(Name = "VL_MULTA")]
        public decimal ValorMulta { get; set; }
        [Column(Name = "VL_OUTROS_ACRESCIMOS_CP")]
        public decimal ValorOutrosAcrescimos { get; set; }
        [Column(Name = "VL_OUTRAS_DEDUCOES_CP")]
        public decimal ValorOutrasDeducoes { get; set; }
    }
}
