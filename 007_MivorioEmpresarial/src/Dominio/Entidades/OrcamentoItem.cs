/*
 * Holds one row of TBL_ORCAMENTOS_ITENS as a plain object with one public auto-property per
 * column, together with the SELECT text that reads those columns. ObterSQL names each column with
 * an alias spelled like its property and keeps the order in which the properties are declared, so
 * result columns line up with the class by name. The class holds no logic beyond its properties:
 * rates, bases, percentages and values are stored as read, and none is computed from another here.
 * Each call to the static method builds a new string and touches no instance.
 */
namespace Mivorio.Empresarial.Dominio.Entidades
{
    using System;
    using System.Text;

    /// <summary>
    /// Item entity with 100 properties, each paired with exactly one aliased column in ObterSQL.
    /// Keeping the property names and the query list in step is what ties a query row to this
    /// class.
    /// </summary>
    public class OrcamentoItem
    {
        /// <summary>
        /// The seven Aliquota properties are Decimal values read from AL_ columns. The class only
        /// stores them and applies none of them to a base or value.
        /// </summary>
        public Decimal AliquotaCofins { get; set; }
        public Decimal AliquotaIcms { get; set; }
        public Decimal AliquotaIcmsAntiga { get; set; }
        public Decimal AliquotaIcmsSubst { get; set; }
        public Decimal AliquotaIpi { get; set; }
        public Decimal AliquotaMargemSubst { get; set; }
        public Decimal AliquotaPis { get; set; }
        public String CodigoAlmoxarifado { get; set; }
        public String CodigoCme { get; set; }
        public String CodigoDepartamento { get; set; }
        public String CodigoId { get; set; }
        public String CodigoItem { get; set; }
        public String CodigoLote { get; set; }
        public String CodigoMaterial { get; set; }
        public String CodigoNomePromocao { get; set; }
        public String CodigoObra { get; set; }
        /// <summary>
        /// CodigoOrcamento comes from this table's CD_ORCAMENTO column and shares its name with
        /// Orcamento.CodigoOrcamento. ObterSQL reads only TBL_ORCAMENTOS_ITENS and makes no join to
        /// the header table.
        /// </summary>
        public String CodigoOrcamento { get; set; }
        public String CodigoSubdepartamento { get; set; }
        public String CodigoTabelaPreco { get; set; }
        public String CodigoTipoEmbalagem { get; set; }
        public String CodigoUsuario { get; set; }
        public String CodigoUsuarioAutorizouDesconto { get; set; }
        /// <summary>
        /// The alias CodigoUsuarioat, for column CD_USUARIOAT, must stay spelled exactly like this
        /// property, including the lowercase ending.
        /// </summary>
        public String CodigoUsuarioat { get; set; }
        public String CodigoVendedor { get; set; }
        public String CodigoVendedorIndicador { get; set; }
        /// <summary>
        /// Cme, read from DS_CME, is a String separate from CodigoCme, read from CD_CME. Both are
        /// stored as read, with nothing keeping them consistent.
        /// </summary>
        public String Cme { get; set; }
        public String Comando { get; set; }
        public String DescontoCascata { get; set; }
        public String Material { get; set; }
        /// <summary>
        /// The fourteen Md5 properties are Strings copied from DS_MD5_ columns whose names echo
        /// other columns of the row, such as DS_MD5_VL_TOTAL beside VL_TOTAL. This class neither
        /// computes nor compares them, so changing ValorTotal leaves Md5VlTotal untouched.
        /// </summary>
        public String Md5AlIcms { get; set; }
        public String Md5CdItem { get; set; }
        public String Md5CdMaterial { get; set; }
        public String Md5CdOrcamento { get; set; }
        public String Md5DsMaterial { get; set; }
        public String Md5DsUnidade { get; set; }
        public String Md5DtCadastro { get; set; }
        public String Md5NrQuantidade { get; set; }
        public String Md5SittributariaEcf { get; set; }
        public String Md5VlAcrescimo { get; set; }
        public String Md5VlDesconto { get; set; }
        public String Md5VlTotal { get; set; }
        public String Md5VlUnitario { get; set; }
        public String Md5XCancelado { get; set; }
        public String Modelo { get; set; }
        public String MotivoVlUnitario { get; set; }
        public String Obs { get; set; }
        public String Unidade { get; set; }
        /// <summary>
        /// The five Data properties are non-nullable DateTime and hold DateTime.MinValue on an
        /// instance built without a row. DataInicioPromocao and DataFimPromocao are not checked
        /// against each other or against Promocao.
        /// </summary>
        public DateTime DataAtualizacao { get; set; }
        public DateTime DataCadastro { get; set; }
        public DateTime DataEntrega { get; set; }
        public DateTime DataFimPromocao { get; set; }
        public DateTime DataInicioPromocao { get; set; }
        /// <summary>
        /// AlturaItem, LarguraItem and VolumesCalculados are Decimal values from NR_ columns, while
        /// IndicadorDesconto and SittributariaEcf are Strings from NR_ columns. The NR_ prefix
        /// therefore does not decide the type.
        /// </summary>
        public Decimal AlturaItem { get; set; }
        public String IndicadorDesconto { get; set; }
        public Decimal LarguraItem { get; set; }
        /// <summary>
        /// Quantidade is Decimal, so fractional amounts such as 2.5 can be held. Nothing here
        /// multiplies it by ValorUnitario.
        /// </summary>
        public Decimal Quantidade { get; set; }
        public String SittributariaEcf { get; set; }
        public Decimal VolumesCalculados { get; set; }
        /// <summary>
        /// The seven Porcentagem properties come from PR_ columns and are kept apart from their
        /// Valor counterparts, for example PorcentagemDesconto beside ValorDesconto. Neither side
        /// is derived from the other in this class.
        /// </summary>
        public Decimal PorcentagemAcrescimo { get; set; }
        public Decimal PorcentagemComissao { get; set; }
        public Decimal PorcentagemDesconto { get; set; }
        public Decimal PorcentagemLucroCalculado { get; set; }
        public Decimal PorcentagemMargemCalculada { get; set; }
        public Decimal PorcentagemReducao { get; set; }
        public Decimal PorcentagemReducaoSt { get; set; }
        /// <summary>
        /// All Valor properties are Decimal and default to 0 on a new instance. Bases, taxes and
        /// totals are each read from their own column rather than calculated.
        /// </summary>
        public Decimal ValorAcrescimo { get; set; }
        public Decimal ValorBaseCofins { get; set; }
        public Decimal ValorBaseIcms { get; set; }
        public Decimal ValorBaseIcmsSubst { get; set; }
        public Decimal ValorBaseIpi { get; set; }
        public Decimal ValorBasePis { get; set; }
        public Decimal ValorCofins { get; set; }
        public Decimal ValorComissao { get; set; }
        public Decimal ValorCustoDigitado { get; set; }
        public Decimal ValorDesconto { get; set; }
        public Decimal ValorDescontoRateado { get; set; }
        public Decimal ValorFcpIcms { get; set; }
        public Decimal ValorFcpSt { get; set; }
        public Decimal ValorFrete { get; set; }
        public Decimal ValorFreteFob { get; set; }
        public Decimal ValorIcms { get; set; }
        public Decimal ValorIcmsSubst { get; set; }
        public Decimal ValorIpi { get; set; }
        public Decimal ValorM2 { get; set; }
        public Decimal ValorM2Calculado { get; set; }
        public Decimal ValorMargemCalculada { get; set; }
        public Decimal ValorOutras { get; set; }
        public Decimal ValorPis { get; set; }
        public Decimal ValorPreEmprego { get; set; }
        public Decimal ValorSeguro { get; set; }
        /// <summary>
        /// ValorTotal, ValorTotalLiquido and ValorTotalMoeda are three separate columns, as are the
        /// four ValorUnitario variants below. Updating one of them does not change the others.
        /// </summary>
        public Decimal ValorTotal { get; set; }
        public Decimal ValorTotalLiquido { get; set; }
        public Decimal ValorTotalMoeda { get; set; }
        public Decimal ValorUnitario { get; set; }
        public Decimal ValorUnitarioLiquido { get; set; }
        public Decimal ValorUnitarioMoeda { get; set; }
        public Decimal ValorUnitarioSt { get; set; }
        /// <summary>
        /// The three Boolean flags come from X_ columns and default to false. Cancelado is only
        /// stored and does not remove the item from any total here.
        /// </summary>
        public Boolean AlterouDadoBanco { get; set; }
        public Boolean Cancelado { get; set; }
        public Boolean Promocao { get; set; }

        /// <summary>
        /// Retorna a estrutura SQL base desta entidade, trazendo os campos da tabela TBL_ORCAMENTOS_ITENS
        /// </summary>
        /// <returns>string</returns>
        public static String ObterSQL()
        {
            // A new StringBuilder per call keeps the method free of shared state, so separate
            // calls each build their own text.
            StringBuilder stbRetorno = new StringBuilder();

            // This line opens the SELECT with the first column, and later lines start with a tab
            // and three spaces only for layout. Each alias after AS must equal its property name
            // exactly, for example AL_COFINS AS AliquotaCofins.
            stbRetorno.AppendLine("SELECT AL_COFINS AS AliquotaCofins,");
            stbRetorno.AppendLine("\t   AL_ICMS AS AliquotaIcms,");
            stbRetorno.AppendLine("\t   AL_ICMS_ANTIGA AS AliquotaIcmsAntiga,");
            stbRetorno.AppendLine("\t   Al_ICMS_SUBST AS AliquotaIcmsSubst,");
            stbRetorno.AppendLine("\t   AL_IPI AS AliquotaIpi,");
            stbRetorno.AppendLine("\t   AL_MARGEM_SUBST AS AliquotaMargemSubst,");
            stbRetorno.AppendLine("\t   AL_PIS AS AliquotaPis,");
            stbRetorno.AppendLine("\t   CD_ALMOXARIFADO AS CodigoAlmoxarifado,");
            stbRetorno.AppendLine("\t   CD_CME AS CodigoCme,");
            stbRetorno.AppendLine("\t   CD_DEPARTAMENTO AS CodigoDepartamento,");
            stbRetorno.AppendLine("\t   CD_ID AS CodigoId,");
            stbRetorno.AppendLine("\t   CD_ITEM AS CodigoItem,");
            stbRetorno.AppendLine("\t   CD_LOTE AS CodigoLote,");
            stbRetorno.AppendLine("\t   CD_MATERIAL AS CodigoMaterial,");
            stbRetorno.AppendLine("\t   CD_NOME_PROMOCAO AS CodigoNomePromocao,");
            stbRetorno.AppendLine("\t   CD_OBRA AS CodigoObra,");
            // Selecting CD_ORCAMENTO keeps the item's header code in each result row even though
            // no join is made.
            stbRetorno.AppendLine("\t   CD_ORCAMENTO AS CodigoOrcamento,");
            stbRetorno.AppendLine("\t   CD_SUBDEPARTAMENTO AS CodigoSubdepartamento,");
            stbRetorno.AppendLine("\t   CD_TABELA_PRECO AS CodigoTabelaPreco,");
            stbRetorno.AppendLine("\t   CD_TIPO_EMBALAGEM AS CodigoTipoEmbalagem,");
            stbRetorno.AppendLine("\t   CD_USUARIO AS CodigoUsuario,");
            stbRetorno.AppendLine("\t   CD_USUARIO_AUTORIZOU_DESCONTO AS CodigoUsuarioAutorizouDesconto,");
            stbRetorno.AppendLine("\t   CD_USUARIOAT AS CodigoUsuarioat,");
            stbRetorno.AppendLine("\t   CD_VENDEDOR AS CodigoVendedor,");
            stbRetorno.AppendLine("\t   CD_VENDEDOR_INDICADOR AS CodigoVendedorIndicador,");
            stbRetorno.AppendLine("\t   DS_CME AS Cme,");
            stbRetorno.AppendLine("\t   DS_COMANDO AS Comando,");
            stbRetorno.AppendLine("\t   DS_DESCONTO_CASCATA AS DescontoCascata,");
            stbRetorno.AppendLine("\t   DS_MATERIAL AS Material,");
            stbRetorno.AppendLine("\t   DS_MD5_AL_ICMS AS Md5AlIcms,");
            stbRetorno.AppendLine("\t   DS_MD5_CD_ITEM AS Md5CdItem,");
            stbRetorno.AppendLine("\t   DS_MD5_CD_MATERIAL AS Md5CdMaterial,");
            stbRetorno.AppendLine("\t   DS_MD5_CD_ORCAMENTO AS Md5CdOrcamento,");
            stbRetorno.AppendLine("\t   DS_MD5_DS_MATERIAL AS Md5DsMaterial,");
            stbRetorno.AppendLine("\t   DS_MD5_DS_UNIDADE AS Md5DsUnidade,");
            stbRetorno.AppendLine("\t   DS_MD5_DT_CADASTRO AS Md5DtCadastro,");
            stbRetorno.AppendLine("\t   DS_MD5_NR_QUANTIDADE AS Md5NrQuantidade,");
            stbRetorno.AppendLine("\t   DS_MD5_SITTRIBUTARIA_ECF AS Md5SittributariaEcf,");
            stbRetorno.AppendLine("\t   DS_MD5_VL_ACRESCIMO AS Md5VlAcrescimo,");
            stbRetorno.AppendLine("\t   DS_MD5_VL_DESCONTO AS Md5VlDesconto,");
            stbRetorno.AppendLine("\t   DS_MD5_VL_TOTAL AS Md5VlTotal,");
            stbRetorno.AppendLine("\t   DS_MD5_VL_UNITARIO AS Md5VlUnitario,");
            stbRetorno.AppendLine("\t   DS_MD5_X_CANCELADO AS Md5XCancelado,");
            stbRetorno.AppendLine("\t   DS_MODELO AS Modelo,");
            stbRetorno.AppendLine("\t   DS_MOTIVO_VL_UNITARIO AS MotivoVlUnitario,");
            stbRetorno.AppendLine("\t   DS_OBS AS Obs,");
            stbRetorno.AppendLine("\t   DS_UNIDADE AS Unidade,");
            stbRetorno.AppendLine("\t   DT_ATUALIZACAO AS DataAtualizacao,");
            stbRetorno.AppendLine("\t   DT_CADASTRO AS DataCadastro,");
            stbRetorno.AppendLine("\t   DT_ENTREGA AS DataEntrega,");
            stbRetorno.AppendLine("\t   DT_FIM_PROMOCAO AS DataFimPromocao,");
            stbRetorno.AppendLine("\t   DT_INICIO_PROMOCAO AS DataInicioPromocao,");
            stbRetorno.AppendLine("\t   NR_ALTURA_ITEM AS AlturaItem,");
            stbRetorno.AppendLine("\t   NR_INDICADOR_DESCONTO AS IndicadorDesconto,");
            stbRetorno.AppendLine("\t   NR_LARGURA_ITEM AS LarguraItem,");
            stbRetorno.AppendLine("\t   NR_QUANTIDADE AS Quantidade,");
            stbRetorno.AppendLine("\t   NR_SITTRIBUTARIA_ECF AS SittributariaEcf,");
            stbRetorno.AppendLine("\t   NR_VOLUMES_CALCULADOS AS VolumesCalculados,");
            stbRetorno.AppendLine("\t   PR_ACRESCIMO AS PorcentagemAcrescimo,");
            stbRetorno.AppendLine("\t   PR_COMISSAO AS PorcentagemComissao,");
            stbRetorno.AppendLine("\t   PR_DESCONTO AS PorcentagemDesconto,");
            stbRetorno.AppendLine("\t   PR_LUCRO_CALCULADO AS PorcentagemLucroCalculado,");
            stbRetorno.AppendLine("\t   PR_MARGEM_CALCULADA AS PorcentagemMargemCalculada,");
            stbRetorno.AppendLine("\t   PR_REDUCAO AS PorcentagemReducao,");
            stbRetorno.AppendLine("\t   PR_REDUCAO_ST AS PorcentagemReducaoSt,");
            stbRetorno.AppendLine("\t   VL_ACRESCIMO AS ValorAcrescimo,");
            stbRetorno.AppendLine("\t   VL_BASE_COFINS AS ValorBaseCofins,");
            stbRetorno.AppendLine("\t   VL_BASE_ICMS AS ValorBaseIcms,");
            stbRetorno.AppendLine("\t   VL_BASE_ICMS_SUBST AS ValorBaseIcmsSubst,");
            stbRetorno.AppendLine("\t   VL_BASE_IPI AS ValorBaseIpi,");
            stbRetorno.AppendLine("\t   VL_BASE_PIS AS ValorBasePis,");
            stbRetorno.AppendLine("\t   Vl_COFINS AS ValorCofins,");
            stbRetorno.AppendLine("\t   VL_COMISSAO AS ValorComissao,");
            stbRetorno.AppendLine("\t   VL_CUSTO_DIGITADO AS ValorCustoDigitado,");
            stbRetorno.AppendLine("\t   VL_DESCONTO AS ValorDesconto,");
            stbRetorno.AppendLine("\t   VL_DESCONTO_RATEADO AS ValorDescontoRateado,");
            stbRetorno.AppendLine("\t   VL_FCP_ICMS AS ValorFcpIcms,");
            stbRetorno.AppendLine("\t   VL_FCP_ST AS ValorFcpSt,");
            stbRetorno.AppendLine("\t   VL_FRETE AS ValorFrete,");
            stbRetorno.AppendLine("\t   VL_FRETE_FOB AS ValorFreteFob,");
            stbRetorno.AppendLine("\t   VL_ICMS AS ValorIcms,");
            stbRetorno.AppendLine("\t   VL_ICMS_SUBST AS ValorIcmsSubst,");
            stbRetorno.AppendLine("\t   VL_IPI AS ValorIpi,");
            stbRetorno.AppendLine("\t   VL_M2 AS ValorM2,");
            stbRetorno.AppendLine("\t   VL_M2_CALCULADO AS ValorM2Calculado,");
            stbRetorno.AppendLine("\t   VL_MARGEM_CALCULADA AS ValorMargemCalculada,");
            stbRetorno.AppendLine("\t   VL_OUTRAS AS ValorOutras,");
            stbRetorno.AppendLine("\t   Vl_PIS AS ValorPis,");
            stbRetorno.AppendLine("\t   VL_PRE_EMPREGO AS ValorPreEmprego,");
            stbRetorno.AppendLine("\t   VL_SEGURO AS ValorSeguro,");
            stbRetorno.AppendLine("\t   VL_TOTAL AS ValorTotal,");
            stbRetorno.AppendLine("\t   VL_TOTAL_LIQUIDO AS ValorTotalLiquido,");
            stbRetorno.AppendLine("\t   VL_TOTAL_MOEDA AS ValorTotalMoeda,");
            stbRetorno.AppendLine("\t   VL_UNITARIO AS ValorUnitario,");
            stbRetorno.AppendLine("\t   VL_UNITARIO_LIQUIDO AS ValorUnitarioLiquido,");
            stbRetorno.AppendLine("\t   VL_UNITARIO_MOEDA AS ValorUnitarioMoeda,");
            stbRetorno.AppendLine("\t   VL_UNITARIO_ST AS ValorUnitarioSt,");
            stbRetorno.AppendLine("\t   X_ALTEROU_DADO_BANCO AS AlterouDadoBanco,");
            stbRetorno.AppendLine("\t   X_CANCELADO AS Cancelado,");
            // The last column has no trailing comma, while every earlier column line ends with
            // one. Appending a column after it needs a comma added here.
            stbRetorno.AppendLine("\t   X_PROMOCAO AS Promocao");
            // The query ends at the FROM clause with no WHERE or ORDER BY. Run as is, it reads
            // every item row of every header.
            stbRetorno.AppendLine("FROM TBL_ORCAMENTOS_ITENS");

            // AppendLine leaves a line terminator after FROM TBL_ORCAMENTOS_ITENS, so any text
            // concatenated to the result starts on a new line.
            return stbRetorno.ToString();
        }
    }
}
