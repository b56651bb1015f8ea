/*
 * Maps one installment of an order payment to TBL_PEDIDOS_PARCELAS through LINQ to SQL attributes.
 * It is the concrete parcel type that PagamentoPedido.AdicionarParcela maps incoming parcels to
 * before storing them.
 */
using System;
using System.Data.Linq.Mapping;
using Mivorio.Mapper.Anotacoes;
using Mivorio.Mapper.Anotacoes.Base;

namespace Mivorio.Empresarial.Entities.Faturamento.Pedido
{
    [Table(Name = "TBL_PEDIDOS_PARCELAS")]
    public class PagamentoParcelaPedido : IPagamentoParcela
    {
        [FiltroPadrao(true)]
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// Links the installment to its parent payment row.
        /// </summary>
        [Column(Name = "CD_PAGAMENTO")]
        public int CodigoPagamento { get; set; }

        /// <summary>
        /// The property is called CodigoLancamento but it is bound to CD_PEDIDO, so this holds the
        /// order's code.
        /// </summary>
        [Column(Name = "CD_PEDIDO")]
        public int CodigoLancamento { get; set; }

        [Column(Name = "NR_PARCELA")]
        public int NumeroParcela { get; set; }

        [Column(Name = "DT_VENCIMENTO")]
        public DateTime DataVencimento { get; set; }

        [Column(Name = "VL_PARCELA")]
        public decimal Valor { get; set; }

        [Column(Name = "VL_PARCELA_MOEDA")]
        public decimal ValorMoeda { get; set; }

        /// <summary>
        /// Nullable so an installment can exist without a wallet; null maps to a NULL column.
        /// </summary>
        [Column(Name = "CD_CARTEIRA")]
        public int? CodigoCarteira { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        /// <summary>
        /// Has no Column attribute, so LINQ to SQL neither loads nor saves it; it is only filled in
        /// memory and starts at 0 on every loaded row.
        /// </summary>
        [Campo(Ignorar = true)]
        public decimal ValorJurosCompostos { get; set; }
    }
}
