/*
 * Maps each row of SRE_REL_FATURAMENTO_PDV to an object through LINQ to SQL attribute mapping. The
 * Table attribute names the source, and each Column attribute ties one property to a column by its
 * exact Name, so a property can be renamed but the Name strings must match the database. A
 * DataContext builds the SQL from these attributes and fills each property through its setter as
 * rows are read. Non-nullable value-type properties must never meet NULL in their column; the
 * int?, decimal? and DateTime? ones read NULL as null.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    /// <summary>
    /// GetTable&lt;SourceRelatorioFaturamentoPDV&gt;() queries the source named here, and LINQ to
    /// SQL creates each instance with the implicit default constructor.
    /// </summary>
    [Table(Name = "SRE_REL_FATURAMENTO_PDV")]
    public class SourceRelatorioFaturamentoPDV
    {
        /// <summary>
        /// Together with cdItem this forms the mapped key. With object tracking on, the DataContext
        /// caches rows by the cdPdv and cdItem pair, so each sold item comes back as its own
        /// object. Changing the key set changes which rows the report sees.
        /// </summary>
        [Column(Name = "CD_PDV", IsPrimaryKey = true)]
        public int cdPdv { get; set; }

        /// <summary>
        /// cdItem is part of the mapped key, so LINQ to SQL uses it to tell rows apart.
        /// </summary>
        [Column(Name = "CD_ITEM", IsPrimaryKey = true)]
        public int cdItem { get; set; }

        /// <summary>
        /// From here on no column is part of the key. With object tracking on, two rows that share
        /// cdPdv and cdItem but differ here are not both visible: the second row resolves to the
        /// object already cached for the first and keeps the first row's values. For example, two
        /// rows 10/1 with cdMaterial 5 and 6 both read back as cdMaterial 5.
        /// </summary>
        [Column(Name = "CD_MATERIAL")]
        public int cdMaterial { get; set; }

        [Column(Name = "CD_CME")]
        public int cdCme { get; set; }

        [Column(Name = "DS_MATERIAL")]
        public string dsMaterial { get; set; }

        [Column(Name = "DS_UNIDADE")]
        public string dsUnidade { get; set; }

        [Column(Name = "DS_SITTRIBUTARIA")]
        public string dsSittributaria { get; set; }

        [Column(Name = "DS_NATUREZA")]
        public string dsNatureza { get; set; }

        [Column(Name = "DS_CFOP")]
        public string dsCfop { get; set; }

        /// <summary>
        /// nrQuantidade, vlUnitario and vlTotal are read as stored; nothing in this class derives
        /// or checks one against another.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE")]
        public decimal nrQuantidade { get; set; }

        [Column(Name = "VL_UNITARIO")]
        public decimal vlUnitario { get; set; }

        [Column(Name = "VL_TOTAL")]
        public decimal vlTotal { get; set; }

        /// <summary>
        /// vlTotalNf is decimal?, so a NULL column reads as null. A NULL in any of the non-nullable
        /// decimals around it makes reading the row throw.
        /// </summary>
        [Column(Name = "VL_TOTAL_NF")]
        public decimal? vlTotalNf { get; set; }

        /// <summary>
        /// The al, pr and vl columns from here through vlDescontoItem are System.Decimal, which
        /// keeps exact base-10 values, so summing them adds no binary floating-point rounding.
        /// </summary>
        [Column(Name = "AL_ICMS")]
        public decimal alIcms { get; set; }

        [Column(Name = "AL_ICMS_SUBST")]
        public decimal alIcmsSubst { get; set; }

        [Column(Name = "AL_MARGEM_SUBST")]
        public decimal alMargemSubst { get; set; }

        [Column(Name = "PR_REDUCAO")]
        public decimal prReducao { get; set; }

        [Column(Name = "PR_COMISSAO")]
        public decimal prComissao { get; set; }

        [Column(Name = "PR_DESCONTO")]
        public decimal prDesconto { get; set; }

        [Column(Name = "VL_BASE_ICMS")]
        public decimal vlBaseIcms { get; set; }

        [Column(Name = "VL_BASE_ICMS_SUBST")]
        public decimal vlBaseIcmsSubst { get; set; }

        [Column(Name = "VL_ICMS")]
        public decimal vlIcms { get; set; }

        [Column(Name = "VL_ICMS_SUBST")]
        public decimal vlIcmsSubst { get; set; }

        [Column(Name = "VL_PIS")]
        public decimal vlPis { get; set; }

        [Column(Name = "VL_COFINS")]
        public decimal vlCofins { get; set; }

        [Column(Name = "VL_COMISSAO")]
        public decimal vlComissao { get; set; }

        [Column(Name = "VL_DESCONTO_ITEM")]
        public decimal vlDescontoItem { get; set; }

        [Column(Name = "DS_SUBGRUPO")]
        public string dsSubgrupo { get; set; }

        [Column(Name = "DS_GRUPO")]
        public string dsGrupo { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int cdEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int cdFilial { get; set; }

        [Column(Name = "CD_CLIENTE")]
        public int cdCliente { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int cdFormaPagamento { get; set; }

        /// <summary>
        /// cdOrigem is a byte, so it holds only 0 to 255, unlike the int codes around it.
        /// </summary>
        [Column(Name = "CD_ORIGEM")]
        public byte cdOrigem { get; set; }

        [Column(Name = "CD_STATUS")]
        public int cdStatus { get; set; }

        [Column(Name = "VL_ULTIMA_COMPRA")]
        public decimal vlUltimaCompra { get; set; }

        [Column(Name = "VL_CUSTO_OPERACAO")]
        public decimal vlCustoOperacao { get; set; }

        [Column(Name = "VL_CUSTO_MEDIO")]
        public decimal vlCustoMedio { get; set; }

        [Column(Name = "CD_LANCAMENTO")]
        public int cdLancamento { get; set; }

        /// <summary>
        /// dtEmissao is a non-nullable DateTime and needs a value in every row. dtCupomFiscal and
        /// nrCupomFiscal just below are nullable and read as null when missing.
        /// </summary>
        [Column(Name = "DT_EMISSAO")]
        public DateTime dtEmissao { get; set; }

        [Column(Name = "DT_CUPOM_FISCAL")]
        public DateTime? dtCupomFiscal { get; set; }

        [Column(Name = "NR_CUPOM_FISCAL")]
        public int? nrCupomFiscal { get; set; }

        [Column(Name = "DS_VENDEDOR")]
        public string dsVendedor { get; set; }

        [Column(Name = "CD_VENDEDOR")]
        public int cdVendedor { get; set; }

        [Column(Name = "CD_TRANSPORTADOR")]
        public int cdTransportador { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public int cdCarteira { get; set; }

        [Column(Name = "VL_CUSTO_REPOSICAO")]
        public decimal vlCustoReposicao { get; set; }

        [Column(Name = "VL_DESCONTO")]
        public decimal vlDesconto { get; set; }

        [Column(Name = "CD_REGIAO")]
        public int? cdRegiao { get; set; }

        /// <summary>
        /// xCancelado, like the other x-prefixed bool columns, is non-nullable, so its column must
        /// hold 0 or 1 and never NULL. This class does not filter on it, so any exclusion of these
        /// rows happens in the query.
        /// </summary>
        [Column(Name = "X_CANCELADO")]
        public bool xCancelado { get; set; }

        [Column(Name = "CD_MARCA")]
        public int? cdMarca { get; set; }

        [Column(Name = "CD_GRUPO")]
        public int cdGrupo { get; set; }

        [Column(Name = "CD_SUBGRUPO")]
        public int cdSubgrupo { get; set; }

        [Column(Name = "CD_TIPODOCUMENTO")]
        public int cdTipodocumento { get; set; }

        [Column(Name = "CD_CIDADE")]
        public int? cdCidade { get; set; }

        [Column(Name = "CD_GRUPO_ENTIDADE")]
        public int? cdGrupoEntidade { get; set; }

        [Column(Name = "CD_NCM")]
        public string cdNcm { get; set; }

        [Column(Name = "CD_EX")]
        public string cdEx { get; set; }

        [Column(Name = "X_EXIBIR_REL_FISCAL")]
        public bool xExibirRelFiscal { get; set; }

        [Column(Name = "CD_VEICULO")]
        public int cdVeiculo { get; set; }

        [Column(Name = "CD_IDENTIFICACAO")]
        public string cdIdentificacao { get; set; }

        [Column(Name = "NR_INDICE")]
        public decimal nrIndice { get; set; }

        [Column(Name = "DS_STATUS")]
        public string dsStatus { get; set; }

        [Column(Name = "CD_LOCALIZACAO_ESTOQUE_CADASTRO")]
        public int? cdLocalizacaoEstoqueCadastro { get; set; }

        [Column(Name = "CD_IMPRESSORA")]
        public int cdImpressora { get; set; }

        [Column(Name = "CD_FORNECEDOR_PRINCIPAL")]
        public int? cdFornecedorPrincipal { get; set; }

        [Column(Name = "CD_TABELA_PRECO")]
        public int cdTabelaPreco { get; set; }

        /// <summary>
        /// cdVendedorSupervisor is int? while cdVendedor is int, so only the former may come back
        /// null.
        /// </summary>
        [Column(Name = "CD_VENDEDOR_SUPERVISOR")]
        public int? cdVendedorSupervisor { get; set; }

        /// <summary>
        /// prComissaoSupervisor, prComissaoVendedor and prComissaoMaterial are read next to
        /// prComissao and vlComissao. This class combines none of them, so the caller decides which
        /// one it uses.
        /// </summary>
        [Column(Name = "PR_COMISSAO_SUPERVISOR")]
        public decimal prComissaoSupervisor { get; set; }

        [Column(Name = "DS_VENDEDOR_SUPERVISOR")]
        public string dsVendedorSupervisor { get; set; }

        [Column(Name = "PR_COMISSAO_VENDEDOR")]
        public decimal prComissaoVendedor { get; set; }

        [Column(Name = "PR_COMISSAO_MATERIAL")]
        public decimal prComissaoMaterial { get; set; }

        [Column(Name = "DS_CIDADE")]
        public string dsCidade { get; set; }

        [Column(Name = "CD_TIPO_ITEM")]
        public string cdTipoItem { get; set; }

        [Column(Name = "X_EXIBIR_REL_FATURAMENTO")]
        public bool xExibirRelFaturamento { get; set; }

        [Column(Name = "CD_TIPO")]
        public int? cdTipo { get; set; }

        [Column(Name = "VL_CUSTO_GERENCIAL")]
        public decimal vlCustoGerencial { get; set; }

        [Column(Name = "NR_PESO_BRUTO")]
        public decimal nrPesoBruto { get; set; }

        [Column(Name = "NR_PESO_LIQUIDO")]
        public decimal nrPesoLiquido { get; set; }

        [Column(Name = "CD_TIPO_PAGAMENTO")]
        public int cdTipoPagamento { get; set; }

        /// <summary>
        /// cdReducaoZ and the three Reducao Z date columns are nullable, so rows without them still
        /// load. vlVendaLiquidaReducaoZ is a non-nullable decimal and needs a value in every row.
        /// </summary>
        [Column(Name = "CD_REDUCAO_Z")]
        public int? cdReducaoZ { get; set; }

        [Column(Name = "DT_MOVIMENTO_REDUCAO_Z")]
        public DateTime? dtMovimentoReducaoZ { get; set; }

        [Column(Name = "DT_REDUCAO_Z")]
        public DateTime? dtReducaoZ { get; set; }

        [Column(Name = "HR_REDUCAO_Z")]
        public DateTime? hrReducaoZ { get; set; }

        [Column(Name = "VL_VENDA_LIQUIDA_REDUCAO_Z")]
        public decimal vlVendaLiquidaReducaoZ { get; set; }

        [Column(Name = "CD_TIPO_EMBALAGEM")]
        public int? cdTipoEmbalagem { get; set; }

        [Column(Name = "CD_TIPO_ENTIDADE")]
        public int? cdTipoEntidade { get; set; }

        [Column(Name = "VL_ACRESCIMO_RATEADO")]
        public decimal vlAcrescimoRateado { get; set; }

        [Column(Name = "VL_ACRESCIMO_ITEM")]
        public decimal vlAcrescimoItem { get; set; }

        [Column(Name = "CD_ESTADO_ENTIDADE")]
        public int? cdEstadoEntidade { get; set; }

        [Column(Name = "DS_UF_ENTIDADE")]
        public string dsUfEntidade { get; set; }

        [Column(Name = "X_GERADO_MULTIPLO")]
        public bool xGeradoMultiplo { get; set; }

        [Column(Name = "AL_PIS")]
        public decimal alPis { get; set; }

        [Column(Name = "AL_COFINS")]
        public decimal alCofins { get; set; }

        /// <summary>
        /// cdId is an ordinary column here, not a key. Only cdPdv and cdItem identify a row to LINQ
        /// to SQL, so cdId plays no part in identity caching.
        /// </summary>
        [Column(Name = "CD_ID")]
        public int cdId { get; set; }

        [Column(Name = "CD_CLASSIFICACAO_ENTIDADE")]
        public int? cdClassificacaoEntidade { get; set; }

        /// <summary>
        /// dsEntidadePdv is the last mapped column. A property added without a Column attribute is
        /// ignored by LINQ to SQL: it is neither queried nor filled.
        /// </summary>
        [Column(Name = "DS_ENTIDADE_PDV")]
        public string dsEntidadePdv { get; set; }
    }
}
