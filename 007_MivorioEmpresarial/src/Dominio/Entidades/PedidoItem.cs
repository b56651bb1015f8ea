/*
 * Describes one row of TBL_PEDIDOS_ITENS as flat settable properties, and supplies the SELECT that
 * reads that table, with each column aliased to the property that should hold it. Columns and
 * properties run in the same order, grouped by column prefix from AL_ through X_. Adding, renaming
 * or removing a field therefore means changing the property and its SELECT line together. Like
 * Pedido, the item has a CodigoPedido read from a CD_PEDIDO column, but nothing in this class
 * joins the two tables or holds state beyond each instance's own values.
 */
using System;
using System.Data.Linq.Mapping;
using System.Text;

namespace Mivorio.Empresarial.Dominio.Entidades {

	/// <summary>
	/// The Table attribute names TBL_PEDIDOS_ITENS, which matches the FROM clause of ObterSQL. The
	/// properties have no Column attributes, so the aliases are the only column mapping shown.
	/// </summary>
	[Table(Name = "TBL_PEDIDOS_ITENS")]
	public class PedidoItem {

		/// <summary>
		/// The Aliquota rates are decimals read from the AL_ columns, and each defaults to 0 on a
		/// new instance. AliquotaIcmsAntiga sits beside AliquotaIcms as a separate value, and
		/// nothing here derives one from the other.
		/// </summary>
		public decimal AliquotaCofins { get; set; }
		public decimal AliquotaIcms { get; set; }
		public decimal AliquotaIcmsAntiga { get; set; }
		public decimal AliquotaIcmsSubst { get; set; }
		public decimal AliquotaIpi { get; set; }
		public decimal AliquotaMargemSubst { get; set; }
		public decimal AliquotaPis { get; set; }
		/// <summary>
		/// The Codigo properties are strings, so each identifier keeps its exact text and is null
		/// until set. CodigoPedido among them takes CD_PEDIDO, the same column name that Pedido
		/// reads into its own CodigoPedido.
		/// </summary>
		public string CodigoAlmoxarifado { get; set; }
		public string CodigoClassificacaoEntidade { get; set; }
		public string CodigoCme { get; set; }
		public string CodigoEntidadeVendaOrdem { get; set; }
		public string CodigoId { get; set; }
		public string CodigoIdVolume { get; set; }
		public string CodigoItem { get; set; }
		public string CodigoLote { get; set; }
		public string CodigoMaterial { get; set; }
		public string CodigoNomePromocao { get; set; }
		public string CodigoObra { get; set; }
		public string CodigoPedido { get; set; }
		public string CodigoTabelaPreco { get; set; }
		public string CodigoTipoEmbalagem { get; set; }
		public string CodigoUnidadeIndice { get; set; }
		public string CodigoUsuario { get; set; }
		public string CodigoUsuarioAutorizouDesconto { get; set; }
		public string CodigoUsuarioat { get; set; }
		public string CodigoVendedor { get; set; }
		public string CodigoVendedorIndicador { get; set; }
		/// <summary>
		/// Cme is text from DS_CME. It is held apart from CodigoCme, which comes from CD_CME, and
		/// this class never keeps the two in step.
		/// </summary>
		public string Cme { get; set; }
		public string Comando { get; set; }
		public string DescontoCascata { get; set; }
		public string EspecieVolume { get; set; }
		public string MarcaVolume { get; set; }
		public string Material { get; set; }
		public string Modelo { get; set; }
		public string MotivoVlUnitario { get; set; }
		public string Obs { get; set; }
		public string PedidoCompra { get; set; }
		public string Unidade { get; set; }
		public string UnidadeVolume { get; set; }
		/// <summary>
		/// Each DateTime is non-nullable and starts as DateTime.MinValue, including
		/// DataInicioPromocao and DataFimPromocao. The class itself does not compare those two
		/// dates.
		/// </summary>
		public DateTime DataAtualizacao { get; set; }
		public DateTime DataCadastro { get; set; }
		public DateTime DataEntrega { get; set; }
		public DateTime DataFimPromocao { get; set; }
		public DateTime DataInicioPromocao { get; set; }
		/// <summary>
		/// The NR_ block mixes types: ItemOrdemCompra and Volume are strings, while the measures
		/// around them are decimals. The property type decides how each column's value is held.
		/// </summary>
		public decimal AlturaItem { get; set; }
		public string ItemOrdemCompra { get; set; }
		public decimal LarguraItem { get; set; }
		public decimal Peso { get; set; }
		public decimal PesoBrutoVolume { get; set; }
		public decimal PesoLiquido { get; set; }
		public decimal PesoLiquidoVolume { get; set; }
		/// <summary>
		/// Quantidade and QuantidadeFaturada are independent decimals, and no difference between
		/// them is derived in this class.
		/// </summary>
		public decimal Quantidade { get; set; }
		public decimal QuantidadeFaturada { get; set; }
		public decimal QuantidadeProdutoPrincipalFt { get; set; }
		public decimal QuantidadeVolume { get; set; }
		public string Volume { get; set; }
		public decimal VolumesCalculados { get; set; }
		/// <summary>
		/// The Porcentagem properties hold PR_ values as decimals, separate from the related Valor
		/// amounts below, such as PorcentagemDesconto and ValorDesconto. The class stores both and
		/// recomputes neither from the other, so they agree only if whoever sets them keeps them in
		/// agreement.
		/// </summary>
		public decimal PorcentagemComissao { get; set; }
		public decimal PorcentagemDesconto { get; set; }
		public decimal PorcentagemDescontoAutomatico { get; set; }
		public decimal PorcentagemLucroCalculado { get; set; }
		public decimal PorcentagemMargemCalculada { get; set; }
		public decimal PorcentagemReducao { get; set; }
		public decimal PorcentagemReducaoSt { get; set; }
		/// <summary>
		/// The Valor block runs from VL_ALTURA to VL_UNITARIO_VENDA, and every entry is a plain
		/// decimal. No total is computed, so ValorTotal, ValorTotalLiquido and the unit-price
		/// variants are each exactly what was read or assigned.
		/// </summary>
		public decimal ValorAltura { get; set; }
		public decimal ValorBaseCofins { get; set; }
		public decimal ValorBaseIcms { get; set; }
		public decimal ValorBaseIcmsSubst { get; set; }
		public decimal ValorBaseIi { get; set; }
		public decimal ValorBaseIpi { get; set; }
		public decimal ValorBasePis { get; set; }
		public decimal ValorCofins { get; set; }
		public decimal ValorComissao { get; set; }
		public decimal ValorDesconto { get; set; }
		public decimal ValorDescontoAutomatico { get; set; }
		public decimal ValorDescontoItem { get; set; }
		public decimal ValorDescontoPisCofins { get; set; }
		public decimal ValorDescontoRateado { get; set; }
		public decimal ValorFcpIcms { get; set; }
		public decimal ValorFcpSt { get; set; }
		public decimal ValorFrete { get; set; }
		public decimal ValorFreteFob { get; set; }
		public decimal ValorIcms { get; set; }
		public decimal ValorIcmsSubst { get; set; }
		public decimal ValorIi { get; set; }
		public decimal ValorIpi { get; set; }
		public decimal ValorLargura { get; set; }
		public decimal ValorM2 { get; set; }
		public decimal ValorM2Calculado { get; set; }
		public decimal ValorMargemCalculada { get; set; }
		public decimal ValorOutras { get; set; }
		public decimal ValorPis { get; set; }
		public decimal ValorPreEmprego { get; set; }
		public decimal ValorReceitaPisCofins { get; set; }
		/// <summary>
		/// ValorRoylatie and its alias in ObterSQL must be spelled alike. Renaming one without the
		/// other would leave the property with no matching result column.
		/// </summary>
		public decimal ValorRoylatie { get; set; }
		public decimal ValorSeguro { get; set; }
		public decimal ValorTotal { get; set; }
		public decimal ValorTotalLiquido { get; set; }
		public decimal ValorTotalMoeda { get; set; }
		public decimal ValorUnitario { get; set; }
		public decimal ValorUnitarioFrete { get; set; }
		public decimal ValorUnitarioLiquido { get; set; }
		public decimal ValorUnitarioMoeda { get; set; }
		public decimal ValorUnitarioSemTroca { get; set; }
		public decimal ValorUnitarioSt { get; set; }
		public decimal ValorUnitarioVenda { get; set; }
		/// <summary>
		/// Promocao is the only bool and comes from X_PROMOCAO, the last column of the query. It is
		/// false on a new instance.
		/// </summary>
		public bool Promocao { get; set; }

		// Retorna a consulta SQL de leitura da entidade.
		public static string ObterSQL() {
			// As in Pedido, the statement is built with one column per AppendLine, and the tab and
			// spaces serve only as layout.
			var _sql = new StringBuilder();

			// The SELECT keyword is on the first column, and each following line is one column
			// with a trailing comma. For example, AL_COFINS comes back under the result name
			// AliquotaCofins.
			_sql.AppendLine("SELECT AL_COFINS AS AliquotaCofins,");
			_sql.AppendLine("\t   AL_ICMS AS AliquotaIcms,");
			_sql.AppendLine("\t   AL_ICMS_ANTIGA AS AliquotaIcmsAntiga,");
			// Some source names here and below (Al_, Vl_) mix letter case. Only the alias after AS
			// fixes the result name that the property is matched against.
			_sql.AppendLine("\t   Al_ICMS_SUBST AS AliquotaIcmsSubst,");
			_sql.AppendLine("\t   AL_IPI AS AliquotaIpi,");
			_sql.AppendLine("\t   AL_MARGEM_SUBST AS AliquotaMargemSubst,");
			_sql.AppendLine("\t   AL_PIS AS AliquotaPis,");
			_sql.AppendLine("\t   CD_ALMOXARIFADO AS CodigoAlmoxarifado,");
			_sql.AppendLine("\t   CD_CLASSIFICACAO_ENTIDADE AS CodigoClassificacaoEntidade,");
			_sql.AppendLine("\t   CD_CME AS CodigoCme,");
			_sql.AppendLine("\t   CD_ENTIDADE_VENDA_ORDEM AS CodigoEntidadeVendaOrdem,");
			_sql.AppendLine("\t   CD_ID AS CodigoId,");
			_sql.AppendLine("\t   CD_ID_VOLUME AS CodigoIdVolume,");
			_sql.AppendLine("\t   CD_ITEM AS CodigoItem,");
			_sql.AppendLine("\t   CD_LOTE AS CodigoLote,");
			_sql.AppendLine("\t   CD_MATERIAL AS CodigoMaterial,");
			_sql.AppendLine("\t   CD_NOME_PROMOCAO AS CodigoNomePromocao,");
			_sql.AppendLine("\t   CD_OBRA AS CodigoObra,");
			_sql.AppendLine("\t   CD_PEDIDO AS CodigoPedido,");
			_sql.AppendLine("\t   CD_TABELA_PRECO AS CodigoTabelaPreco,");
			_sql.AppendLine("\t   CD_TIPO_EMBALAGEM AS CodigoTipoEmbalagem,");
			_sql.AppendLine("\t   CD_UNIDADE_INDICE AS CodigoUnidadeIndice,");
			_sql.AppendLine("\t   CD_USUARIO AS CodigoUsuario,");
			_sql.AppendLine("\t   CD_USUARIO_AUTORIZOU_DESCONTO AS CodigoUsuarioAutorizouDesconto,");
			_sql.AppendLine("\t   CD_USUARIOAT AS CodigoUsuarioat,");
			_sql.AppendLine("\t   CD_VENDEDOR AS CodigoVendedor,");
			_sql.AppendLine("\t   CD_VENDEDOR_INDICADOR AS CodigoVendedorIndicador,");
			_sql.AppendLine("\t   DS_CME AS Cme,");
			_sql.AppendLine("\t   DS_COMANDO AS Comando,");
			_sql.AppendLine("\t   DS_DESCONTO_CASCATA AS DescontoCascata,");
			_sql.AppendLine("\t   DS_ESPECIE_VOLUME AS EspecieVolume,");
			_sql.AppendLine("\t   DS_MARCA_VOLUME AS MarcaVolume,");
			_sql.AppendLine("\t   DS_MATERIAL AS Material,");
			_sql.AppendLine("\t   DS_MODELO AS Modelo,");
			_sql.AppendLine("\t   DS_MOTIVO_VL_UNITARIO AS MotivoVlUnitario,");
			_sql.AppendLine("\t   DS_OBS AS Obs,");
			_sql.AppendLine("\t   DS_PEDIDO_COMPRA AS PedidoCompra,");
			_sql.AppendLine("\t   DS_UNIDADE AS Unidade,");
			_sql.AppendLine("\t   DS_UNIDADE_VOLUME AS UnidadeVolume,");
			_sql.AppendLine("\t   DT_ATUALIZACAO AS DataAtualizacao,");
			_sql.AppendLine("\t   DT_CADASTRO AS DataCadastro,");
			_sql.AppendLine("\t   DT_ENTREGA AS DataEntrega,");
			_sql.AppendLine("\t   DT_FIM_PROMOCAO AS DataFimPromocao,");
			_sql.AppendLine("\t   DT_INICIO_PROMOCAO AS DataInicioPromocao,");
			_sql.AppendLine("\t   NR_ALTURA_ITEM AS AlturaItem,");
			_sql.AppendLine("\t   NR_ITEM_ORDEM_COMPRA AS ItemOrdemCompra,");
			_sql.AppendLine("\t   NR_LARGURA_ITEM AS LarguraItem,");
			_sql.AppendLine("\t   NR_PESO AS Peso,");
			_sql.AppendLine("\t   NR_PESO_BRUTO_VOLUME AS PesoBrutoVolume,");
			_sql.AppendLine("\t   NR_PESO_LIQUIDO AS PesoLiquido,");
			_sql.AppendLine("\t   NR_PESO_LIQUIDO_VOLUME AS PesoLiquidoVolume,");
			_sql.AppendLine("\t   NR_QUANTIDADE AS Quantidade,");
			_sql.AppendLine("\t   NR_QUANTIDADE_FATURADA AS QuantidadeFaturada,");
			_sql.AppendLine("\t   NR_QUANTIDADE_PRODUTO_PRINCIPAL_FT AS QuantidadeProdutoPrincipalFt,");
			_sql.AppendLine("\t   NR_QUANTIDADE_VOLUME AS QuantidadeVolume,");
			_sql.AppendLine("\t   NR_VOLUME AS Volume,");
			_sql.AppendLine("\t   NR_VOLUMES_CALCULADOS AS VolumesCalculados,");
			_sql.AppendLine("\t   PR_COMISSAO AS PorcentagemComissao,");
			_sql.AppendLine("\t   PR_DESCONTO AS PorcentagemDesconto,");
			_sql.AppendLine("\t   PR_DESCONTO_AUTOMATICO AS PorcentagemDescontoAutomatico,");
			_sql.AppendLine("\t   PR_LUCRO_CALCULADO AS PorcentagemLucroCalculado,");
			_sql.AppendLine("\t   PR_MARGEM_CALCULADA AS PorcentagemMargemCalculada,");
			_sql.AppendLine("\t   PR_REDUCAO AS PorcentagemReducao,");
			_sql.AppendLine("\t   PR_REDUCAO_ST AS PorcentagemReducaoSt,");
			_sql.AppendLine("\t   VL_ALTURA AS ValorAltura,");
			_sql.AppendLine("\t   VL_BASE_COFINS AS ValorBaseCofins,");
			_sql.AppendLine("\t   VL_BASE_ICMS AS ValorBaseIcms,");
			_sql.AppendLine("\t   VL_BASE_ICMS_SUBST AS ValorBaseIcmsSubst,");
			_sql.AppendLine("\t   VL_BASE_II AS ValorBaseIi,");
			_sql.AppendLine("\t   VL_BASE_IPI AS ValorBaseIpi,");
			_sql.AppendLine("\t   VL_BASE_PIS AS ValorBasePis,");
			_sql.AppendLine("\t   Vl_COFINS AS ValorCofins,");
			_sql.AppendLine("\t   VL_COMISSAO AS ValorComissao,");
			_sql.AppendLine("\t   VL_DESCONTO AS ValorDesconto,");
			_sql.AppendLine("\t   VL_DESCONTO_AUTOMATICO AS ValorDescontoAutomatico,");
			_sql.AppendLine("\t   VL_DESCONTO_ITEM AS ValorDescontoItem,");
			_sql.AppendLine("\t   VL_DESCONTO_PIS_COFINS AS ValorDescontoPisCofins,");
			_sql.AppendLine("\t   VL_DESCONTO_RATEADO AS ValorDescontoRateado,");
			_sql.AppendLine("\t   VL_FCP_ICMS AS ValorFcpIcms,");
			_sql.AppendLine("\t   VL_FCP_ST AS ValorFcpSt,");
			_sql.AppendLine("\t   VL_FRETE AS ValorFrete,");
			_sql.AppendLine("\t   VL_FRETE_FOB AS ValorFreteFob,");
			_sql.AppendLine("\t   VL_ICMS AS ValorIcms,");
			_sql.AppendLine("\t   VL_ICMS_SUBST AS ValorIcmsSubst,");
			_sql.AppendLine("\t   VL_II AS ValorIi,");
			_sql.AppendLine("\t   Vl_IPI AS ValorIpi,");
			_sql.AppendLine("\t   VL_LARGURA AS ValorLargura,");
			_sql.AppendLine("\t   VL_M2 AS ValorM2,");
			_sql.AppendLine("\t   VL_M2_CALCULADO AS ValorM2Calculado,");
			_sql.AppendLine("\t   VL_MARGEM_CALCULADA AS ValorMargemCalculada,");
			_sql.AppendLine("\t   VL_OUTRAS AS ValorOutras,");
			_sql.AppendLine("\t   Vl_PIS AS ValorPis,");
			_sql.AppendLine("\t   VL_PRE_EMPREGO AS ValorPreEmprego,");
			_sql.AppendLine("\t   VL_RECEITA_PIS_COFINS AS ValorReceitaPisCofins,");
			_sql.AppendLine("\t   VL_ROYLATIE AS ValorRoylatie,");
			_sql.AppendLine("\t   VL_SEGURO AS ValorSeguro,");
			_sql.AppendLine("\t   VL_TOTAL AS ValorTotal,");
			_sql.AppendLine("\t   VL_TOTAL_LIQUIDO AS ValorTotalLiquido,");
			_sql.AppendLine("\t   VL_TOTAL_MOEDA AS ValorTotalMoeda,");
			_sql.AppendLine("\t   VL_UNITARIO AS ValorUnitario,");
			_sql.AppendLine("\t   VL_UNITARIO_FRETE AS ValorUnitarioFrete,");
			_sql.AppendLine("\t   VL_UNITARIO_LIQUIDO AS ValorUnitarioLiquido,");
			_sql.AppendLine("\t   VL_UNITARIO_MOEDA AS ValorUnitarioMoeda,");
			_sql.AppendLine("\t   VL_UNITARIO_SEM_TROCA AS ValorUnitarioSemTroca,");
			_sql.AppendLine("\t   VL_UNITARIO_ST AS ValorUnitarioSt,");
			_sql.AppendLine("\t   VL_UNITARIO_VENDA AS ValorUnitarioVenda,");
			// X_PROMOCAO is the last column and has no trailing comma, so a column added after it
			// needs a comma on this line first.
			_sql.AppendLine("\t   X_PROMOCAO AS Promocao");
			// With no WHERE clause, the query returns every item of every order. Limiting it to
			// one order, for example by CD_PEDIDO, has to be appended to the returned text.
			_sql.AppendLine("FROM TBL_PEDIDOS_ITENS");

			// Each call builds and returns a new string.
			return _sql.ToString();
		}


	}

}
