/*
 * Maps each requisition header in TBL_REQUISICAO to a LinqToDB entity derived from TabelaBase,
 * with one property per column. CD_REQUISICAO is the only key and the database generates it, while
 * the item table TBL_REQUISICAO_ITENS repeats that column name as part of its own key. The status
 * is typed with the EStatusLancamento enum, reached through the Faturamento alias declared inside
 * the namespace.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Estoque.Requisicao
{
	// Aqui dentro, para que Faturamento não seja o namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.
	using Faturamento = Mivorio.Empresarial.Utilitarios.Enums.Faturamento;

	[Table(Name = "TBL_REQUISICAO")]
	public class Requisicao : TabelaBase
	{
		[Column("X_REQUISICAO_IMPRESSA")]
		public bool BoolRequisicaoImpressa { get; set; }

		[Column("CD_CARTEIRA")]
		public int? CodigoCarteira { get; set; }

		[Column("CD_CENTRO_CUSTO")]
		public int? CodigoCentroCusto { get; set; }

		[Column("CD_CEREAIS")]
		public int? CodigoCereais { get; set; }

		[Column("CD_CONTA_CONTABIL")]
		public int? CodigoContaContabil { get; set; }

		[Column("CD_CONTA_GERENCIAL")]
		public int? CodigoContaGerencial { get; set; }

		/// <summary>
		/// The company, entity, branch and operation codes are plain ints, so a value that is never
		/// assigned is written as 0. Most other code columns here are nullable and are written as
		/// NULL.
		/// </summary>
		[Column("CD_EMPRESA")]
		public int CodigoEmpresa { get; set; }

		[Column("CD_ENTIDADE")]
		public int CodigoEntidade { get; set; }

		[Column("CD_FILIAL")]
		public int CodigoFilial { get; set; }

		[Column("CD_FORMA_PAGAMENTO")]
		public int? CodigoFormaPagamento { get; set; }

		[Column("CD_FUNCIONARIO")]
		public int? CodigoFuncionario { get; set; }

		[Column("CD_LANCAMENTO_ORIGEM")]
		public int? CodigoLancamentoOrigem { get; set; }

		[Column("CD_OBRA")]
		public int? CodigoObra { get; set; }

		[Column("CD_OPERACAO")]
		public int CodigoOperacao { get; set; }

		[Column("CD_ORDEM_PRODUCAO")]
		public int? CodigoOrdemProducao { get; set; }

		[Column("CD_ORDEM_SERVICO")]
		public int? CodigoOrdemServico { get; set; }

		[Column("CD_ORIGEM_DADOS")]
		public int? CodigoOrigemDados { get; set; }

		[Column("CD_PEDIDO")]
		public int? CodigoPedido { get; set; }

		/// <summary>
		/// This column is both key and identity, so inserts leave it out and the database assigns
		/// the number; the new requisition's code has to be read back before it is known.
		/// </summary>
		[Column("CD_REQUISICAO", IsPrimaryKey = true, IsIdentity = true)]
		public int CodigoRequisicao { get; set; }

		/// <summary>
		/// Read and written as EStatusLancamento; LinqToDB converts between the enum and the column
		/// value.
		/// </summary>
		[Column("CD_STATUS")]
		public Faturamento.EStatusLancamento CodigoStatus { get; set; }

		[Column("CD_STATUS_SITUACAO")]
		public int? CodigoStatusSituacao { get; set; }

		[Column("CD_TABELA_CONTABIL")]
		public int? CodigoTabelaContabil { get; set; }

		[Column("CD_USUARIO_AUTORIZOU")]
		public int? CodigoUsuarioAutorizou { get; set; }

		[Column("CD_USUARIO_EDITANDO_REGISTRO")]
		public int? CodigoUsuarioEditandoRegistro { get; set; }

		[Column("CD_VENDEDOR")]
		public int? CodigoVendedor { get; set; }

		/// <summary>
		/// Starts empty, so a requester that is never set is inserted as '' instead of NULL.
		/// </summary>
		[Column("DS_REQUISITANTE")]
		public string DescricaoRequisitante { get; set; } = string.Empty;

		[Column("DT_AUTORIZACAO")]
		public DateTime? DataAutorizacao { get; set; }

		/// <summary>
		/// The emission and delivery dates cannot be null and default to DateTime.MinValue when not
		/// set, while the authorization date and DT_HORA_LCTO may be NULL.
		/// </summary>
		[Column("DT_EMISSAO")]
		public DateTime DataEmissao { get; set; }

		[Column("DT_ENTREGA")]
		public DateTime DataEntrega { get; set; }

		[Column("DT_HORA_LCTO")]
		public DateTime? DataHoraLcto { get; set; }

		[Column("DS_MOTIVO_NAO_AUTORIZACAO")]
		public string DescricaoMotivoNaoAutorizacao { get; set; }

		[Column("DS_NRO_CONTROLE")]
		public string DescricaoNroControle { get; set; }

		[Column("DS_OBS")]
		public string DescricaoObs { get; set; }

		[Column("DS_OBS_INTERNA")]
		public string DescricaoObsInterna { get; set; }

		[Column("DS_ORDEM_TRABALHO")]
		public string DescricaoOrdemTrabalho { get; set; }

		[Column("NR_ITENS")]
		public int? NumeroItens { get; set; }

		[Column("NR_REGISTRO_BLOQUEADO_EDICAO")]
		public int? NumeroRegistroBloqueadoEdicao { get; set; }

		[Column("VL_DESCONTO_ITEM")]
		public decimal ValorDescontoItem { get; set; }

		[Column("VL_MATERIAIS")]
		public decimal ValorMateriais { get; set; }

		[Column("VL_SERVICOS")]
		public decimal ValorServicos { get; set; }

		[Column("VL_TOTAL")]
		public decimal ValorTotal { get; set; }
	}
}
