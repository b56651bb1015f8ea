/*
 * Describes one row of the staging table TMP_IMPORTAR_LANCAMENTOS, together with the SQL that
 * reads it. The class is a flat set of get/set properties grouped by column prefix: AL_ into
 * Aliquota, CD_ into Codigo, DS_ into text, DT_ into dates, NR_ into numbers and a few strings,
 * PR_ into Percentual, VL_ into Valor, and X_ into the two flags. ObterSQL returns a SELECT that
 * aliases every column to the matching property name and joins TBL_MATERIAIS, the source of
 * CodigoIdentificacao. Nothing here validates or computes values; the class only carries what the
 * query returns.
 */
#region Diretivas

using System;
using System.Data.Linq.Mapping;
using System.Text;

#endregion

namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoLancamentos
{
    /// <summary>
    /// The LINQ to SQL Table attribute names the staging table. With no Column attributes on the
    /// properties, the aliases in ObterSQL are what tie each column to a property.
    /// </summary>
    [Table(Name = "TMP_IMPORTAR_LANCAMENTOS")]
    public class TmpImportarLancamentos
    {
        /// <summary>
        /// The Aliquota properties are filled from the AL_ columns. They are non-nullable decimals,
        /// so a NULL in the table has no representation in this class.
        /// </summary>
        public decimal AliquotaCsll { get; set; }
        public decimal AliquotaIcms { get; set; }
        public decimal AliquotaIcmsAntiga { get; set; }
        public decimal AliquotaIcmsSubstituicao { get; set; }
        public decimal AliquotaInss { get; set; }
        public decimal AliquotaIpi { get; set; }
        public decimal AliquotaIpiMaterial { get; set; }
        public decimal AliquotaIrrf { get; set; }
        public decimal AliquotaIss { get; set; }
        public decimal AliquotaMargemSubstituicao { get; set; }
        /// <summary>
        /// The Codigo properties are int codes read from the CD_ columns of the staging table,
        /// except CodigoIdentificacao, which the query takes from TBL_MATERIAIS.
        /// </summary>
        public int CodigoAlmoxarifado { get; set; }
        public int CodigoCentroCusto { get; set; }
        public int CodigoCme { get; set; }
        public int CodigoContaGerencial { get; set; }
        public int CodigoEntidade { get; set; }
        public int CodigoEntidadeVendaOrdem { get; set; }
        public int CodigoId { get; set; }
        public int CodigoImportacao { get; set; }
        /// <summary>
        /// Filled from TBL_MATERIAIS.CD_IDENTIFICACAO through the join on CD_MATERIAL, so its value
        /// follows CodigoMaterial: a row with CD_MATERIAL 10 gets the CD_IDENTIFICACAO of material
        /// 10.
        /// </summary>
        public int CodigoIdentificacao { get; set; }
        public int CodigoItem { get; set; }
        public int CodigoItemCadastro { get; set; }
        public int CodigoLancamento { get; set; }
        public int CodigoLote { get; set; }
        /// <summary>
        /// CodigoMaterial is the join key to TBL_MATERIAIS. A staging row whose code matches no
        /// material is dropped by the INNER JOIN and never reaches this class.
        /// </summary>
        public int CodigoMaterial { get; set; }
        public int CodigoMoeda { get; set; }
        public int CodigoNomePromocao { get; set; }
        public int CodigoObra { get; set; }
        public int CodigoOrdemServico { get; set; }
        public int CodigoOrigem { get; set; }
        public int CodigoSerieNf { get; set; }
        public int CodigoTabelaPreco { get; set; }
        public int CodigoTipoDocumento { get; set; }
        public int CodigoTipoDocumentoTipoPedido { get; set; }
        public int CodigoTipoEmbalagem { get; set; }
        public int CodigoTipoPedido { get; set; }
        public int CodigoUnidadeConversao { get; set; }
        public int CodigoUsuario { get; set; }
        public int CodigoUsuarioAutorizouDesconto { get; set; }
        public int CodigoVendedor { get; set; }
        public int CodigoVendedorIndicador { get; set; }
        /// <summary>
        /// Text fields come from the DS_ columns. DescricaoMaterial is the staging table's own
        /// DS_MATERIAL, not a value taken from TBL_MATERIAIS.
        /// </summary>
        public string DescricaoCme { get; set; }
        public string DescricaoComando { get; set; }
        public string DescricaoDescontoCascata { get; set; }
        public string InformacaoAdicionalNfe { get; set; }
        public string DescricaoMaterial { get; set; }
        public string DescricaoModelo { get; set; }
        public string Observacao { get; set; }
        public string ObservacaoNf { get; set; }
        public string PedidoCompraNfe { get; set; }
        public string DescricaoUnidade { get; set; }
        /// <summary>
        /// Dates come from the DT_ columns. DateTime is a value type, so an unset instance holds
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime DataEntrega { get; set; }
        public DateTime DataFimPromocao { get; set; }
        public DateTime DataInicioPromocao { get; set; }
        /// <summary>
        /// DestinoGerarNf and Documento are ints read from NR_ columns, like the numeric fields
        /// that follow.
        /// </summary>
        public int DestinoGerarNf { get; set; }
        public int Documento { get; set; }
        public decimal EstoqueAtual { get; set; }
        public decimal FatorConversao { get; set; }
        /// <summary>
        /// Fci and FichaImportacao come from NR_ columns but are typed string, so their values are
        /// carried as text and never parsed as numbers here.
        /// </summary>
        public string Fci { get; set; }
        public string FichaImportacao { get; set; }
        /// <summary>
        /// ItemOrdemCompra is an int, while OrdemCompra, read from NR_ORDEM_COMPRA, is a string.
        /// Changing either type must still match the column the query returns for it.
        /// </summary>
        public int ItemOrdemCompra { get; set; }
        public decimal MargemSituacaoTributaria { get; set; }
        public string OrdemCompra { get; set; }
        public decimal PesoBruto { get; set; }
        public decimal PesoLiquido { get; set; }
        /// <summary>
        /// Quantities are decimal, so a fractional amount such as 2.5 is kept without rounding.
        /// Quantidade, QuantidadeConvertida, QuantidadeFaturada, QuantidadeFaturar and
        /// QuantidadeSaldo each come from their own column and are not derived from one another
        /// here.
        /// </summary>
        public decimal Quantidade { get; set; }
        public decimal QuantidadeConvertida { get; set; }
        public decimal QuantidadeFaturada { get; set; }
        public decimal QuantidadeFaturar { get; set; }
        public decimal QuantidadeSaldo { get; set; }
        public decimal Volume { get; set; }
        /// <summary>
        /// The Percentual properties come from the PR_ columns. Each holds the column's number
        /// exactly as read, and this class applies none of them to the Valor amounts.
        /// </summary>
        public decimal PercentualAcrescimo { get; set; }
        public decimal PercentualCofins { get; set; }
        public decimal PercentualComissao { get; set; }
        public decimal PercentualDesconto { get; set; }
        public decimal PercentualDescontoFinanceiro { get; set; }
        public decimal PercentualLucroCalculado { get; set; }
        public decimal PercentualMargemCalculada { get; set; }
        public decimal PercentualPis { get; set; }
        public decimal PercentualReducao { get; set; }
        public decimal PercentualReducaoSt { get; set; }
        /// <summary>
        /// The Valor properties are the VL_ amounts. ValorTotal, ValorUnitario and their Moeda,
        /// Convertido and St variants are each read from their own column rather than computed from
        /// Quantidade or from each other.
        /// </summary>
        public decimal ValorAcrescimo { get; set; }
        public decimal ValorBaseIcmsSubstituicao { get; set; }
        public decimal ValorComissao { get; set; }
        public decimal ValorCotacao { get; set; }
        public decimal ValorCusto { get; set; }
        public decimal ValorCustoOs { get; set; }
        public decimal ValorDesconto { get; set; }
        public decimal ValorFcpIcms { get; set; }
        public decimal ValorFcpSt { get; set; }
        public decimal ValorFrete { get; set; }
        public decimal ValorIcms { get; set; }
        public decimal ValorIcmsSubstituicao { get; set; }
        public decimal ValorIpi { get; set; }
        public decimal ValorIss { get; set; }
        public decimal ValorMargemCalculada { get; set; }
        public decimal ValorOutras { get; set; }
        public decimal ValorOutrosCustos { get; set; }
        public decimal ValorTotal { get; set; }
        public decimal ValorTotalMoeda { get; set; }
        public decimal ValorUnitario { get; set; }
        public decimal ValorUnitarioConvertido { get; set; }
        public decimal ValorUnitarioMoeda { get; set; }
        public decimal ValorUnitarioSt { get; set; }
        /// <summary>
        /// Promocao and Servico come from the X_ flag columns and are the only bool properties in
        /// the class.
        /// </summary>
        public bool Promocao { get; set; }
        public bool Servico { get; set; }

        /// <summary>
        /// Builds the read query for staged rows. It has no WHERE, so the text selects every staged
        /// row that has a matching material. The trailing line break after the join lets a caller
        /// append a filter on a new line.
        /// </summary>
        public static string ObterSQL()
        {
            // Every column is qualified with its table name because the query also reads
            // TBL_MATERIAIS, and both tables have a CD_MATERIAL column, so an unqualified shared
            // name would be ambiguous.
            StringBuilder SQL = new StringBuilder();
            SQL.AppendLine("SELECT TMP_IMPORTAR_LANCAMENTOS.AL_CSLL AS AliquotaCsll");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.AL_ICMS AS AliquotaIcms");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.AL_ICMS_ANTIGA AS AliquotaIcmsAntiga");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.Al_ICMS_SUBST AS AliquotaIcmsSubstituicao");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.AL_INSS AS AliquotaInss");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.AL_IPI AS AliquotaIpi");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.AL_IPI_MATERIAL AS AliquotaIpiMaterial");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.AL_IRRF AS AliquotaIrrf");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.AL_ISS AS AliquotaIss");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.AL_MARGEM_SUBST AS AliquotaMargemSubstituicao");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.CD_ALMOXARIFADO AS CodigoAlmoxarifado");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.CD_CENTRO_CUSTO AS CodigoCentroCusto");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.CD_CME AS CodigoCme");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.CD_CONTA_GERENCIAL AS CodigoContaGerencial");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.CD_ENTIDADE AS CodigoEntidade");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.CD_ENTIDADE_VENDA_ORDEM AS CodigoEntidadeVendaOrdem");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.CD_ID AS CodigoId");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.CD_IMPORTACAO AS CodigoImportacao");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.CD_ITEM AS CodigoItem");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.CD_ITEM_CADASTRO AS CodigoItemCadastro");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.CD_LANCAMENTO AS CodigoLancamento");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.CD_LOTE AS CodigoLote");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.CD_MATERIAL AS CodigoMaterial");
            // The only column read from TBL_MATERIAIS. It sits among the staging columns but
            // depends on the join at the end of the query.
            SQL.AppendLine("      ,TBL_MATERIAIS.CD_IDENTIFICACAO AS CodigoIdentificacao");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.CD_MOEDA AS CodigoMoeda");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.CD_NOME_PROMOCAO AS CodigoNomePromocao");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.CD_OBRA AS CodigoObra");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.CD_ORDEM_SERVICO AS CodigoOrdemServico");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.CD_ORIGEM AS CodigoOrigem");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.CD_SERIE_NF AS CodigoSerieNf");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.CD_TABELA_PRECO AS CodigoTabelaPreco");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.CD_TIPO_DOCUMENTO AS CodigoTipoDocumento");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.CD_TIPO_DOCUMENTO_TIPO_PEDIDO AS CodigoTipoDocumentoTipoPedido");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.CD_TIPO_EMBALAGEM AS CodigoTipoEmbalagem");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.CD_TIPO_PEDIDO AS CodigoTipoPedido");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.CD_UNIDADE_CONVERSAO AS CodigoUnidadeConversao");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.CD_USUARIO AS CodigoUsuario");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.CD_USUARIO_AUTORIZOU_DESCONTO AS CodigoUsuarioAutorizouDesconto");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.CD_VENDEDOR AS CodigoVendedor");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.CD_VENDEDOR_INDICADOR AS CodigoVendedorIndicador");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.DS_CME AS DescricaoCme");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.DS_COMANDO AS DescricaoComando");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.DS_DESCONTO_CASCATA AS DescricaoDescontoCascata");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.DS_INFO_ADICIONAL_NFE AS InformacaoAdicionalNfe");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.DS_MATERIAL AS DescricaoMaterial");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.DS_MODELO AS DescricaoModelo");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.DS_OBS AS Observacao");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.DS_OBSNF AS ObservacaoNf");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.DS_PEDIDO_COMPRA_NFE AS PedidoCompraNfe");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.DS_UNIDADE AS DescricaoUnidade");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.DT_ENTREGA AS DataEntrega");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.DT_FIM_PROMOCAO AS DataFimPromocao");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.DT_INICIO_PROMOCAO AS DataInicioPromocao");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.NR_DESTINO_GERAR_NF AS DestinoGerarNf");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.NR_DOCUMENTO AS Documento");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.NR_ESTOQUE_ATUAL AS EstoqueAtual");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.NR_FATOR_CONVERSAO AS FatorConversao");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.NR_FCI AS Fci");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.NR_FICHA_IMPORTACAO AS FichaImportacao");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.NR_ITEM_ORDEM_COMPRA AS ItemOrdemCompra");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.NR_MARGEM_SITUACAO_TRIBUTARIA AS MargemSituacaoTributaria");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.NR_ORDEM_COMPRA AS OrdemCompra");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.NR_PESO_BRUTO AS PesoBruto");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.NR_PESO_LIQUIDO AS PesoLiquido");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.NR_QUANTIDADE AS Quantidade");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.NR_QUANTIDADE_CONVERTIDA AS QuantidadeConvertida");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.NR_QUANTIDADE_FATURADA AS QuantidadeFaturada");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.NR_QUANTIDADE_FATURAR AS QuantidadeFaturar");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.NR_QUANTIDADE_SALDO AS QuantidadeSaldo");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.NR_VOLUME AS Volume");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.PR_ACRESCIMO AS PercentualAcrescimo");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.PR_COFINS AS PercentualCofins");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.PR_COMISSAO AS PercentualComissao");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.PR_DESCONTO AS PercentualDesconto");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.PR_DESCONTO_FINANCEIRO AS PercentualDescontoFinanceiro");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.PR_LUCRO_CALCULADO AS PercentualLucroCalculado");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.PR_MARGEM_CALCULADA AS PercentualMargemCalculada");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.PR_PIS AS PercentualPis");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.PR_REDUCAO AS PercentualReducao");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.PR_REDUCAO_ST AS PercentualReducaoSt");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.VL_ACRESCIMO AS ValorAcrescimo");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.VL_BASE_ICMS_SUBST AS ValorBaseIcmsSubstituicao");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.VL_COMISSAO AS ValorComissao");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.VL_COTACAO AS ValorCotacao");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.VL_CUSTO AS ValorCusto");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.VL_CUSTO_OS AS ValorCustoOs");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.VL_DESCONTO AS ValorDesconto");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.VL_FCP_ICMS AS ValorFcpIcms");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.VL_FCP_ST AS ValorFcpSt");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.VL_FRETE AS ValorFrete");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.VL_ICMS AS ValorIcms");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.VL_ICMS_SUBST AS ValorIcmsSubstituicao");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.VL_IPI AS ValorIpi");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.VL_ISS AS ValorIss");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.VL_MARGEM_CALCULADA AS ValorMargemCalculada");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.VL_OUTRAS AS ValorOutras");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.VL_OUTROS_CUSTOS AS ValorOutrosCustos");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.VL_TOTAL AS ValorTotal");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.VL_TOTAL_MOEDA AS ValorTotalMoeda");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.VL_UNITARIO AS ValorUnitario");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.VL_UNITARIO_CONVERTIDO AS ValorUnitarioConvertido");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.VL_UNITARIO_MOEDA AS ValorUnitarioMoeda");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.VL_UNITARIO_ST AS ValorUnitarioSt");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.X_PROMOCAO AS Promocao");
            SQL.AppendLine("      ,TMP_IMPORTAR_LANCAMENTOS.X_SERVICO AS Servico");
            // The INNER JOIN keeps only staging rows whose CD_MATERIAL finds a row in
            // TBL_MATERIAIS. Each match yields one result row, so a material code present twice
            // there would return the same staging row twice.
            SQL.AppendLine("FROM TMP_IMPORTAR_LANCAMENTOS");
            SQL.AppendLine("INNER JOIN TBL_MATERIAIS");
            // The repeated TBL_MATERIAIS is an alias equal to the table name, so the qualified
            // column names above still resolve.
            SQL.AppendLine("    TBL_MATERIAIS ON TMP_IMPORTAR_LANCAMENTOS.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");

            return SQL.ToString();
        }
    }
}
