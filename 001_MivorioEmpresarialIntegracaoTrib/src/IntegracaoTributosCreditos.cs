/*
 * Copies settled payable titles from the business database into the tax system as credits, then
 * recomputes the status of each debit those credits pay. ExecutarIntegracaoCompleta selects the
 * settlements of the current company and branch and hands them to CadastrarTitulosCredito. That
 * method runs one upsert per title, records every outcome on the shared ResultadoIntegracao, and
 * passes only the titles that succeeded to AtualizarSituacaoDebitos. Target table names, key
 * suffixes and tax-side company and branch codes are looked up by OrigemTributos in dictionaries
 * inherited from the base model. Audit and single-record integration are not supported and throw.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.IntegracaoTributario.Entidades;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.IntegracaoTributario
{
	public class IntegracaoTributosCreditos : IntegracaoTributosCreditosModel, IIntegracao
    {
		#region Construtor
		public IntegracaoTributosCreditos(int codigoEmpresa, int codigoFilial, int codigoUsuario, string codigoSessao, int? codigoConexao = null) : base(codigoEmpresa, codigoFilial, codigoUsuario, codigoSessao, codigoConexao)
		{

		}
		#endregion

		#region Métodos Privados
		private void AtualizarSituacaoDebitos(List<TituloCreditoTributo> titulosBaixas)
		{
			// KeyValuePair compares by key and value, so Distinct merges titles of the same debit
			// and origin. For example, three installments of debit 45 with the same origin produce
			// one pair and one status update.
			var codigosDebitos = titulosBaixas.Select(titulo => new KeyValuePair <int, OrigemTributos>(titulo.CodigoDebito, titulo.OrigemTributo)).Distinct().ToList();

			foreach (KeyValuePair<int, OrigemTributos> debito in codigosDebitos)
				_repositorioFirebird.Query(RetornarSQLAtualizacaoSituacaoDebito(debito));
		}

		/// <summary>
		/// Mutates the resultado it receives and returns that same instance, which is why the
		/// caller can ignore the return value.
		/// </summary>
		private ResultadoIntegracao CadastrarTitulosCredito(List<TituloCreditoTributo> titulosBaixas, ResultadoIntegracao resultado)
		{
			var titulosIntegrados = new List<TituloCreditoTributo>();
			foreach (TituloCreditoTributo titulo in titulosBaixas)
			{	
				try
				{
					//Executar o comando de inserção os créditos

					#region Comando SQL
                    _repositorioFirebird.ExecutarComando(RetornarSQLInsercaoAtualizacaoCredito(titulo));
					#endregion
					titulosIntegrados.Add(titulo);

					resultado.TotalSucesso++;
				}
				catch (Exception ex)
				{
					// A failed title is logged and skipped, so the loop goes on with the rest. It
					// stays out of titulosIntegrados and its debit status is not recomputed.
					resultado.SucessoTotal = false;
					IntegracaoException.GravarLog($"[ITC] Falha ao integrar crédito vinculado ao débito {titulo?.CodigoDebito}", ex);
				}
			}
			// Runs after all inserts, so each debit's status reflects every credit written in this
			// pass. If no title succeeded, no update is issued. Exceptions from here are not
			// caught locally and reach the catch in ExecutarIntegracaoCompleta.
			AtualizarSituacaoDebitos(titulosIntegrados);		
			return resultado;
		}
		#endregion

		#region Métodos Públicos
		public bool ExecutarAuditoria()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// A date range is applied only when both dates are given. Otherwise the query falls back
		/// to the default start date, if there is one.
		/// </summary>
		public ResultadoIntegracao ExecutarIntegracaoCompleta(DateTime? dataInicial = null, DateTime? dataFinal = null)
		{
			var resultado = new ResultadoIntegracao { SucessoTotal = true };
			try
			{
				//Buscar as baixas dos títulos 
				var titulosBaixas = _repositorioEmpresarial.BuscarTodosPorQuery<TituloCreditoTributo>(RetornarSQLBuscaTitulos(dataInicial, dataFinal)).ToList();

                //Número total de créditos a ser integrado
                resultado.TotalAIntegrar = titulosBaixas.Count;

                //Cadastrar os créditos
                CadastrarTitulosCredito(titulosBaixas, resultado);
			}
			catch (Exception ex)
			{
				resultado.SucessoTotal = false;
				IntegracaoException.GravarLog("[ITC] Falha ao integrar créditos", ex);
			}
			finally
			{
				// Runs on success and on failure, so the integration always leaves the queue once
				// a run ends.
				RetirarIntegracaoFila();
			}
			return resultado;
		}

		public bool ExecutarIntegracaoIndividual<tipo>(tipo RegistroIntegrar)
		{
			throw new NotSupportedException();
		}
		#endregion

		#region Métodos SQL
		private string RetornarSQLAtualizacaoSituacaoDebito(KeyValuePair<int, OrigemTributos> debito)
		{
			var sql = new StringBuilder();
			var tabelaDebito = _tabelasDebitoTributario[debito.Value];
			var tabelaCredito = _tabelasCreditoTributario[debito.Value];
			var sufixoTabelaTributario = _sufixosTabelasTributario[debito.Value];

			//Query de update do débito
			sql.AppendLine($"update {tabelaDebito}");
			// Sets the status to 3 when the summed credits reach the debit value and to 2 when
			// they fall short. For a debit of 100, credits of 60 and 40 give 3, and 60 alone gives
			// 2. With no credit rows, SUM is NULL and both comparisons fail, which leaves 1.
			sql.AppendLine("set situacaodebito = (Select Case");
			sql.AppendLine($"                                when sum(valorcredito) >= { tabelaDebito}.valordebito");
			sql.AppendLine("                                     then 3");
			sql.AppendLine($"                                 when sum(valorcredito) < { tabelaDebito}.valordebito");
			sql.AppendLine( "                                     then 2");
			sql.AppendLine( "                                 else 1");
			sql.AppendLine("                                  end");
			sql.AppendLine($"                         from {tabelaCredito}");
			// The correlated subquery sums only credits with the same debit key, company and
			// establishment as the row being updated.
			sql.AppendLine($"                         where {tabelaCredito}.CHAVEDEBITO{sufixoTabelaTributario} = {tabelaDebito}.CHAVEDEBITO{sufixoTabelaTributario} AND");
			sql.AppendLine($"                               {tabelaCredito}.CODIGOEMPRESA = {tabelaDebito }.CODIGOEMPRESA AND");
			sql.AppendLine($"                               {tabelaCredito}.CODIGOESTAB = {tabelaDebito}.CODIGOESTAB )");
			// Restricts the update to the one debit passed in, within the tax-side company and
			// establishment codes.
			sql.AppendLine($"where {tabelaDebito}.CHAVEDEBITO{sufixoTabelaTributario} = {debito.Key} and");
			sql.AppendLine($"      {tabelaDebito}.CODIGOEMPRESA = {_codigoEmpresaTributario} and");
			sql.AppendLine($"      {tabelaDebito}.CODIGOESTAB = {_codigoFilialTributario}");

			return sql.ToString();
		}

		private string RetornarSQLBuscaTitulos(DateTime? dataInicial = null, DateTime? dataFinal = null)
		{
			var sql = new StringBuilder();

			// The column aliases name the TituloCreditoTributo properties that the rest of this
			// class reads.
			sql.AppendLine("SELECT CD_REGISTRO_INTEGRACAO as CodigoDebito,");
			sql.AppendLine("       DT_PAGAMENTO as DataPagamento,");
			sql.AppendLine("	      VL_JURO as ValorJuros,");
			sql.AppendLine("	      VL_MULTA as ValorMulta,");
			sql.AppendLine("	      VL_PAGAMENTO as ValorPagamento,");
			sql.AppendLine("	      TBL_FINANCEIRO_TITULOS_APAGAR.DS_OBS as Observacao,");
			sql.AppendLine("	      NR_ORIGEM_INTEGRACAO as OrigemTributo,");
			sql.AppendLine("       CD_ITEM as NumeroParcela"); 
			sql.AppendLine("FROM TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS");
			sql.AppendLine("INNER JOIN TBL_FINANCEIRO_TITULOS_APAGAR ON TBL_FINANCEIRO_TITULOS_APAGAR.CD_LANCAMENTO = TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS.CD_LANCAMENTO");
			sql.AppendLine("WHERE CD_REGISTRO_INTEGRACAO IS NOT NULL AND");
			sql.AppendLine($"      TBL_FINANCEIRO_TITULOS_APAGAR.CD_EMPRESA = {_codigoEmpresa} and ");
			sql.AppendLine($"      TBL_FINANCEIRO_TITULOS_APAGAR.CD_FILIAL = {_codigoFilial}");
			// Only titles whose integration origin is 1 or 11 are selected.
			sql.AppendLine("      AND TBL_FINANCEIRO_TITULOS_APAGAR.NR_ORIGEM_INTEGRACAO IN(1, 11)");

			// Compares only the date part of DT_CADASTRO against the two bounds, formatted as
			// sortable ISO strings, so both ends of the range are inclusive by day.
			if (dataInicial != null && dataFinal != null)
			{
				sql.AppendLine("      AND Convert(date,TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS.DT_CADASTRO) >= '" + dataInicial.Value.ToString("s") + "' AND");
				sql.AppendLine("          Convert(date,TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS.DT_CADASTRO) <= '" + dataFinal.Value.ToString("s") + "' ");
			}
			else if (_dataInicialPadrao != null)
			{
				// The fallback has a lower bound only, placed ten minutes before the default
				// start, so settlements registered just before that moment are still picked up.
				// With no dates and no default, every matching settlement is selected.
				sql.AppendLine("      AND TBL_FINANCEIRO_TITULOS_APAGAR_BAIXAS.DT_CADASTRO >= '" + _dataInicialPadrao.Value.AddMinutes(-10).ToString("s") + "'");
			}

			return sql.ToString();
		}

		private string RetornarSQLInsercaoAtualizacaoCredito(TituloCreditoTributo tituloCredito)
		{
			var sql = new StringBuilder();

			//Criar o comando de UpdateOrInsert. Caso já exista o crédito vinculado ao débito, irá atualizar os dados, caso contrário, cria um novo registro
			sql.AppendLine("UPDATE OR INSERT INTO " + _tabelasCreditoTributario[tituloCredito.OrigemTributo] + "(");
			sql.AppendLine("                 CODIGOEMPRESA,");
			sql.AppendLine("                 CHAVEDEBITO" + _sufixosTabelasTributario[tituloCredito.OrigemTributo] + ",");
			sql.AppendLine("                 SEQ,");
			sql.AppendLine("                 CODIGOESTAB,");
			// The column list and the VALUES list use the same origin conditions and must change
			// together. Federais adds TIPOCREDITO (value 1), and FolhaPagamento drops interest and
			// penalty and appends DATABAIXA.
			sql.AppendLine("                 " + (tituloCredito.OrigemTributo == OrigemTributos.Federais ? "TIPOCREDITO," : ""));
			sql.AppendLine("                 DATALCTOCTR,");
			sql.AppendLine("                 DATAPAGAMENTO,");
			sql.AppendLine("                 VALORCREDITO,");
			sql.AppendLine("                 " + (tituloCredito.OrigemTributo != OrigemTributos.FolhaPagamento ? "VALORJUROS," : ""));
			sql.AppendLine("                 " + (tituloCredito.OrigemTributo != OrigemTributos.FolhaPagamento ? "VALORMULTA," : ""));
			sql.AppendLine("                 CODIGOUSUARIO,");
			sql.AppendLine("                 DATAHORACREDITO,");
			sql.AppendLine("                 ORIGEMDADO,");
			sql.AppendLine("                 OBSERVCREDITO");
			sql.AppendLine("                 " + (tituloCredito.OrigemTributo == OrigemTributos.FolhaPagamento ? ",DATABAIXA" : "") + ")");
			sql.AppendLine("VALUES(");
			sql.AppendLine($"       {_codigoEmpresaTributario},");
			sql.AppendLine($"       {tituloCredito.CodigoDebito},");
			// The installment number becomes SEQ, so each installment of one debit is a separate
			// credit row.
			sql.AppendLine($"       {tituloCredito.NumeroParcela},");
			sql.AppendLine($"       {_codigoFilialTributario},");
			sql.AppendLine("        " + (tituloCredito.OrigemTributo == OrigemTributos.Federais ? "1," : ""));
			sql.AppendLine("       '" + tituloCredito.DataPagamento.ToString("yyyy-MM-dd") + "',");
			sql.AppendLine("       '" + tituloCredito.DataPagamento.ToString("yyyy-MM-dd") + "',");
			// This is the VALORCREDITO that the debit status update later sums.
			sql.AppendLine("       " + Utilitarios.FormatarValorBanco(tituloCredito.ValorPagamento) + ",");
			sql.AppendLine("       " + (tituloCredito.OrigemTributo != OrigemTributos.FolhaPagamento ? Utilitarios.FormatarValorBanco(tituloCredito.ValorJuros) + "," : ""));
			sql.AppendLine("       " + (tituloCredito.OrigemTributo != OrigemTributos.FolhaPagamento ? Utilitarios.FormatarValorBanco(tituloCredito.ValorMulta) + "," : ""));
			sql.AppendLine("       0,");
			sql.AppendLine("       '" + DateTime.Now.ToString("yyyy-MM-dd") + "',");
			sql.AppendLine("       2,");
			// Single quotes are doubled to keep the literal intact. A null Observacao produces an
			// empty literal.
			sql.AppendLine("       '" + tituloCredito.Observacao?.Replace("'", "''") + "'");
			// DATABAIXA is written month-first, unlike the year-first dates above, and it follows
			// the last column without a trailing comma.
			sql.AppendLine("       " + (tituloCredito.OrigemTributo == OrigemTributos.FolhaPagamento ? ",'" + tituloCredito.DataPagamento.ToString("MM/dd/yyyy") + "'" : ""));
			sql.AppendLine(");");

			return sql.ToString();
		}
		#endregion
	}
}
