/*
 * Maps one payment method of an order to TBL_PEDIDOS_FORMAS_PAGAMENTO and keeps its installments
 * in memory. Column-tagged members are read and written through LINQ to SQL, while Parcelas and
 * the members tagged only with Campo have no Column attribute and are never filled from the table.
 * Installments are added through AdicionarParcela, which creates the list on first use and stores
 * each parcel as the PagamentoParcelaPedido produced by Mapeador.Mapear.
 */
using Mivorio.Mapper;
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Linq;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Mapper.Anotacoes.Base;

namespace Mivorio.Empresarial.Entities.Faturamento.Pedido
{
    [Table(Name = "TBL_PEDIDOS_FORMAS_PAGAMENTO")]
    public class PagamentoPedido : IPagamento
    {
        [Column(Name = "CD_PAGAMENTO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }

        /// <summary>
        /// The enum is stored in a numeric column, so renumbering TipoPagamento members changes how
        /// existing rows are read.
        /// </summary>
        [Column(Name = "NR_TIPO_PAGAMENTO")]
        public TipoPagamento TipoPagamento { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public int? CodigoCarteira { get; set; }

        [Column(Name = "DS_INTERVALO_VENCIMENTO")]
        public string IntervaloVencimento { get; set; }

        [Column(Name = "VL_VALOR")]
        public decimal Valor { get; set; }

        [Column(Name = "CD_MOEDA")]
        public int? CodigoMoeda { get; set; }

        [Column(Name = "VL_VALOR_MOEDA")]
        public decimal ValorMoeda { get; set; }

        /// <summary>
        /// Not mapped to any column: stays null on a loaded row until set or until AdicionarParcela
        /// first runs.
        /// </summary>
        public List<IPagamentoParcela> Parcelas { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "X_UTILIZOU_FORMA_PAGAMENTO_CABECALHO")]
        public bool UtilizouFormaPagamentoCabecalho { get; set; }

        /// <summary>
        /// In-memory values only, with no Column attribute, so they are never saved and start at
        /// their defaults when a row is loaded.
        /// </summary>
        [Campo(Ignorar = true)]
        public decimal ValorTotalJurosCompostos { get; set; }

        [Campo(Ignorar = true)]
        public decimal ValorTroco { get; set; }

        [Campo(Ignorar = true)]
        public bool TransacaoCredito { get; set; }

        /// <summary>
        /// Appends an installment, creating the list when it is still null, so callers need not
        /// prepare Parcelas first.
        /// </summary>
        public void AdicionarParcela(IPagamentoParcela parcela)
        {
            if (Parcelas == null)
            {
                // Builds an empty List<IPagamentoParcela>; the cast of an empty
                // PagamentoParcelaPedido list yields no elements, only the right element type.
                Parcelas = new List<PagamentoParcelaPedido>().Cast<IPagamentoParcela>().ToList();
            }

            // What is stored is the result of Mapeador.Mapear with PagamentoParcelaPedido as the
            // target type, not the argument reference as passed.
            Parcelas.Add(Mapeador.Mapear<PagamentoParcelaPedido, object>(parcela, null));
        }
    }
}
