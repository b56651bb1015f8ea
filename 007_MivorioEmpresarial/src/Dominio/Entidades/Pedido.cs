/*
 * Describes one row of TBL_PEDIDOS as a flat set of settable properties, and supplies the text of
 * a SELECT that reads that table. ObterSQL aliases every column to the name of the property that
 * should receive it. The columns appear in the same order and grouping as the property
 * declarations, so the class and the query have to be edited together. The class holds no logic
 * and no state beyond the values set on each instance, and nothing in it runs the query.
 */
using System;
using System.Data.Linq.Mapping;
using System.Text;

namespace Mivorio.Empresarial.Dominio.Entidades {

	/// <summary>
	/// The Table attribute names TBL_PEDIDOS, the same table the query reads from. None of the
	/// properties has a Column attribute, so the only link shown between a property and its column
	/// is the AS alias in ObterSQL.
	/// </summary>
	[Table(Name = "TBL_PEDIDOS")]
	public class Pedido {

		/// <summary>
		/// Every Codigo property from here to CodigoVendedorIndicador is a string read from a CD_
		/// column in the same order. Each one is null on a new instance until it is assigned, and
		/// it keeps its exact text, including any leading zeros.
		/// </summary>
		public string CodigoCarteira { get; set; }
		public string CodigoCentroCusto { get; set; }
		public string CodigoCliente { get; set; }
		public string CodigoEmpresa { get; set; }
		public string CodigoEntidadeAutorizada { get; set; }
		public string CodigoEvento { get; set; }
		public string CodigoFilial { get; set; }
		public string CodigoFormaPagamento { get; set; }
		public string CodigoFrete { get; set; }
		public string CodigoIntegracao { get; set; }
		public string CodigoLancamentoOrigem { get; set; }
		public string CodigoMoeda { get; set; }
		public string CodigoNegociador { get; set; }
		public string CodigoObra { get; set; }
		public string CodigoOrcamento { get; set; }
		public string CodigoOrdemServico { get; set; }
		public string CodigoOrigem { get; set; }
		public string CodigoOrigemDados { get; set; }
		public string CodigoPedido { get; set; }
		public string CodigoPedidoMobile { get; set; }
		public string CodigoPedidoWeb { get; set; }
		public string CodigoPedidoidEz { get; set; }
		public string CodigoPrazoEntrega { get; set; }
		public string CodigoProtocoloEz { get; set; }
		public string CodigoStatus { get; set; }
		public string CodigoTabelaPreco { get; set; }
		public string CodigoTipoPedido { get; set; }
		public string CodigoTransportador { get; set; }
		public string CodigoTransportadorRedespacho { get; set; }
		public string CodigoUsuario { get; set; }
		public string CodigoUsuarioAutorizouCredito { get; set; }
		public string CodigoUsuarioAutorizouDesconto { get; set; }
		public string CodigoUsuarioAutorizouOcRepetida { get; set; }
		public string CodigoUsuarioAutorizouRestricao { get; set; }
		public string CodigoUsuarioEditandoRegistro { get; set; }
		public string CodigoUsuarioat { get; set; }
		public string CodigoVeiculo { get; set; }
		public string CodigoVendedor { get; set; }
		public string CodigoVendedorIndicador { get; set; }
		/// <summary>
		/// The properties from Atencao to Validade come from the DS_ columns. Validade and Impostos
		/// are strings, so this class does no date or number parsing on them.
		/// </summary>
		public string Atencao { get; set; }
		public string Classificacao { get; set; }
		public string DescontoCascata { get; set; }
		public string Destino { get; set; }
		public string Impostos { get; set; }
		public string Obs { get; set; }
		public string ObsInterna { get; set; }
		public string Validade { get; set; }
		/// <summary>
		/// These DateTime properties are non-nullable, so a new Pedido holds DateTime.MinValue in
		/// each one until a value is set. Code that needs to know whether a date was filled has
		/// only that default to compare against.
		/// </summary>
		public DateTime DataAtualizacao { get; set; }
		public DateTime DataCadastro { get; set; }
		public DateTime DataCarregamento { get; set; }
		public DateTime DataEmissao { get; set; }
		public DateTime DataEntrega { get; set; }
		/// <summary>
		/// HoraEntrega is read from HR_ENTREGA into a full DateTime, separate from DataEntrega, so
		/// it carries a date part as well as the time of day.
		/// </summary>
		public DateTime HoraEntrega { get; set; }
		/// <summary>
		/// Itens, NumeroDispositivoMobile, OrdemCarga and OrdemCompra are strings, even though
		/// their columns share the NR_ prefix with the decimal measures that follow. The property
		/// type, not the prefix, decides how each value is held.
		/// </summary>
		public string Itens { get; set; }
		public string NumeroDispositivoMobile { get; set; }
		public string OrdemCarga { get; set; }
		public string OrdemCompra { get; set; }
		/// <summary>
		/// The decimal measures default to 0 on a new instance, which cannot be told apart from a
		/// stored zero.
		/// </summary>
		public decimal PesoBruto { get; set; }
		public decimal PesoLiquido { get; set; }
		public decimal Quantidade { get; set; }
		public decimal QuilometragemFinal { get; set; }
		public decimal QuilometragemInicial { get; set; }
		/// <summary>
		/// RegistroBloqueadoEdicao is a string placed among decimals, and it keeps whatever text
		/// the NR_REGISTRO_BLOQUEADO_EDICAO column yields.
		/// </summary>
		public string RegistroBloqueadoEdicao { get; set; }
		public decimal PorcentagemDesconto { get; set; }
		/// <summary>
		/// The Valor properties from here to ValorTotal all come from VL_ columns and are plain
		/// decimals. No total or tax is computed in this class, so each value is exactly what was
		/// read or assigned.
		/// </summary>
		public decimal ValorBaseIcms { get; set; }
		public decimal ValorBaseIcmsSubst { get; set; }
		public decimal ValorBaseIpi { get; set; }
		public decimal ValorBaseIss { get; set; }
		public decimal ValorCofins { get; set; }
		public decimal ValorCofinsServicos { get; set; }
		public decimal ValorCotacao { get; set; }
		public decimal ValorCsll { get; set; }
		public decimal ValorDesconto { get; set; }
		public decimal ValorDescontoItens { get; set; }
		public decimal ValorDescontoPisCofins { get; set; }
		public decimal ValorFcpSt { get; set; }
		public decimal ValorFrete { get; set; }
		public decimal ValorFreteFob { get; set; }
		public decimal ValorFreteUnitario { get; set; }
		public decimal ValorIcms { get; set; }
		public decimal ValorIcmsSubst { get; set; }
		public decimal ValorImpostoRetidoServicos { get; set; }
		public decimal ValorInss { get; set; }
		public decimal ValorIpi { get; set; }
		public decimal ValorIrrf { get; set; }
		public decimal ValorIss { get; set; }
		public decimal ValorMateriais { get; set; }
		public decimal ValorOutras { get; set; }
		public decimal ValorPis { get; set; }
		public decimal ValorPisServicos { get; set; }
		public decimal ValorPreEmprego { get; set; }
		public decimal ValorProdutos { get; set; }
		public decimal ValorServicos { get; set; }
		public decimal ValorTotal { get; set; }

		// Retorna a consulta SQL de leitura da entidade.
		public static string ObterSQL() {
			// The statement is built with AppendLine, so each column lands on its own line, ended
			// by Environment.NewLine. The tab and three spaces only indent the text and do not
			// change the query.
			var _sql = new StringBuilder();

			// The SELECT keyword is on the first column, and every later column is indented
			// beneath it. Each alias must equal its property name exactly; for example,
			// CD_CARTEIRA comes back under the result name CodigoCarteira.
			_sql.AppendLine("SELECT CD_CARTEIRA AS CodigoCarteira,");
			_sql.AppendLine("\t   CD_CENTRO_CUSTO AS CodigoCentroCusto,");
			_sql.AppendLine("\t   CD_CLIENTE AS CodigoCliente,");
			_sql.AppendLine("\t   CD_EMPRESA AS CodigoEmpresa,");
			_sql.AppendLine("\t   CD_ENTIDADE_AUTORIZADA AS CodigoEntidadeAutorizada,");
			_sql.AppendLine("\t   CD_EVENTO AS CodigoEvento,");
			_sql.AppendLine("\t   CD_FILIAL AS CodigoFilial,");
			_sql.AppendLine("\t   CD_FORMA_PAGAMENTO AS CodigoFormaPagamento,");
			_sql.AppendLine("\t   CD_FRETE AS CodigoFrete,");
			_sql.AppendLine("\t   CD_INTEGRACAO AS CodigoIntegracao,");
			_sql.AppendLine("\t   CD_LANCAMENTO_ORIGEM AS CodigoLancamentoOrigem,");
			_sql.AppendLine("\t   CD_MOEDA AS CodigoMoeda,");
			_sql.AppendLine("\t   CD_NEGOCIADOR AS CodigoNegociador,");
			_sql.AppendLine("\t   CD_OBRA AS CodigoObra,");
			_sql.AppendLine("\t   CD_ORCAMENTO AS CodigoOrcamento,");
			_sql.AppendLine("\t   CD_ORDEM_SERVICO AS CodigoOrdemServico,");
			_sql.AppendLine("\t   CD_ORIGEM AS CodigoOrigem,");
			_sql.AppendLine("\t   CD_ORIGEM_DADOS AS CodigoOrigemDados,");
			_sql.AppendLine("\t   CD_PEDIDO AS CodigoPedido,");
			_sql.AppendLine("\t   CD_PEDIDO_MOBILE AS CodigoPedidoMobile,");
			_sql.AppendLine("\t   CD_PEDIDO_WEB AS CodigoPedidoWeb,");
			_sql.AppendLine("\t   CD_PEDIDOID_EZ AS CodigoPedidoidEz,");
			_sql.AppendLine("\t   CD_PRAZO_ENTREGA AS CodigoPrazoEntrega,");
			_sql.AppendLine("\t   CD_PROTOCOLO_EZ AS CodigoProtocoloEz,");
			_sql.AppendLine("\t   CD_STATUS AS CodigoStatus,");
			_sql.AppendLine("\t   CD_TABELA_PRECO AS CodigoTabelaPreco,");
			_sql.AppendLine("\t   CD_TIPO_PEDIDO AS CodigoTipoPedido,");
			_sql.AppendLine("\t   CD_TRANSPORTADOR AS CodigoTransportador,");
			_sql.AppendLine("\t   CD_TRANSPORTADOR_REDESPACHO AS CodigoTransportadorRedespacho,");
			_sql.AppendLine("\t   CD_USUARIO AS CodigoUsuario,");
			_sql.AppendLine("\t   CD_USUARIO_AUTORIZOU_CREDITO AS CodigoUsuarioAutorizouCredito,");
			_sql.AppendLine("\t   CD_USUARIO_AUTORIZOU_DESCONTO AS CodigoUsuarioAutorizouDesconto,");
			_sql.AppendLine("\t   CD_USUARIO_AUTORIZOU_OC_REPETIDA AS CodigoUsuarioAutorizouOcRepetida,");
			_sql.AppendLine("\t   CD_USUARIO_AUTORIZOU_RESTRICAO AS CodigoUsuarioAutorizouRestricao,");
			_sql.AppendLine("\t   CD_USUARIO_EDITANDO_REGISTRO AS CodigoUsuarioEditandoRegistro,");
			_sql.AppendLine("\t   CD_USUARIOAT AS CodigoUsuarioat,");
			_sql.AppendLine("\t   CD_VEICULO AS CodigoVeiculo,");
			_sql.AppendLine("\t   CD_VENDEDOR AS CodigoVendedor,");
			_sql.AppendLine("\t   CD_VENDEDOR_INDICADOR AS CodigoVendedorIndicador,");
			_sql.AppendLine("\t   DS_ATENCAO AS Atencao,");
			_sql.AppendLine("\t   DS_CLASSIFICACAO AS Classificacao,");
			_sql.AppendLine("\t   DS_DESCONTO_CASCATA AS DescontoCascata,");
			_sql.AppendLine("\t   DS_DESTINO AS Destino,");
			_sql.AppendLine("\t   DS_IMPOSTOS AS Impostos,");
			_sql.AppendLine("\t   DS_OBS AS Obs,");
			_sql.AppendLine("\t   DS_OBS_INTERNA AS ObsInterna,");
			_sql.AppendLine("\t   DS_VALIDADE AS Validade,");
			_sql.AppendLine("\t   DT_ATUALIZACAO AS DataAtualizacao,");
			_sql.AppendLine("\t   DT_CADASTRO AS DataCadastro,");
			_sql.AppendLine("\t   DT_CARREGAMENTO AS DataCarregamento,");
			_sql.AppendLine("\t   DT_EMISSAO AS DataEmissao,");
			_sql.AppendLine("\t   DT_ENTREGA AS DataEntrega,");
			_sql.AppendLine("\t   HR_ENTREGA AS HoraEntrega,");
			_sql.AppendLine("\t   NR_ITENS AS Itens,");
			_sql.AppendLine("\t   NR_NUMERO_DISPOSITIVO_MOBILE AS NumeroDispositivoMobile,");
			_sql.AppendLine("\t   NR_ORDEM_CARGA AS OrdemCarga,");
			_sql.AppendLine("\t   NR_ORDEM_COMPRA AS OrdemCompra,");
			_sql.AppendLine("\t   NR_PESO_BRUTO AS PesoBruto,");
			_sql.AppendLine("\t   NR_PESO_LIQUIDO AS PesoLiquido,");
			_sql.AppendLine("\t   NR_QUANTIDADE AS Quantidade,");
			_sql.AppendLine("\t   NR_QUILOMETRAGEM_FINAL AS QuilometragemFinal,");
			_sql.AppendLine("\t   NR_QUILOMETRAGEM_INICIAL AS QuilometragemInicial,");
			_sql.AppendLine("\t   NR_REGISTRO_BLOQUEADO_EDICAO AS RegistroBloqueadoEdicao,");
			_sql.AppendLine("\t   PR_DESCONTO AS PorcentagemDesconto,");
			_sql.AppendLine("\t   VL_BASE_ICMS AS ValorBaseIcms,");
			_sql.AppendLine("\t   VL_BASE_ICMS_SUBST AS ValorBaseIcmsSubst,");
			_sql.AppendLine("\t   VL_BASE_IPI AS ValorBaseIpi,");
			_sql.AppendLine("\t   VL_BASE_ISS AS ValorBaseIss,");
			_sql.AppendLine("\t   VL_COFINS AS ValorCofins,");
			_sql.AppendLine("\t   VL_COFINS_SERVICOS AS ValorCofinsServicos,");
			_sql.AppendLine("\t   VL_COTACAO AS ValorCotacao,");
			_sql.AppendLine("\t   VL_CSLL AS ValorCsll,");
			_sql.AppendLine("\t   VL_DESCONTO AS ValorDesconto,");
			_sql.AppendLine("\t   VL_DESCONTO_ITENS AS ValorDescontoItens,");
			_sql.AppendLine("\t   VL_DESCONTO_PIS_COFINS AS ValorDescontoPisCofins,");
			_sql.AppendLine("\t   VL_FCP_ST AS ValorFcpSt,");
			_sql.AppendLine("\t   VL_FRETE AS ValorFrete,");
			_sql.AppendLine("\t   VL_FRETE_FOB AS ValorFreteFob,");
			_sql.AppendLine("\t   VL_FRETE_UNITARIO AS ValorFreteUnitario,");
			// Several source names in this block are written Vl_ rather than VL_. Only the alias
			// fixes the result-column name, so ValorIcms is still the name this column comes back
			// under.
			_sql.AppendLine("\t   Vl_ICMS AS ValorIcms,");
			_sql.AppendLine("\t   Vl_ICMS_SUBST AS ValorIcmsSubst,");
			_sql.AppendLine("\t   VL_IMPOSTO_RETIDO_SERVICOS AS ValorImpostoRetidoServicos,");
			_sql.AppendLine("\t   VL_INSS AS ValorInss,");
			_sql.AppendLine("\t   Vl_IPI AS ValorIpi,");
			_sql.AppendLine("\t   VL_IRRF AS ValorIrrf,");
			_sql.AppendLine("\t   Vl_ISS AS ValorIss,");
			_sql.AppendLine("\t   VL_MATERIAIS AS ValorMateriais,");
			_sql.AppendLine("\t   VL_OUTRAS AS ValorOutras,");
			_sql.AppendLine("\t   VL_PIS AS ValorPis,");
			_sql.AppendLine("\t   VL_PIS_SERVICOS AS ValorPisServicos,");
			_sql.AppendLine("\t   VL_PRE_EMPREGO AS ValorPreEmprego,");
			_sql.AppendLine("\t   VL_PRODUTOS AS ValorProdutos,");
			_sql.AppendLine("\t   VL_SERVICOS AS ValorServicos,");
			// ValorTotal is the last column and the only one without a trailing comma. A column
			// added after it needs a comma on this line as well, or the FROM line would follow the
			// new column with no separator.
			_sql.AppendLine("\t   VL_TOTAL AS ValorTotal");
			// There is no WHERE or ORDER BY, so the query as returned reads every row of
			// TBL_PEDIDOS in whatever order the database yields. Any filtering has to be appended
			// to this text.
			_sql.AppendLine("FROM TBL_PEDIDOS");

			// A new string is built on every call, so callers can append to or change the result
			// without affecting later calls.
			return _sql.ToString();
		}

	}

}
