/*
 * LINQ to SQL maps this class to TBL_FINANCEIRO_CONTA_CORRENTE_TRANSFERENCIAS, one row per
 * transfer of ValorTransferencia from the account in CodigoContaCorrenteSaida to the account in
 * CodigoContaCorrenteEntrada. It implements both IEntidadeBase and IMovimentacao, so it can be
 * passed wherever either interface is expected. Codigo is the primary key.
 */
using System;
using System.Data.Linq.Mapping;
using Mivorio.Empresarial.Entities.Faturamento;

namespace Mivorio.Empresarial.Entities.Financeiro
{
	[Table(Name = "TBL_FINANCEIRO_CONTA_CORRENTE_TRANSFERENCIAS")]
	public class ContaCorrenteTransferencia : IEntidadeBase, IMovimentacao
	{
		#region PROPRIEDADES

        [Column(Name = "CD_TRANSFERENCIA", IsPrimaryKey = true)]
		public int Codigo { get; set; }
		[Column(Name = "CD_EMPRESA")]
		public int CodigoEmpresa { get; set; }
		[Column(Name = "CD_FILIAL")]
		public int CodigoFilial { get; set; }
		[Column(Name = "CD_USUARIO")]
		public int CodigoUsuario { get; set; }
		[Column(Name = "CD_USUARIOAT")]
		public int CodigoUsuarioAtualizou { get; set; }
		[Column(Name = "DT_CADASTRO")]
		public DateTime DataCadastro { get; set; }
		[Column(Name = "DT_ATUALIZACAO")]
		public DateTime DataAtualizacao { get; set; }
		[Column(Name = "DT_TRANSFERENCIA")]
		public DateTime DataTransferencia { get; set; }
		/// <summary>
		/// CodigoCaixa is nullable, so a transfer can exist without a cash-register link.
		/// </summary>
		[Column(Name = "CD_CAIXA")]
		public int? CodigoCaixa { get; set; }
		/// <summary>
		/// Both account codes are plain int and must be present in every row.
		/// </summary>
		[Column(Name = "CD_CONTA_CORRENTE_ENTRADA")]
		public int CodigoContaCorrenteEntrada { get; set; }
		[Column(Name = "CD_CONTA_CORRENTE_SAIDA")]
		public int CodigoContaCorrenteSaida { get; set; }
		[Column(Name = "VL_TRANSFERENCIA")]
		public decimal ValorTransferencia { get; set; }
		[Column(Name = "CD_HISTORICO")]
		public int CodigoHistorico { get; set; }
		[Column(Name = "CD_ENTIDADE")]
		public int CodigoEntidade { get; set; }
		[Column(Name = "CD_OPERACAO")]
		public int CodigoOperacao { get; set; }
        /// <summary>
        /// CodigoMoeda may be null while ValorMoeda is a non-nullable decimal, so a transfer
        /// without a currency still carries a currency value, 0 on a new object.
        /// </summary>
        [Column(Name = "CD_MOEDA")]
        public int? CodigoMoeda { get; set; }
        [Column(Name = "VL_MOEDA")]
        public decimal ValorMoeda { get; set; }
        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }
		#endregion
	}
}
