/*
 * Describes one row of the TBL_NOTAS_FATURAMENTO_ITENS table as a plain property bag and supplies
 * the SELECT text that reads such rows. Each public property carries a LINQ to SQL Column
 * attribute naming its column, and ObterSQL repeats that same column list with each column aliased
 * to its property name, so a name-matching mapper such as Dapper can fill instances directly from
 * the result. The class holds no logic of its own: no value is computed, checked or kept in step
 * with another, so totals, bases and taxes arrive exactly as stored. A column added or renamed
 * must be changed both in its attribute and in the SELECT list.
 */
namespace Mivorio.Empresarial.Dominio.Entidades
{
    using System;
    using System.Data.Linq;
    using System;
    using System.Data.Linq.Mapping;
    using System.Data.Linq;
    using System.Text;
    using Dapper;
    using DapperExtensions;
    using Entidades = Mivorio.Empresarial.Dominio.Entidades;

    /// <summary>
    /// The Table attribute and the FROM clause in ObterSQL name the same table independently; the
    /// query text does not read the attribute, so renaming one requires renaming the other. A new
    /// instance starts with every value type at its default: 0 for int and decimal, false for bool,
    /// DateTime.MinValue for dates, and null for strings.
    /// </summary>
    [System.Data.Linq.Mapping.Table(Name = "TBL_NOTAS_FATURAMENTO_ITENS")]
    public class NotasFaturamentoItens
    {
        /// <summary>
        /// Only this property is flagged IsPrimaryKey; cdItem and every other code carry plain
        /// Column attributes. All int properties are non-nullable, so an absent code and the value
        /// 0 look the same to code reading this class, and nothing here stops two instances from
        /// sharing a cdLancamento.
        /// </summary>
        [Column(Name = "CD_LANCAMENTO", IsPrimaryKey = true)]
        public int cdLancamento { get; set; }

        [Column(Name = "CD_ITEM")]
        public int cdItem { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int cdMaterial { get; set; }

        /// <summary>
        /// cdCme here and cdCmeDevolucao further down are independent ints, and dsCme is a separate
        /// string; changing the code on an instance does not change its description.
        /// </summary>
        [Column(Name = "CD_CME")]
        public int cdCme { get; set; }

        [Column(Name = "CD_VENDEDOR")]
        public int cdVendedor { get; set; }

        /// <summary>
        /// cdUsuario and cdUsuarioat are two distinct columns; each is assigned separately and
        /// neither is filled from the other or from the dates below.
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public int cdUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int cdUsuarioat { get; set; }

        /// <summary>
        /// String properties are the only members that can hold null, and any of them will do so on
        /// an instance that was never filled, so callers that concatenate, trim or compare them
        /// must allow for a null value.
        /// </summary>
        [Column(Name = "DS_MATERIAL")]
        public string dsMaterial { get; set; }

        [Column(Name = "DS_UNIDADE")]
        public string dsUnidade { get; set; }

        /// <summary>
        /// dsSittributaria, dsNatureza and dsCfop are plain text columns; nothing in this class
        /// checks their format or length against what the table accepts.
        /// </summary>
        [Column(Name = "DS_SITTRIBUTARIA")]
        public string dsSittributaria { get; set; }

        [Column(Name = "DS_NATUREZA")]
        public string dsNatureza { get; set; }

        [Column(Name = "DS_CFOP")]
        public string dsCfop { get; set; }

        [Column(Name = "DS_CME")]
        public string dsCme { get; set; }

        /// <summary>
        /// Quantity, unit value and total are stored independently: nothing here multiplies
        /// nrQuantidade by vlUnitario, so 3 units at 10.50 show 31.50 in vlTotal only if whatever
        /// wrote the row stored that figure.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE")]
        public decimal nrQuantidade { get; set; }

        [Column(Name = "VL_UNITARIO")]
        public decimal vlUnitario { get; set; }

        [Column(Name = "VL_TOTAL")]
        public decimal vlTotal { get; set; }

        [Column(Name = "Al_ICMS")]
        public decimal alIcms { get; set; }

        [Column(Name = "Al_ICMS_SUBST")]
        public decimal alIcmsSubst { get; set; }

        /// <summary>
        /// alMargemSubst is an int while alIcms and alIcmsSubst above are decimal, so this rate can
        /// only hold whole numbers, for example 40 but not 40.5.
        /// </summary>
        [Column(Name = "AL_MARGEM_SUBST")]
        public int alMargemSubst { get; set; }

        [Column(Name = "AL_IPI")]
        public decimal alIpi { get; set; }

        [Column(Name = "AL_PIS")]
        public decimal alPis { get; set; }

        [Column(Name = "AL_COFINS")]
        public decimal alCofins { get; set; }

        [Column(Name = "PR_REDUCAO")]
        public decimal prReducao { get; set; }

        /// <summary>
        /// prComissao and prDesconto are int, whereas prReducao just above is decimal; code
        /// computing with these two receives whole percentages only, and vlComissao and
        /// vlDescontoItem below are stored amounts not derived from them here.
        /// </summary>
        [Column(Name = "PR_COMISSAO")]
        public int prComissao { get; set; }

        [Column(Name = "PR_DESCONTO")]
        public int prDesconto { get; set; }

        [Column(Name = "VL_BASE_ICMS")]
        public decimal vlBaseIcms { get; set; }

        [Column(Name = "VL_BASE_ICMS_SUBST")]
        public decimal vlBaseIcmsSubst { get; set; }

        [Column(Name = "VL_ICMS")]
        public decimal vlIcms { get; set; }

        [Column(Name = "VL_ICMS_SUBST")]
        public decimal vlIcmsSubst { get; set; }

        [Column(Name = "VL_BASE_IPI")]
        public decimal vlBaseIpi { get; set; }

        [Column(Name = "Vl_IPI")]
        public decimal vlIpi { get; set; }

        [Column(Name = "Vl_PIS")]
        public decimal vlPis { get; set; }

        [Column(Name = "Vl_COFINS")]
        public decimal vlCofins { get; set; }

        [Column(Name = "VL_COMISSAO")]
        public decimal vlComissao { get; set; }

        [Column(Name = "VL_DESCONTO_ITEM")]
        public decimal vlDescontoItem { get; set; }

        [Column(Name = "VL_FRETE")]
        public decimal vlFrete { get; set; }

        [Column(Name = "VL_SEGURO")]
        public decimal vlSeguro { get; set; }

        [Column(Name = "VL_OUTRAS")]
        public decimal vlOutras { get; set; }

        [Column(Name = "VL_DESCONTO_RATEADO")]
        public decimal vlDescontoRateado { get; set; }

        [Column(Name = "CD_ID")]
        public int cdId { get; set; }

        /// <summary>
        /// Both dates are non-nullable DateTime, so an instance that was never filled carries
        /// DateTime.MinValue rather than null; a test for a missing date has to compare with that
        /// value.
        /// </summary>
        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }

        /// <summary>
        /// nrQuantidadeEntregue is its own decimal column; this class does not compare it with
        /// nrQuantidade, so a delivered amount larger than the item quantity is not rejected here.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE_ENTREGUE")]
        public decimal nrQuantidadeEntregue { get; set; }

        [Column(Name = "VL_PRE_EMPREGO")]
        public decimal vlPreEmprego { get; set; }

        [Column(Name = "CD_LOTE")]
        public int cdLote { get; set; }

        [Column(Name = "VL_ROYLATIE")]
        public decimal vlRoylatie { get; set; }

        [Column(Name = "NR_CERTIFICADO")]
        public decimal nrCertificado { get; set; }

        [Column(Name = "DS_UF_CERTIFICADO")]
        public string dsUfCertificado { get; set; }

        [Column(Name = "DS_INFO_ADICIONAL_NFE")]
        public string dsInfoAdicionalNfe { get; set; }

        #region "negócio"

        /// <summary>
        /// The surrounding region holds only this property; it is mapped and selected exactly like
        /// every other column, with no separate handling.
        /// </summary>
        [Column(Name = "DS_MOTIVO_VL_UNITARIO")]
        public string dsMotivoVlUnitario { get; set; }

        #endregion

        [Column(Name = "CD_CONTA_CTB")]
        public int cdContaCtb { get; set; }

        [Column(Name = "CD_TIPO_EMBALAGEM")]
        public int cdTipoEmbalagem { get; set; }

        [Column(Name = "VL_AJUSTE_BASE_ICMS")]
        public decimal vlAjusteBaseIcms { get; set; }

        [Column(Name = "VL_AJUSTE_BASE_ICMS_SUBST")]
        public decimal vlAjusteBaseIcmsSubst { get; set; }

        [Column(Name = "VL_AJUSTE_ICMS")]
        public decimal vlAjusteIcms { get; set; }

        [Column(Name = "VL_AJUSTE_ICMS_SUBST")]
        public decimal vlAjusteIcmsSubst { get; set; }

        [Column(Name = "VL_AJUSTE_BASE_IPI")]
        public decimal vlAjusteBaseIpi { get; set; }

        [Column(Name = "VL_AJUSTE_IPI")]
        public decimal vlAjusteIpi { get; set; }

        [Column(Name = "CD_ENTIDADE_VENDA_ORDEM")]
        public int cdEntidadeVendaOrdem { get; set; }

        [Column(Name = "VL_UNITARIO_PAUTA_FILIAL")]
        public decimal vlUnitarioPautaFilial { get; set; }

        [Column(Name = "VL_UNITARIO_PAUTA_ENTIDADE")]
        public decimal vlUnitarioPautaEntidade { get; set; }

        /// <summary>
        /// vlUnitarioMoeda and vlTotalMoeda sit beside vlUnitario and vlTotal with no link between
        /// them in this class; setting one pair leaves the other unchanged.
        /// </summary>
        [Column(Name = "VL_UNITARIO_MOEDA")]
        public decimal vlUnitarioMoeda { get; set; }

        [Column(Name = "VL_TOTAL_MOEDA")]
        public decimal vlTotalMoeda { get; set; }

        /// <summary>
        /// cdUnidadeConversao, nrQuantidadeConvertida and vlUnitarioConvertido are stored columns;
        /// no conversion is run here, so changing nrQuantidade on an instance leaves
        /// nrQuantidadeConvertida as it was.
        /// </summary>
        [Column(Name = "CD_UNIDADE_CONVERSAO")]
        public int cdUnidadeConversao { get; set; }

        [Column(Name = "NR_QUANTIDADE_CONVERTIDA")]
        public decimal nrQuantidadeConvertida { get; set; }

        [Column(Name = "VL_UNITARIO_CONVERTIDO")]
        public decimal vlUnitarioConvertido { get; set; }

        [Column(Name = "VL_ISENTAS_ICMS")]
        public decimal vlIsentasIcms { get; set; }

        [Column(Name = "VL_OUTRAS_ICMS")]
        public decimal vlOutrasIcms { get; set; }

        [Column(Name = "AL_ICMS_ANTIGA")]
        public int alIcmsAntiga { get; set; }

        /// <summary>
        /// Each bool maps to one column and defaults to false, so false on an instance does not by
        /// itself show that the row was read with that value.
        /// </summary>
        [Column(Name = "X_PROMOCAO")]
        public bool xPromocao { get; set; }

        [Column(Name = "CD_TABELA_PRECO")]
        public int cdTabelaPreco { get; set; }

        [Column(Name = "PR_DESCONTO_PEDIDO")]
        public int prDescontoPedido { get; set; }

        [Column(Name = "VL_DESCONTO_ITEM_PEDIDO")]
        public decimal vlDescontoItemPedido { get; set; }

        [Column(Name = "VL_DESCONTO_PIS_COFINS")]
        public decimal vlDescontoPisCofins { get; set; }

        /// <summary>
        /// Values with the TotalNf suffix are stored on each item row like the other columns;
        /// nothing in this class sums items to obtain them.
        /// </summary>
        [Column(Name = "VL_ICMS_TOTAL_NF")]
        public decimal vlIcmsTotalNf { get; set; }

        [Column(Name = "VL_BASE_II")]
        public decimal vlBaseIi { get; set; }

        [Column(Name = "VL_II")]
        public decimal vlIi { get; set; }

        /// <summary>
        /// prReducaoSt is an int while prReducao is decimal, so this reduction can only be a whole
        /// number, for example 30 but not 33.33.
        /// </summary>
        [Column(Name = "PR_REDUCAO_ST")]
        public int prReducaoSt { get; set; }

        [Column(Name = "CD_CLASSIFICACAO_ENTIDADE")]
        public int cdClassificacaoEntidade { get; set; }

        [Column(Name = "CD_CME_DEVOLUCAO")]
        public int cdCmeDevolucao { get; set; }

        [Column(Name = "NR_ITEM_ORDEM_COMPRA")]
        public decimal nrItemOrdemCompra { get; set; }

        [Column(Name = "VL_BASE_PIS")]
        public decimal vlBasePis { get; set; }

        [Column(Name = "VL_BASE_COFINS")]
        public decimal vlBaseCofins { get; set; }

        [Column(Name = "VL_FRETE_FOB")]
        public decimal vlFreteFob { get; set; }

        /// <summary>
        /// cdSittributariaPisCofins is a string despite sharing the cd prefix of the int codes;
        /// comparisons with it use string equality, so "01" and "1" are different values.
        /// </summary>
        [Column(Name = "CD_SITTRIBUTARIA_PIS_COFINS")]
        public string cdSittributariaPisCofins { get; set; }

        [Column(Name = "VL_MARGEM_CALCULADA")]
        public decimal vlMargemCalculada { get; set; }

        [Column(Name = "PR_MARGEM_CALCULADA")]
        public int prMargemCalculada { get; set; }

        [Column(Name = "PR_LUCRO_CALCULADO")]
        public int prLucroCalculado { get; set; }

        [Column(Name = "VL_RECEITA_PIS_COFINS")]
        public decimal vlReceitaPisCofins { get; set; }

        [Column(Name = "CD_ALMOXARIFADO")]
        public int cdAlmoxarifado { get; set; }

        [Column(Name = "Vl_PIS_TOTAL_NF")]
        public decimal vlPisTotalNf { get; set; }

        [Column(Name = "VL_COFINS_TOTAL_NF")]
        public decimal vlCofinsTotalNf { get; set; }

        /// <summary>
        /// Each NR_ALIQUOTA_TRIBUTOS rate has a VL_TRIBUTOS value beside it, here and in the
        /// federal, state, municipal and imported groups below; neither is derived from the other,
        /// so a rate of 10 over a total of 200 yields 20 only if 20 was stored.
        /// </summary>
        [Column(Name = "NR_ALIQUOTA_TRIBUTOS_NF")]
        public decimal nrAliquotaTributosNf { get; set; }

        [Column(Name = "VL_TRIBUTOS_NF")]
        public decimal vlTributosNf { get; set; }

        [Column(Name = "VL_PIS_RETIDO")]
        public decimal vlPisRetido { get; set; }

        [Column(Name = "Vl_COFINS_RETIDO")]
        public decimal vlCofinsRetido { get; set; }

        [Column(Name = "CD_VENDEDOR_INDICADOR")]
        public int cdVendedorIndicador { get; set; }

        [Column(Name = "VL_CREDITO_ICMS_SN")]
        public decimal vlCreditoIcmsSn { get; set; }

        [Column(Name = "AL_CREDITO_ICMS_SN")]
        public int alCreditoIcmsSn { get; set; }

        [Column(Name = "NR_FICHA_IMPORTACAO")]
        public string nrFichaImportacao { get; set; }

        [Column(Name = "CD_OBRA")]
        public int cdObra { get; set; }

        [Column(Name = "NR_QUANTIDADE_PRODUTO_PRINCIPAL_FT")]
        public decimal nrQuantidadeProdutoPrincipalFt { get; set; }

        [Column(Name = "CD_NOME_PROMOCAO")]
        public int cdNomePromocao { get; set; }

        /// <summary>
        /// Both promotion dates are non-nullable, so an item without a promotion still carries
        /// dates, DateTime.MinValue when unfilled; nothing here checks that the start precedes the
        /// end or ties them to xPromocao.
        /// </summary>
        [Column(Name = "DT_INICIO_PROMOCAO")]
        public DateTime dtInicioPromocao { get; set; }

        [Column(Name = "DT_FIM_PROMOCAO")]
        public DateTime dtFimPromocao { get; set; }

        [Column(Name = "NR_QUANTIDADE_PIS_COFINS")]
        public decimal nrQuantidadePisCofins { get; set; }

        [Column(Name = "VL_DESCONTO_RATEADO_PROMOCAO")]
        public decimal vlDescontoRateadoPromocao { get; set; }

        [Column(Name = "CD_USUARIO_AUTORIZOU_DESCONTO")]
        public int cdUsuarioAutorizouDesconto { get; set; }

        [Column(Name = "VL_BASE_CREDITO_ICMS_ST_RETIDO")]
        public decimal vlBaseCreditoIcmsStRetido { get; set; }

        [Column(Name = "VL_CREDITO_ICMS_ST_RETIDO")]
        public decimal vlCreditoIcmsStRetido { get; set; }

        [Column(Name = "DS_PEDIDO_COMPRA_NFE")]
        public string dsPedidoCompraNfe { get; set; }

        [Column(Name = "NR_VOLUMES_CALCULADOS")]
        public decimal nrVolumesCalculados { get; set; }

        [Column(Name = "DS_DESCONTO_CASCATA")]
        public string dsDescontoCascata { get; set; }

        [Column(Name = "VL_ICMS_DESONERADO")]
        public decimal vlIcmsDesonerado { get; set; }

        [Column(Name = "NR_ALIQUOTA_TRIBUTOS_NF_FEDERAL")]
        public decimal nrAliquotaTributosNfFederal { get; set; }

        [Column(Name = "VL_TRIBUTOS_NF_FEDERAL")]
        public decimal vlTributosNfFederal { get; set; }

        [Column(Name = "NR_ALIQUOTA_TRIBUTOS_NF_ESTADUAL")]
        public decimal nrAliquotaTributosNfEstadual { get; set; }

        [Column(Name = "VL_TRIBUTOS_NF_ESTADUAL")]
        public decimal vlTributosNfEstadual { get; set; }

        [Column(Name = "NR_ALIQUOTA_TRIBUTOS_NF_MUNICIPAL")]
        public decimal nrAliquotaTributosNfMunicipal { get; set; }

        [Column(Name = "VL_TRIBUTOS_NF_MUNICIPAL")]
        public decimal vlTributosNfMunicipal { get; set; }

        [Column(Name = "NR_ALIQUOTA_TRIBUTOS_NF_IMPORTADO_FEDERAL")]
        public decimal nrAliquotaTributosNfImportadoFederal { get; set; }

        [Column(Name = "VL_TRIBUTOS_NF_IMPORTADO_FEDERAL")]
        public decimal vlTributosNfImportadoFederal { get; set; }

        [Column(Name = "VL_ICMS_OPERACAO_DIFERIMENTO")]
        public decimal vlIcmsOperacaoDiferimento { get; set; }

        [Column(Name = "AL_OPERACAO_DIFERIMENTO")]
        public int alOperacaoDiferimento { get; set; }

        [Column(Name = "VL_ICMS_DIFERIDO_OPERACAO")]
        public decimal vlIcmsDiferidoOperacao { get; set; }

        /// <summary>
        /// In this group the PR_ values are int and the VL_ values decimal; a percentage such as
        /// prIcmsPartilha can only be whole, for example 60 but not 60.5, while the amounts keep
        /// their fractions.
        /// </summary>
        [Column(Name = "VL_BC_ICMS_UF_DEST")]
        public decimal vlBcIcmsUfDest { get; set; }

        [Column(Name = "PR_ICMS_FCP_UF_DEST")]
        public int prIcmsFcpUfDest { get; set; }

        [Column(Name = "PR_ICMS_INTERNA_UF_DEST")]
        public int prIcmsInternaUfDest { get; set; }

        [Column(Name = "PR_ICMS_INTEREST_UFS_ENVOL")]
        public int prIcmsInterestUfsEnvol { get; set; }

        [Column(Name = "PR_ICMS_PARTILHA")]
        public int prIcmsPartilha { get; set; }

        [Column(Name = "VL_ICMS_RELATIVO_FCP_UF_DEST")]
        public decimal vlIcmsRelativoFcpUfDest { get; set; }

        [Column(Name = "VL_ICMS_UF_DEST")]
        public decimal vlIcmsUfDest { get; set; }

        [Column(Name = "VL_ICMS_UF_REMET")]
        public decimal vlIcmsUfRemet { get; set; }

        [Column(Name = "X_SIMPLES_REMESSA_ENTREGA_FUTURA")]
        public bool xSimplesRemessaEntregaFutura { get; set; }

        /// <summary>
        /// The DS_MD5 properties are strings copied as stored; this class neither computes nor
        /// checks them, so changing a property they are named after, such as vlTotal, leaves them
        /// untouched.
        /// </summary>
        [Column(Name = "DS_MD5_CD_LANCAMENTO")]
        public string dsMd5CdLancamento { get; set; }

        [Column(Name = "DS_MD5_DT_CADASTRO")]
        public string dsMd5DtCadastro { get; set; }

        [Column(Name = "DS_MD5_CD_ITEM")]
        public string dsMd5CdItem { get; set; }

        [Column(Name = "DS_MD5_DS_MATERIAL")]
        public string dsMd5DsMaterial { get; set; }

        [Column(Name = "DS_MD5_NR_QUANTIDADE")]
        public string dsMd5NrQuantidade { get; set; }

        [Column(Name = "DS_MD5_DS_UNIDADE")]
        public string dsMd5DsUnidade { get; set; }

        [Column(Name = "DS_MD5_VL_UNITARIO")]
        public string dsMd5VlUnitario { get; set; }

        [Column(Name = "DS_MD5_VL_DESCONTO_ITEM")]
        public string dsMd5VlDescontoItem { get; set; }

        [Column(Name = "DS_MD5_VL_TOTAL")]
        public string dsMd5VlTotal { get; set; }

        [Column(Name = "DS_MD5_NR_DOCUMENTO")]
        public string dsMd5NrDocumento { get; set; }

        [Column(Name = "DS_MD5_NR_CHAVE_NFE")]
        public string dsMd5NrChaveNfe { get; set; }

        [Column(Name = "DS_MD5_CD_SINTEGRA")]
        public string dsMd5CdSintegra { get; set; }

        [Column(Name = "VL_BASE_ICMS_SUBST_RETIDO")]
        public decimal vlBaseIcmsSubstRetido { get; set; }

        [Column(Name = "VL_ICMS_SUBST_RETIDO")]
        public decimal vlIcmsSubstRetido { get; set; }

        [Column(Name = "X_SELO_IPI")]
        public bool xSeloIpi { get; set; }

        /// <summary>
        /// The property name nrSelos differs from its column stem NR_SELOS_IPI; the alias in
        /// ObterSQL is nrSelos so name-based mapping still fills this property. Renaming the
        /// property requires changing that alias as well.
        /// </summary>
        [Column(Name = "NR_SELOS_IPI")]
        public decimal nrSelos { get; set; }

        [Column(Name = "VL_RESSARCIMENTO_ICMS_SUBST")]
        public decimal vlRessarcimentoIcmsSubst { get; set; }

        /// <summary>
        /// cdNotaEntradaRessarcimento and cdItemNotaEntradaRessarcimento are separate ints; nothing
        /// requires both to be set together, so one can be 0 while the other is not.
        /// </summary>
        [Column(Name = "CD_NOTA_ENTRADA_RESSARCIMENTO")]
        public int cdNotaEntradaRessarcimento { get; set; }

        [Column(Name = "CD_ITEM_NOTA_ENTRADA_RESSARCIMENTO")]
        public int cdItemNotaEntradaRessarcimento { get; set; }

        [Column(Name = "AL_ICMS_ST_RETIDO")]
        public int alIcmsStRetido { get; set; }

        [Column(Name = "VL_UNITARIO_ST")]
        public decimal vlUnitarioSt { get; set; }

        [Column(Name = "AL_CREDITO_ICMS_SN_INDUSTRIA_ITEM")]
        public int alCreditoIcmsSnIndustriaItem { get; set; }

        [Column(Name = "AL_CREDITO_ICMS_SN_TRANSPORTE_ITEM")]
        public int alCreditoIcmsSnTransporteItem { get; set; }

        [Column(Name = "VL_FCP_ST")]
        public decimal vlFcpSt { get; set; }

        [Column(Name = "CD_TABELA_CONTABIL")]
        public int cdTabelaContabil { get; set; }

        [Column(Name = "VL_ACRESCIMO_ITEM")]
        public decimal vlAcrescimoItem { get; set; }

        [Column(Name = "CD_SITTRIBUTARIA_COFINS")]
        public string cdSittributariaCofins { get; set; }

        [Column(Name = "CD_SITTRIBUTARIA_PIS")]
        public string cdSittributariaPis { get; set; }

        [Column(Name = "VL_FCP_ICMS")]
        public decimal vlFcpIcms { get; set; }

        /// <summary>
        /// dsMd5Integridade is handled like the other DS_MD5 strings: mapped and selected as text,
        /// with no value produced or verified in this class.
        /// </summary>
        [Column(Name = "DS_MD5_INTEGRIDADE")]
        public string dsMd5Integridade { get; set; }

        /// <summary>
        /// The property name differs from the column NR_PERCENTUAL_RET_PIS, as with the COFINS
        /// property below; ObterSQL aliases each column to its exact property name, so both names
        /// must stay in step.
        /// </summary>
        [Column(Name = "NR_PERCENTUAL_RET_PIS")]
        public decimal nrPercentualRetencaoPis { get; set; }

        [Column(Name = "NR_PERCENTUAL_RET_COFINS")]
        public decimal nrPercentualRetencaoCofins { get; set; }

        #region SET FIELDS

        /// <summary>
        /// Returns the full SELECT over the item table with every mapped column aliased to its
        /// property name and no WHERE or ORDER BY, so as returned it reads all rows in no
        /// guaranteed order. It is static and takes no input, builds a fresh StringBuilder on each
        /// call and returns the same text every time; no caller value is placed into the statement.
        /// </summary>
        public static string ObterSQL()
        {
            // Each AppendLine call adds its text followed by Environment.NewLine, so the finished
            // statement has one column entry per line.
            var sql = new System.Text.StringBuilder();
            // Every entry follows COLUMN AS propertyName with a trailing comma. The alias, not the
            // column name, is what a name-matching mapper compares with the properties; an alias
            // that matches no property leaves that property at its default.
            sql.AppendLine("SELECT CD_LANCAMENTO AS cdLancamento,");
            sql.AppendLine("    CD_ITEM AS cdItem,");
            sql.AppendLine("    CD_MATERIAL AS cdMaterial,");
            sql.AppendLine("    CD_CME AS cdCme,");
            sql.AppendLine("    CD_VENDEDOR AS cdVendedor,");
            sql.AppendLine("    CD_USUARIO AS cdUsuario,");
            sql.AppendLine("    CD_USUARIOAT AS cdUsuarioat,");
            sql.AppendLine("    DS_MATERIAL AS dsMaterial,");
            sql.AppendLine("    DS_UNIDADE AS dsUnidade,");
            sql.AppendLine("    DS_SITTRIBUTARIA AS dsSittributaria,");
            sql.AppendLine("    DS_NATUREZA AS dsNatureza,");
            sql.AppendLine("    DS_CFOP AS dsCfop,");
            sql.AppendLine("    DS_CME AS dsCme,");
            sql.AppendLine("    NR_QUANTIDADE AS nrQuantidade,");
            sql.AppendLine("    VL_UNITARIO AS vlUnitario,");
            sql.AppendLine("    VL_TOTAL AS vlTotal,");
            // These two entries keep the same mixed-case column spelling used in their Column
            // attributes, so the select list and the attributes name identical columns.
            sql.AppendLine("    Al_ICMS AS alIcms,");
            sql.AppendLine("    Al_ICMS_SUBST AS alIcmsSubst,");
            sql.AppendLine("    AL_MARGEM_SUBST AS alMargemSubst,");
            sql.AppendLine("    AL_IPI AS alIpi,");
            sql.AppendLine("    AL_PIS AS alPis,");
            sql.AppendLine("    AL_COFINS AS alCofins,");
            sql.AppendLine("    PR_REDUCAO AS prReducao,");
            sql.AppendLine("    PR_COMISSAO AS prComissao,");
            sql.AppendLine("    PR_DESCONTO AS prDesconto,");
            sql.AppendLine("    VL_BASE_ICMS AS vlBaseIcms,");
            sql.AppendLine("    VL_BASE_ICMS_SUBST AS vlBaseIcmsSubst,");
            sql.AppendLine("    VL_ICMS AS vlIcms,");
            sql.AppendLine("    VL_ICMS_SUBST AS vlIcmsSubst,");
            sql.AppendLine("    VL_BASE_IPI AS vlBaseIpi,");
            sql.AppendLine("    Vl_IPI AS vlIpi,");
            sql.AppendLine("    Vl_PIS AS vlPis,");
            sql.AppendLine("    Vl_COFINS AS vlCofins,");
            sql.AppendLine("    VL_COMISSAO AS vlComissao,");
            sql.AppendLine("    VL_DESCONTO_ITEM AS vlDescontoItem,");
            sql.AppendLine("    VL_FRETE AS vlFrete,");
            sql.AppendLine("    VL_SEGURO AS vlSeguro,");
            sql.AppendLine("    VL_OUTRAS AS vlOutras,");
            sql.AppendLine("    VL_DESCONTO_RATEADO AS vlDescontoRateado,");
            sql.AppendLine("    CD_ID AS cdId,");
            sql.AppendLine("    DT_CADASTRO AS dtCadastro,");
            sql.AppendLine("    DT_ATUALIZACAO AS dtAtualizacao,");
            sql.AppendLine("    NR_QUANTIDADE_ENTREGUE AS nrQuantidadeEntregue,");
            sql.AppendLine("    VL_PRE_EMPREGO AS vlPreEmprego,");
            sql.AppendLine("    CD_LOTE AS cdLote,");
            sql.AppendLine("    VL_ROYLATIE AS vlRoylatie,");
            sql.AppendLine("    NR_CERTIFICADO AS nrCertificado,");
            sql.AppendLine("    DS_UF_CERTIFICADO AS dsUfCertificado,");
            sql.AppendLine("    DS_INFO_ADICIONAL_NFE AS dsInfoAdicionalNfe,");
            // The order of entries in this list does not affect name-based mapping, only the
            // aliases do; new columns can be appended anywhere as long as the commas stay correct.
            sql.AppendLine("    DS_MOTIVO_VL_UNITARIO AS dsMotivoVlUnitario,");
            sql.AppendLine("    CD_CONTA_CTB AS cdContaCtb,");
            sql.AppendLine("    CD_TIPO_EMBALAGEM AS cdTipoEmbalagem,");
            sql.AppendLine("    VL_AJUSTE_BASE_ICMS AS vlAjusteBaseIcms,");
            sql.AppendLine("    VL_AJUSTE_BASE_ICMS_SUBST AS vlAjusteBaseIcmsSubst,");
            sql.AppendLine("    VL_AJUSTE_ICMS AS vlAjusteIcms,");
            sql.AppendLine("    VL_AJUSTE_ICMS_SUBST AS vlAjusteIcmsSubst,");
            sql.AppendLine("    VL_AJUSTE_BASE_IPI AS vlAjusteBaseIpi,");
            sql.AppendLine("    VL_AJUSTE_IPI AS vlAjusteIpi,");
            sql.AppendLine("    CD_ENTIDADE_VENDA_ORDEM AS cdEntidadeVendaOrdem,");
            sql.AppendLine("    VL_UNITARIO_PAUTA_FILIAL AS vlUnitarioPautaFilial,");
            sql.AppendLine("    VL_UNITARIO_PAUTA_ENTIDADE AS vlUnitarioPautaEntidade,");
            sql.AppendLine("    VL_UNITARIO_MOEDA AS vlUnitarioMoeda,");
            sql.AppendLine("    VL_TOTAL_MOEDA AS vlTotalMoeda,");
            sql.AppendLine("    CD_UNIDADE_CONVERSAO AS cdUnidadeConversao,");
            sql.AppendLine("    NR_QUANTIDADE_CONVERTIDA AS nrQuantidadeConvertida,");
            sql.AppendLine("    VL_UNITARIO_CONVERTIDO AS vlUnitarioConvertido,");
            sql.AppendLine("    VL_ISENTAS_ICMS AS vlIsentasIcms,");
            sql.AppendLine("    VL_OUTRAS_ICMS AS vlOutrasIcms,");
            sql.AppendLine("    AL_ICMS_ANTIGA AS alIcmsAntiga,");
            sql.AppendLine("    X_PROMOCAO AS xPromocao,");
            sql.AppendLine("    CD_TABELA_PRECO AS cdTabelaPreco,");
            sql.AppendLine("    PR_DESCONTO_PEDIDO AS prDescontoPedido,");
            sql.AppendLine("    VL_DESCONTO_ITEM_PEDIDO AS vlDescontoItemPedido,");
            sql.AppendLine("    VL_DESCONTO_PIS_COFINS AS vlDescontoPisCofins,");
            sql.AppendLine("    VL_ICMS_TOTAL_NF AS vlIcmsTotalNf,");
            sql.AppendLine("    VL_BASE_II AS vlBaseIi,");
            sql.AppendLine("    VL_II AS vlIi,");
            sql.AppendLine("    PR_REDUCAO_ST AS prReducaoSt,");
            sql.AppendLine("    CD_CLASSIFICACAO_ENTIDADE AS cdClassificacaoEntidade,");
            sql.AppendLine("    CD_CME_DEVOLUCAO AS cdCmeDevolucao,");
            sql.AppendLine("    NR_ITEM_ORDEM_COMPRA AS nrItemOrdemCompra,");
            sql.AppendLine("    VL_BASE_PIS AS vlBasePis,");
            sql.AppendLine("    VL_BASE_COFINS AS vlBaseCofins,");
            sql.AppendLine("    VL_FRETE_FOB AS vlFreteFob,");
            sql.AppendLine("    CD_SITTRIBUTARIA_PIS_COFINS AS cdSittributariaPisCofins,");
            sql.AppendLine("    VL_MARGEM_CALCULADA AS vlMargemCalculada,");
            sql.AppendLine("    PR_MARGEM_CALCULADA AS prMargemCalculada,");
            sql.AppendLine("    PR_LUCRO_CALCULADO AS prLucroCalculado,");
            sql.AppendLine("    VL_RECEITA_PIS_COFINS AS vlReceitaPisCofins,");
            sql.AppendLine("    CD_ALMOXARIFADO AS cdAlmoxarifado,");
            sql.AppendLine("    Vl_PIS_TOTAL_NF AS vlPisTotalNf,");
            sql.AppendLine("    VL_COFINS_TOTAL_NF AS vlCofinsTotalNf,");
            sql.AppendLine("    NR_ALIQUOTA_TRIBUTOS_NF AS nrAliquotaTributosNf,");
            sql.AppendLine("    VL_TRIBUTOS_NF AS vlTributosNf,");
            sql.AppendLine("    VL_PIS_RETIDO AS vlPisRetido,");
            sql.AppendLine("    Vl_COFINS_RETIDO AS vlCofinsRetido,");
            sql.AppendLine("    CD_VENDEDOR_INDICADOR AS cdVendedorIndicador,");
            sql.AppendLine("    VL_CREDITO_ICMS_SN AS vlCreditoIcmsSn,");
            sql.AppendLine("    AL_CREDITO_ICMS_SN AS alCreditoIcmsSn,");
            sql.AppendLine("    NR_FICHA_IMPORTACAO AS nrFichaImportacao,");
            sql.AppendLine("    CD_OBRA AS cdObra,");
            sql.AppendLine("    NR_QUANTIDADE_PRODUTO_PRINCIPAL_FT AS nrQuantidadeProdutoPrincipalFt,");
            sql.AppendLine("    CD_NOME_PROMOCAO AS cdNomePromocao,");
            sql.AppendLine("    DT_INICIO_PROMOCAO AS dtInicioPromocao,");
            sql.AppendLine("    DT_FIM_PROMOCAO AS dtFimPromocao,");
            sql.AppendLine("    NR_QUANTIDADE_PIS_COFINS AS nrQuantidadePisCofins,");
            sql.AppendLine("    VL_DESCONTO_RATEADO_PROMOCAO AS vlDescontoRateadoPromocao,");
            sql.AppendLine("    CD_USUARIO_AUTORIZOU_DESCONTO AS cdUsuarioAutorizouDesconto,");
            sql.AppendLine("    VL_BASE_CREDITO_ICMS_ST_RETIDO AS vlBaseCreditoIcmsStRetido,");
            sql.AppendLine("    VL_CREDITO_ICMS_ST_RETIDO AS vlCreditoIcmsStRetido,");
            sql.AppendLine("    DS_PEDIDO_COMPRA_NFE AS dsPedidoCompraNfe,");
            sql.AppendLine("    NR_VOLUMES_CALCULADOS AS nrVolumesCalculados,");
            sql.AppendLine("    DS_DESCONTO_CASCATA AS dsDescontoCascata,");
            sql.AppendLine("    VL_ICMS_DESONERADO AS vlIcmsDesonerado,");
            sql.AppendLine("    NR_ALIQUOTA_TRIBUTOS_NF_FEDERAL AS nrAliquotaTributosNfFederal,");
            sql.AppendLine("    VL_TRIBUTOS_NF_FEDERAL AS vlTributosNfFederal,");
            sql.AppendLine("    NR_ALIQUOTA_TRIBUTOS_NF_ESTADUAL AS nrAliquotaTributosNfEstadual,");
            sql.AppendLine("    VL_TRIBUTOS_NF_ESTADUAL AS vlTributosNfEstadual,");
            sql.AppendLine("    NR_ALIQUOTA_TRIBUTOS_NF_MUNICIPAL AS nrAliquotaTributosNfMunicipal,");
            sql.AppendLine("    VL_TRIBUTOS_NF_MUNICIPAL AS vlTributosNfMunicipal,");
            sql.AppendLine("    NR_ALIQUOTA_TRIBUTOS_NF_IMPORTADO_FEDERAL AS nrAliquotaTributosNfImportadoFederal,");
            sql.AppendLine("    VL_TRIBUTOS_NF_IMPORTADO_FEDERAL AS vlTributosNfImportadoFederal,");
            sql.AppendLine("    VL_ICMS_OPERACAO_DIFERIMENTO AS vlIcmsOperacaoDiferimento,");
            sql.AppendLine("    AL_OPERACAO_DIFERIMENTO AS alOperacaoDiferimento,");
            sql.AppendLine("    VL_ICMS_DIFERIDO_OPERACAO AS vlIcmsDiferidoOperacao,");
            sql.AppendLine("    VL_BC_ICMS_UF_DEST AS vlBcIcmsUfDest,");
            sql.AppendLine("    PR_ICMS_FCP_UF_DEST AS prIcmsFcpUfDest,");
            sql.AppendLine("    PR_ICMS_INTERNA_UF_DEST AS prIcmsInternaUfDest,");
            sql.AppendLine("    PR_ICMS_INTEREST_UFS_ENVOL AS prIcmsInterestUfsEnvol,");
            sql.AppendLine("    PR_ICMS_PARTILHA AS prIcmsPartilha,");
            sql.AppendLine("    VL_ICMS_RELATIVO_FCP_UF_DEST AS vlIcmsRelativoFcpUfDest,");
            sql.AppendLine("    VL_ICMS_UF_DEST AS vlIcmsUfDest,");
            sql.AppendLine("    VL_ICMS_UF_REMET AS vlIcmsUfRemet,");
            sql.AppendLine("    X_SIMPLES_REMESSA_ENTREGA_FUTURA AS xSimplesRemessaEntregaFutura,");
            sql.AppendLine("    DS_MD5_CD_LANCAMENTO AS dsMd5CdLancamento,");
            sql.AppendLine("    DS_MD5_DT_CADASTRO AS dsMd5DtCadastro,");
            sql.AppendLine("    DS_MD5_CD_ITEM AS dsMd5CdItem,");
            sql.AppendLine("    DS_MD5_DS_MATERIAL AS dsMd5DsMaterial,");
            sql.AppendLine("    DS_MD5_NR_QUANTIDADE AS dsMd5NrQuantidade,");
            sql.AppendLine("    DS_MD5_DS_UNIDADE AS dsMd5DsUnidade,");
            sql.AppendLine("    DS_MD5_VL_UNITARIO AS dsMd5VlUnitario,");
            sql.AppendLine("    DS_MD5_VL_DESCONTO_ITEM AS dsMd5VlDescontoItem,");
            sql.AppendLine("    DS_MD5_VL_TOTAL AS dsMd5VlTotal,");
            sql.AppendLine("    DS_MD5_NR_DOCUMENTO AS dsMd5NrDocumento,");
            sql.AppendLine("    DS_MD5_NR_CHAVE_NFE AS dsMd5NrChaveNfe,");
            sql.AppendLine("    DS_MD5_CD_SINTEGRA AS dsMd5CdSintegra,");
            sql.AppendLine("    VL_BASE_ICMS_SUBST_RETIDO AS vlBaseIcmsSubstRetido,");
            sql.AppendLine("    VL_ICMS_SUBST_RETIDO AS vlIcmsSubstRetido,");
            sql.AppendLine("    X_SELO_IPI AS xSeloIpi,");
            // The alias is nrSelos, the property's actual name, rather than a name built from
            // NR_SELOS_IPI; with any other alias this value would not reach the property.
            sql.AppendLine("    NR_SELOS_IPI AS nrSelos,");
            sql.AppendLine("    VL_RESSARCIMENTO_ICMS_SUBST AS vlRessarcimentoIcmsSubst,");
            sql.AppendLine("    CD_NOTA_ENTRADA_RESSARCIMENTO AS cdNotaEntradaRessarcimento,");
            sql.AppendLine("    CD_ITEM_NOTA_ENTRADA_RESSARCIMENTO AS cdItemNotaEntradaRessarcimento,");
            sql.AppendLine("    AL_ICMS_ST_RETIDO AS alIcmsStRetido,");
            sql.AppendLine("    VL_UNITARIO_ST AS vlUnitarioSt,");
            sql.AppendLine("    AL_CREDITO_ICMS_SN_INDUSTRIA_ITEM AS alCreditoIcmsSnIndustriaItem,");
            sql.AppendLine("    AL_CREDITO_ICMS_SN_TRANSPORTE_ITEM AS alCreditoIcmsSnTransporteItem,");
            sql.AppendLine("    VL_FCP_ST AS vlFcpSt,");
            sql.AppendLine("    CD_TABELA_CONTABIL AS cdTabelaContabil,");
            sql.AppendLine("    VL_ACRESCIMO_ITEM AS vlAcrescimoItem,");
            sql.AppendLine("    CD_SITTRIBUTARIA_COFINS AS cdSittributariaCofins,");
            sql.AppendLine("    CD_SITTRIBUTARIA_PIS AS cdSittributariaPis,");
            sql.AppendLine("    VL_FCP_ICMS AS vlFcpIcms,");
            // The space before the comma here and after the comma on the next line are ignored by
            // SQL; only where the commas fall matters.
            sql.AppendLine("    DS_MD5_INTEGRIDADE AS dsMd5Integridade ,");
            sql.AppendLine("    NR_PERCENTUAL_RET_PIS AS nrPercentualRetencaoPis, ");
            // The last column has no trailing comma; appending another column after it needs a
            // comma added here, or the statement becomes invalid SQL.
            sql.AppendLine("    NR_PERCENTUAL_RET_COFINS AS nrPercentualRetencaoCofins");
            // WITH (NOLOCK) is a SQL Server table hint that reads without taking shared locks, so
            // the query does not wait on writers and can return rows from transactions not yet
            // committed. This line also ends with a newline, so any text appended to the returned
            // string begins on its own line.
            sql.AppendLine("FROM TBL_NOTAS_FATURAMENTO_ITENS WITH (NOLOCK)");
            return sql.ToString();
        }
        #endregion SET FIELDS
    }

}
