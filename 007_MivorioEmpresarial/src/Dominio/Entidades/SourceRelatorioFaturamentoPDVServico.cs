/*
 * Maps rows of SRE_REL_FATURAMENTO_PDV_SERVICOS through LINQ to SQL attributes in the same pattern
 * as SourceRelatorioFaturamentoPDV. It shares most of that class's column names but has no cdPdv,
 * and it adds xServico, the ISS columns, cdVendedorIndicador, nrCpfcnpjEntidadePdv,
 * cdMunicipioServico and cdEstadoMunicipioServico. No Column here sets IsPrimaryKey, so LINQ to
 * SQL keeps no identity cache for these rows and will not submit inserts, updates or deletes for
 * this type. The class carries no behaviour: queries read it, and a DataContext fills it through
 * its setters.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    /// <summary>
    /// Because there is no key, identical result rows are not merged. For example, a query that
    /// returns cdLancamento 7 with cdItem 1 twice yields two separate instances, not one cached
    /// object.
    /// </summary>
    [Table(Name = "SRE_REL_FATURAMENTO_PDV_SERVICOS")]
    public class SourceRelatorioFaturamentoPDVServico
    {
        [Column(Name = "CD_LANCAMENTO")]
        public int cdLancamento { get; set; }

        [Column(Name = "CD_ITEM")]
        public int cdItem { get; set; }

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
        /// nrQuantidade, vlUnitario and vlTotal are independent stored decimals; this class neither
        /// derives nor checks one from another.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE")]
        public decimal nrQuantidade { get; set; }

        [Column(Name = "VL_UNITARIO")]
        public decimal vlUnitario { get; set; }

        [Column(Name = "VL_TOTAL")]
        public decimal vlTotal { get; set; }

        /// <summary>
        /// vlTotalNf is decimal?, so a NULL column reads as null. A NULL in a non-nullable decimal
        /// such as vlTotal makes reading the row throw.
        /// </summary>
        [Column(Name = "VL_TOTAL_NF")]
        public decimal? vlTotalNf { get; set; }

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

        [Column(Name = "CD_STATUS")]
        public int cdStatus { get; set; }

 
        [Column(Name = "VL_ULTIMA_COMPRA")]
        public int vlUltimaCompra { get; set; }

        [Column(Name = "VL_CUSTO_OPERACAO")]
        public int vlCustoOperacao { get; set; }

 
        [Column(Name = "VL_CUSTO_MEDIO")]
        public int vlCustoMedio { get; set; }

 

        /// <summary>
        /// dtEmissao must hold a value in every row because DateTime is non-nullable. dtCupomFiscal
        /// and nrCupomFiscal are nullable and read as null when missing.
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
        /// xCancelado is a non-nullable bool, so its column must be 0 or 1 in every row. This class
        /// does not filter on it.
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

        /// <summary>
        /// cdNcm and cdEx are strings, so stored values keep any leading zeros and a NULL reads as
        /// null.
        /// </summary>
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

        /// <summary>
        /// xServico appears only in this class and not in SourceRelatorioFaturamentoPDV. Like the
        /// other bools, it cannot receive NULL.
        /// </summary>
        [Column(Name = "X_SERVICO")]
        public bool xServico { get; set; }

        [Column(Name = "CD_LOCALIZACAO_ESTOQUE_CADASTRO")]
        public int? cdLocalizacaoEstoqueCadastro { get; set; }

        [Column(Name = "CD_IMPRESSORA")]
        public int cdImpressora { get; set; }

        [Column(Name = "CD_FORNECEDOR_PRINCIPAL")]
        public int? cdFornecedorPrincipal { get; set; }
 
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
        /// cdReducaoZ and the Reducao Z date columns are nullable, so rows without them still load.
        /// vlVendaLiquidaReducaoZ is a non-nullable decimal and needs a value in every row.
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



        [Column(Name = "X_GERADO_MULTIPLO")]
        public bool xGeradoMultiplo { get; set; }

        [Column(Name = "AL_PIS")]
        public decimal alPis { get; set; }

        [Column(Name = "AL_COFINS")]
        public decimal alCofins { get; set; }

        /// <summary>
        /// cdId is an ordinary column here too. Since nothing is marked as a key, it does not
        /// decide object identity.
        /// </summary>
        [Column(Name = "CD_ID")]
        public int cdId { get; set; }

        [Column(Name = "CD_CLASSIFICACAO_ENTIDADE")]
        public int? cdClassificacaoEntidade { get; set; }

        /// <summary>
        /// dsCidadeEntidade, dsUfEntidade and cdEstadoEntidade come in a different order than in
        /// SourceRelatorioFaturamentoPDV. LINQ to SQL binds each property by the Name in its
        /// attribute, so property order does not matter.
        /// </summary>
        [Column(Name = "DS_CIDADE_ENTIDADE")]
        public string dsCidadeEntidade { get; set; }

        [Column(Name = "DS_UF_ENTIDADE")]
        public string dsUfEntidade { get; set; }

        [Column(Name = "CD_ESTADO_ENTIDADE")]
        public int? cdEstadoEntidade { get; set; }

        /// <summary>
        /// cdVendedorIndicador is a non-nullable int, so its column must not return NULL; a missing
        /// value must be supplied as a default by the source.
        /// </summary>
        [Column(Name = "CD_VENDEDOR_INDICADOR")]
        public int cdVendedorIndicador { get; set; }
        
        /// <summary>
        /// nrCpfcnpjEntidadePdv is mapped as a string, so its stored characters, including any
        /// leading zeros or punctuation, come back unchanged.
        /// </summary>
        [Column(Name = "NR_CPFCNPJ_ENTIDADE_PDV")]
        public string nrCpfcnpjEntidadePdv { get; set; }
        
        [Column(Name = "DS_ENTIDADE_PDV")]
        public string dsEntidadePdv { get; set; }


        /// <summary>
        /// vlIss, alIss and vlBaseIss are three stored decimals. This class does not compute vlIss
        /// from alIss and vlBaseIss, so whether they agree depends on the source.
        /// </summary>
        [Column(Name = "VL_ISS")]
        public decimal vlIss { get; set; }

        [Column(Name = "AL_ISS")]
        public decimal alIss { get; set; }

        [Column(Name = "VL_BASE_ISS")]
        public decimal vlBaseIss { get; set; }

        /// <summary>
        /// cdMunicipioServico and cdEstadoMunicipioServico are non-nullable ints, so a NULL in
        /// either column makes the read throw instead of loading as null.
        /// </summary>
        [Column(Name = "CD_MUNICIPIO_SERVICO")]
        public int cdMunicipioServico { get; set; }

        [Column(Name = "CD_ESTADO_MUNICIPIO_SERVICO")]
        public int cdEstadoMunicipioServico { get; set; }
    }
}
