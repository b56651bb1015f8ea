/*
 * Builds the two SQL SELECT texts that the base class uses to account for the items of a sales
 * note identified by the launch code given to the constructor. One query finds the multiple
 * accounting tables linked to the note's items through their CME. The other lists the note's
 * product and service lines in one shape. The launch code is formatted straight into each WHERE
 * clause.
 */
using Mivorio.Empresarial.Entities;
using System.Text;

namespace Mivorio.Empresarial.Servico.Contabilizacao.ContabilizacaoItensLancamento
{
	internal sealed class ContabilizacaoLancamentoNotaVendaItens : ContabilizacaoLancamentoItens
	{
		/// <summary>
		/// The code is handed to the base constructor, which exposes it as _codigoLancamento to
		/// both query builders below.
		/// </summary>
		public ContabilizacaoLancamentoNotaVendaItens(int codigoLancamento)
			: base(codigoLancamento)
		{
		}

		/// <summary>
		/// Returns one row per distinct multiple accounting table. The GROUP BY collapses repeats
		/// when several items share a CME or table, and rows with a NULL table are dropped in the
		/// join condition.
		/// </summary>
		protected override string ObterSqlTabelasContabeisLancamentoItens()
		{
			var comando = new StringBuilder();

			//LIGAÇÃO VIA NOTA
			comando.AppendLine("SELECT CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA");
			// WITH (NOLOCK) reads without taking shared locks, so rows still uncommitted by other
			// transactions can be returned.
			comando.AppendLine("  FROM TBL_NOTAS_FATURAMENTO_ITENS NOTAFISCAL_ITENS WITH (NOLOCK)");
			comando.AppendLine("  JOIN TBL_NOTAS_FATURAMENTO NOTAFISCAL WITH (NOLOCK) ON NOTAFISCAL.CD_LANCAMENTO = NOTAFISCAL_ITENS.CD_LANCAMENTO");
			comando.AppendLine("  JOIN TBL_CME CME WITH (NOLOCK) ON NOTAFISCAL_ITENS.CD_CME = CME.CD_CME");
			comando.AppendLine("  JOIN TBL_CME_CONTABILIZACAO CME_CONTABILIZACAO WITH (NOLOCK) ON CME.CD_CME = CME_CONTABILIZACAO.CD_CME AND CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA IS NOT NULL ");
			comando.AppendLine(string.Format(" WHERE NOTAFISCAL_ITENS.CD_LANCAMENTO = {0}", _codigoLancamento));
			// Only the CME accounting rows of the note's own branch count. The same CME configured
			// for another branch is ignored.
			comando.AppendLine("   AND CME_CONTABILIZACAO.CD_FILIAL = NOTAFISCAL.CD_FILIAL");
			comando.AppendLine(" GROUP BY CME_CONTABILIZACAO.CD_TABELA_CONTABIL_MULTIPLA");
			return comando.ToString();
		}

		protected override string ObterSqlLancamentoItens()
		{
			var comando = new StringBuilder();

			// Parcel number is fixed at 1 for every line. Products carry their material code.
			comando.AppendLine("SELECT ITENS.CD_LANCAMENTO AS CODIGO_LANCAMENTO,");
			comando.AppendLine("    CD_CLIENTE AS CODIGO_ENTIDADE,");
			comando.AppendLine("    CD_EMPRESA AS CODIGO_EMPRESA,");
			comando.AppendLine("    CD_FILIAL AS CODIGO_FILIAL,");
			comando.AppendLine("    DT_EMISSAO AS DATA_LANCAMENTO,");
			comando.AppendLine("    NR_DOCUMENTO AS NUMERO_DOCUMENTO,");
			comando.AppendLine("    ITENS.CD_USUARIO AS CODIGO_USUARIO_CADASTROU_LANCAMENTO,");
			comando.AppendLine("    ITENS.CD_USUARIOAT AS CODIGO_USUARIO_ATUALIZOU_LANCAMENTO,");
			comando.AppendLine("    1 AS NUMERO_PARCELA,");
			comando.AppendLine("    CD_ITEM AS CODIGO_ITEM_BAIXA,");
			comando.AppendLine("    CD_MATERIAL AS CODIGO_MATERIAL,");
			comando.AppendLine("    ITENS.CD_TABELA_CONTABIL AS CODIGO_TABELA_CONTABIL");
			comando.AppendLine("FROM dbo.TBL_NOTAS_FATURAMENTO_ITENS AS ITENS");
			comando.AppendLine("JOIN TBL_NOTAS_FATURAMENTO AS NOTA ON NOTA.CD_LANCAMENTO = ITENS.CD_LANCAMENTO");
			comando.AppendLine(string.Format("WHERE ITENS.CD_LANCAMENTO = {0}", _codigoLancamento));

			// UNION drops rows identical across both halves. Column names come from the first
			// SELECT, so the services' 0 lands in CODIGO_MATERIAL despite its own alias.
			comando.AppendLine("UNION");
			comando.AppendLine("SELECT SERVICOS.CD_LANCAMENTO AS CODIGO_LANCAMENTO,");
			comando.AppendLine("    CD_CLIENTE AS CODIGO_ENTIDADE,");
			comando.AppendLine("    CD_EMPRESA AS CODIGO_EMPRESA,");
			comando.AppendLine("    CD_FILIAL AS CODIGO_FILIAL,");
			comando.AppendLine("    DT_EMISSAO AS DATA_LANCAMENTO,");
			comando.AppendLine("    NR_DOCUMENTO AS NUMERO_DOCUMENTO,");
			comando.AppendLine("    SERVICOS.CD_USUARIO AS CODIGO_USUARIO_CADASTROU_LANCAMENTO,");
			comando.AppendLine("    SERVICOS.CD_USUARIOAT AS CODIGO_USUARIO_ATUALIZOU_LANCAMENTO,");
			comando.AppendLine("    1 AS NUMERO_PARCELA,");
			comando.AppendLine("    SERVICOS.CD_ITEM AS CODIGO_ITEM_BAIXA,");
			comando.AppendLine("    0 AS CD_MATERIAL,");
			comando.AppendLine("    SERVICOS.CD_TABELA_CONTABIL AS CODIGO_TABELA_CONTABIL");
			comando.AppendLine("FROM DBO.TBL_NOTAS_FATURAMENTO_SERVICOS SERVICOS");
			comando.AppendLine("JOIN TBL_NOTAS_FATURAMENTO AS NOTA ON NOTA.CD_LANCAMENTO = SERVICOS.CD_LANCAMENTO");
			comando.AppendLine(string.Format("WHERE NOTA.CD_LANCAMENTO = {0}", _codigoLancamento));
			return comando.ToString();
		}
	}
}
