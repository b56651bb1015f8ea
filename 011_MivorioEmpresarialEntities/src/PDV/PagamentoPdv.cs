/*
 * Holds one payment of a PDV sale as a LINQ to SQL entity on TBL_PDV_FORMAS_PAGAMENTO_MULTIPLAS.
 * PdvFormasPagamentoMultiplas maps the same table with more of its columns. LINQ to SQL reads and
 * writes only the properties that carry a Column attribute. The properties tagged Campo(Ignorar =
 * true) have no column and exist only in memory to fill out the IPagamento and IPagamentoCartao
 * contracts. CodigoLancamento holds CD_PDV, the column name that Pdv uses as its key, and that
 * value ties a payment row to its sale.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.PDV
{
	[Table(Name = "TBL_PDV_FORMAS_PAGAMENTO_MULTIPLAS")]    
	public class PagamentoPdv : Faturamento.IPagamento, IEntidadeBase, Financeiro.Cartoes.IPagamentoCartao
	{
        /// <summary>
        /// CD_ID is the row key here and in PdvFormasPagamentoMultiplas, so both classes address
        /// the same record by the same value.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
		public int Codigo { get; set; }

        [Column(Name = "CD_PDV")]
		public int CodigoLancamento { get; set; }

		[Mapper.Anotacoes.Base.Campo(Ignorar = true)]
		public int CodigoPagamento { get; set; }

		[Mapper.Anotacoes.Base.Campo(Ignorar = true)]
		public int? CodigoMoeda { get; set; }

		[Mapper.Anotacoes.Base.Campo(Ignorar = true)]
		public Faturamento.Enumeradores.TipoPagamento TipoPagamento { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO")]
		public int CodigoFormaPagamento { get; set; }

        [Column(Name = "VL_PAGAMENTO")]
		public decimal Valor { get; set; }

        [Column(Name = "VL_TROCO")]
		public decimal ValorTroco { get; set; }
		
        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
		public decimal ValorMoeda { get; set; }

		[Mapper.Anotacoes.Base.Campo(Ignorar = true)]
		public decimal ValorTotalJurosCompostos { get; set; }

		[Mapper.Anotacoes.Base.Campo(Ignorar = true)]
		public bool UtilizouFormaPagamentoCabecalho { get; set; }

		[Mapper.Anotacoes.Base.Campo(Ignorar = true)]
		public int CodigoUsuario { get; set; } 

		[Mapper.Anotacoes.Base.Campo(Ignorar = true)]
		public int CodigoUsuarioAtualizou { get; set; }

		[Column(Name = "CD_TIPO_PAGAMENTO_CARTAO")]
		public Faturamento.Enumeradores.TipoPagamentoCartao? TipoPagamentoCartao { get; set; }

        [Mapper.Anotacoes.Base.Campo(Ignorar = true)]
		public int CodigoUsuarioAtualizo { get; set; }
	
		[Column(Name = "DS_NSU")]
		public string Nsu { get; set; }

		[Mapper.Anotacoes.Base.Campo(Ignorar = true)]
		public string NsuHost { get; set; }

		[Column(Name = "DS_RECIBO_OPERADORA")]
		public string ReciboOperadora { get; set; }

		[Column(Name = "DS_BANDEIRA_MFE")]
		public string Bandeira { get; set; }

		[Mapper.Anotacoes.Base.Campo(Ignorar = true)]
		public string Nome { get; set; }

		[Mapper.Anotacoes.Base.Campo(Ignorar = true)]
		public string NumeroCartao { get; set; }

		[Column(Name = "NR_PARCELAS")]
		public int? NumeroParcelas { get; set; }

		[Column(Name = "DT_CANCELAMENTO_TEF")]
		public DateTime? DataCancelamento { get; set; }

		[Mapper.Anotacoes.Base.Campo(Ignorar = true)]
		public string IntervaloVencimento { get; set; } = string.Empty;

		/// <summary>
		/// DateTime.Now is taken when the object is built, and this property has no column, so a
		/// row loaded from the table also carries the time it was loaded rather than a stored date.
		/// </summary>
		[Mapper.Anotacoes.Base.Campo(Ignorar = true)]
		public DateTime DataCadastro { get; set; } = DateTime.Now;

		[Mapper.Anotacoes.Base.Campo(Ignorar = true)]
		public DateTime DataAtualizacao { get; set; } = DateTime.Now;

		[Mapper.Anotacoes.Base.Campo(Ignorar = true)]
		public Financeiro.Enumeradores.TipoCartao TipoCartao { get; set; }
		
		[Column(Name = "CD_ID_PAGAMENTO_STONE")]
		public string CodigoIdPagamentoStone { get; set; }

        /// <summary>
        /// This property is not nullable here, whereas PdvFormasPagamentoMultiplas reads
        /// X_CONFIRMADO_TEF as bool?.
        /// </summary>
        [Column(Name = "X_CONFIRMADO_TEF")]
		public bool ConfirmadoTef { get; set; }


		[Mapper.Anotacoes.Base.Campo(Ignorar = true)]
		public System.Collections.Generic.List<Faturamento.IPagamentoParcela> Parcelas { get; set; }
		
		[Mapper.Anotacoes.Base.Campo(Ignorar = true)]
		public bool TransacaoCredito { get; set; }
		
		/// <summary>
		/// Starts at 0 instead of null, so a new payment writes 0 to CD_CARTEIRA unless a caller
		/// sets null; PdvFormasPagamentoMultiplas maps the same column as a plain int.
		/// </summary>
		[Column(Name = "CD_CARTEIRA")]
        public int? CodigoCarteira { get; set; } = 0;

        public void AdicionarParcela(Faturamento.IPagamentoParcela parcela)
		{
		}
	}
}
