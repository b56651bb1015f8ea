/*
 * Maps one installment row through LINQ to SQL Table and Column attributes and implements
 * IPagamentoParcela; this is the type TransporteConhecimentoFrete.AdicionarParcela stores in its
 * Parcelas list. Persisted columns hold number, due date, value, text and audit fields, while the
 * four Campo(Ignorar = true) members are not persisted by the mapper and start at their type
 * defaults.
 */
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Mapper.Anotacoes.Base;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Cte
{
    [Table(Name = "TBL_TRANSPORTES_CONHECIMENTO_FRETE_PARCELAS")]
	public class TransportesConhecimentoFreteParcelas : IPagamentoParcela, IEntidadeBase
	{
		#region Propriedades

		[Column(Name = "CD_ID", IsPrimaryKey = true)]
		public int Codigo { get; set; }

		/// <summary>
		/// Column CD_CONHECIMENTO, the same name as the header's key column, exposed as
		/// CodigoLancamento; unlike the header's property of that name, this one stores whatever is
		/// assigned.
		/// </summary>
		[Column(Name = "CD_CONHECIMENTO")]
		public int CodigoLancamento { get; set; }

		[Column(Name = "NR_PARCELA")]
		public int NumeroParcela { get; set; }

		[Column(Name = "DT_VENCIMENTO")]
		public DateTime DataVencimento { get; set; }

		[Column(Name = "VL_PARCELA")]
		public decimal Valor { get; set; }

		[Column(Name = "DT_CADASTRO")]
		public DateTime DataCadastro { get; set; }

		[Column(Name = "DT_ATUALIZACAO")]
		public DateTime DataAtualizacao { get; set; }

        [Column(Name = "DS_PARCELA_EXTENSO")]
        public string DescricaoParcelaExtenso { get; set; }

        [Column(Name = "DS_INTERVALOS_VENCIMENTOS")]
        public string DescricaoIntervalosVencimentos { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAtualizou { get; set; }

        [Campo(Ignorar = true)]
        public int CodigoPagamento { get; set; }

        [Campo(Ignorar = true)]
        public int? CodigoCarteira { get; set; }

        [Campo(Ignorar = true)]
        public decimal ValorMoeda { get; set; }

        [Campo(Ignorar = true)]
        public decimal ValorJurosCompostos { get; set; }

        #endregion Propriedades
    }
}
