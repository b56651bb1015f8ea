/*
 * Maps each row of SRE_REL_FATURAMENTO onto one SourceRelatorioFaturamento object through LINQ to
 * SQL attribute mapping, so a DataContext can query the table with LINQ and fill these properties
 * by column name. The class holds no logic: every property is a plain auto-property, so values
 * arrive exactly as stored and nothing checks them against one another. The Column names are what
 * the generated SQL uses, while the property names are only what the rest of the code sees.
 * Whether a property's type is nullable decides how a NULL in its column is handled when rows are
 * loaded.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.Entidades {

    /// <summary>
    /// Because columns here carry IsPrimaryKey, LINQ to SQL can track and update rows of this
    /// table. With no version column, every mapped column defaults to UpdateCheck.Always, so an
    /// update's WHERE clause compares all the values first read, and SubmitChanges reports a
    /// conflict if any of them changed in between.
    /// </summary>
    [Table(Name = "SRE_REL_FATURAMENTO")]
    public class SourceRelatorioFaturamento {

        /// <summary>
        /// Together with cdItem this forms the mapped key. Within one tracking DataContext, rows
        /// are cached by the CD_LANCAMENTO and CD_ITEM pair, so each item of a note comes back as
        /// its own object.
        /// </summary>
        [Column(Name = "CD_LANCAMENTO", IsPrimaryKey = true)]
        public Int32 cdLancamento { get; set; }

        /// <summary>
        /// Second half of the key: a row is identified only by both values, so cdLancamento 10 with
        /// cdItem 1 and cdItem 2 are two rows and two objects. LINQ to SQL rejects a change to
        /// either key property on a tracked object, so neither value can be edited after loading.
        /// </summary>
        [Column(Name = "CD_ITEM", IsPrimaryKey = true)]
        public Int32 cdItem { get; set; }

        /// <summary>
        /// Non-nullable Int32 columns such as this one must never come back NULL. LINQ to SQL
        /// throws while materializing a row that has NULL in a column mapped to a non-nullable
        /// value type, which stops enumeration at that row.
        /// </summary>
        [Column(Name = "CD_ENTIDADE")]
        public Int32 cdEntidade { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public Int32 cdMaterial { get; set; }

        [Column(Name = "CD_CME")]
        public Int32 cdCme { get; set; }

        [Column(Name = "CD_VENDEDOR")]
        public Int32 cdVendedor { get; set; }

        /// <summary>
        /// String properties take NULL as null, so code reading dsMaterial and the other String
        /// columns has to allow for a missing value; no trimming or defaulting happens here.
        /// </summary>
        [Column(Name = "DS_MATERIAL")]
        public String dsMaterial { get; set; }

        [Column(Name = "DS_UNIDADE")]
        public String dsUnidade { get; set; }

        [Column(Name = "DS_SITTRIBUTARIA")]
        public String dsSittributaria { get; set; }

        [Column(Name = "DS_NATUREZA")]
        public String dsNatureza { get; set; }

        [Column(Name = "DS_CFOP")]
        public String dsCfop { get; set; }

        /// <summary>
        /// nrQuantidade, vlUnitario and vlTotal are read independently; nothing in this class makes
        /// vlTotal equal nrQuantidade times vlUnitario, so a row holding 3, 2.50 and 7.00 keeps all
        /// three as stored.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE")]
        public Decimal nrQuantidade { get; set; }

        [Column(Name = "VL_UNITARIO")]
        public Decimal vlUnitario { get; set; }

        [Column(Name = "VL_TOTAL")]
        public Decimal vlTotal { get; set; }

        /// <summary>
        /// The Decimal? properties accept NULL and keep it distinct from 0, unlike the plain
        /// Decimal columns, where a NULL would throw on load.
        /// </summary>
        [Column(Name = "VL_TOTAL_NF")]
        public Decimal? vlTotalNf { get; set; }

        [Column(Name = "VL_TOTAL_NF_OLD2")]
        public Decimal? vlTotalNfOld2 { get; set; }

        [Column(Name = "Al_ICMS")]
        public Decimal alIcms { get; set; }

        [Column(Name = "Al_ICMS_SUBST")]
        public Decimal alIcmsSubst { get; set; }

        [Column(Name = "AL_MARGEM_SUBST")]
        public Decimal alMargemSubst { get; set; }

        [Column(Name = "AL_IPI")]
        public Decimal alIpi { get; set; }

        [Column(Name = "PR_REDUCAO")]
        public Decimal prReducao { get; set; }

        [Column(Name = "PR_COMISSAO")]
        public Decimal prComissao { get; set; }

        [Column(Name = "PR_DESCONTO")]
        public Decimal prDesconto { get; set; }

        [Column(Name = "VL_BASE_ICMS")]
        public Decimal? vlBaseIcms { get; set; }

        [Column(Name = "VL_BASE_ICMS_SUBST")]
        public Decimal? vlBaseIcmsSubst { get; set; }

        [Column(Name = "VL_ICMS")]
        public Decimal? vlIcms { get; set; }

        [Column(Name = "VL_ICMS_SUBST")]
        public Decimal? vlIcmsSubst { get; set; }

        /// <summary>
        /// vlIpi is nullable while vlPis and vlCofins just below are not, so a NULL in Vl_IPI loads
        /// as null but a NULL in Vl_PIS or Vl_COFINS fails the row.
        /// </summary>
        [Column(Name = "Vl_IPI")]
        public Decimal? vlIpi { get; set; }

        [Column(Name = "Vl_PIS")]
        public Decimal vlPis { get; set; }

        [Column(Name = "Vl_COFINS")]
        public Decimal vlCofins { get; set; }

        [Column(Name = "VL_COMISSAO")]
        public Decimal vlComissao { get; set; }

        [Column(Name = "VL_DESCONTO_ITEM")]
        public Decimal? vlDescontoItem { get; set; }

        [Column(Name = "VL_FRETE")]
        public Decimal vlFrete { get; set; }

        [Column(Name = "VL_SEGURO")]
        public Decimal vlSeguro { get; set; }

        [Column(Name = "VL_OUTRAS")]
        public Decimal vlOutras { get; set; }

        [Column(Name = "VL_DESCONTO_RATEADO_OLD")]
        public Decimal vlDescontoRateadoOld { get; set; }

        [Column(Name = "VL_DESCONTO_RATEADO")]
        public Decimal vlDescontoRateado { get; set; }

        /// <summary>
        /// cdEmpresa and cdFilial are plain values; nothing in the mapping limits rows to one
        /// company or filial, so that filtering is left to the queries that use this class.
        /// </summary>
        [Column(Name = "CD_EMPRESA")]
        public Int32 cdEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public Int32 cdFilial { get; set; }

        [Column(Name = "CD_CLIENTE")]
        public Int32 cdCliente { get; set; }

        [Column(Name = "CD_TRANSPORTADOR")]
        public Int32? cdTransportador { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public Int32 cdCarteira { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public Int32 cdFormaPagamento { get; set; }

        [Column(Name = "CD_FORNECEDOR_MATERIAL")]
        public Int32 cdFornecedorMaterial { get; set; }

        /// <summary>
        /// dtEmissao must always be present, while dtSaida below is DateTime? and may be null, so
        /// code working with dtSaida needs a null check that dtEmissao does not.
        /// </summary>
        [Column(Name = "DT_EMISSAO")]
        public DateTime dtEmissao { get; set; }

        [Column(Name = "DT_SAIDA")]
        public DateTime? dtSaida { get; set; }

        [Column(Name = "NR_DOCUMENTO")]
        public Int32? nrDocumento { get; set; }

        [Column(Name = "NR_NSU")]
        public Int32? nrNsu { get; set; }

        [Column(Name = "NR_PLACA")]
        public String nrPlaca { get; set; }

        [Column(Name = "VL_CUSTO_MEDIO")]
        public Decimal? vlCustoMedio { get; set; }

        [Column(Name = "VL_CUSTO_OPERACAO")]
        public Decimal? vlCustoOperacao { get; set; }

        /// <summary>
        /// Byte? holds 0 through 255 or null, so the column's values must fit an unsigned byte for
        /// the row to load.
        /// </summary>
        [Column(Name = "CD_ORIGEM")]
        public Byte? cdOrigem { get; set; }

        [Column(Name = "VL_ULTIMA_COMPRA")]
        public Decimal? vlUltimaCompra { get; set; }

        [Column(Name = "VL_CUSTO_REPOSICAO")]
        public Decimal vlCustoReposicao { get; set; }

        [Column(Name = "DS_SUBGRUPO")]
        public String dsSubgrupo { get; set; }

        [Column(Name = "DS_GRUPO")]
        public String dsGrupo { get; set; }

        [Column(Name = "CD_STATUS")]
        public Int32 cdStatus { get; set; }

        [Column(Name = "PR_COMISSAO_MATERIAL")]
        public Decimal prComissaoMaterial { get; set; }

        [Column(Name = "PR_COMISSAO_VENDEDOR_OLD")]
        public Decimal prComissaoVendedorOld { get; set; }

        [Column(Name = "CD_TIPODOCUMENTO")]
        public Int32 cdTipodocumento { get; set; }

        [Column(Name = "CD_REGIAO")]
        public Int32? cdRegiao { get; set; }

        [Column(Name = "CD_VEICULO")]
        public Int32? cdVeiculo { get; set; }

        /// <summary>
        /// Boolean properties need a non-NULL column value; a NULL fails materialization the same
        /// way as the non-nullable numbers.
        /// </summary>
        [Column(Name = "X_CONTABILIDADE")]
        public Boolean xContabilidade { get; set; }

        [Column(Name = "CD_SUBGRUPO")]
        public Int32 cdSubgrupo { get; set; }

        [Column(Name = "CD_CIDADE")]
        public Int32? cdCidade { get; set; }

        [Column(Name = "DS_CIDADE")]
        public String dsCidade { get; set; }

        [Column(Name = "CD_MARCA")]
        public Int32? cdMarca { get; set; }

        [Column(Name = "CD_GRUPO")]
        public Int32 cdGrupo { get; set; }

        [Column(Name = "DS_VENDEDOR_SUPERVISOR")]
        public String dsVendedorSupervisor { get; set; }

        [Column(Name = "CD_VENDEDOR_SUPERVISOR")]
        public Int32? cdVendedorSupervisor { get; set; }

        [Column(Name = "PR_COMISSAO_SUPERVISOR")]
        public Decimal prComissaoSupervisor { get; set; }

        [Column(Name = "CD_GRUPO_ENTIDADE")]
        public Int32? cdGrupoEntidade { get; set; }

        [Column(Name = "CD_NCM")]
        public String cdNcm { get; set; }

        [Column(Name = "CD_EX")]
        public String cdEx { get; set; }

        [Column(Name = "PR_COMISSAO_VENDEDOR")]
        public Decimal prComissaoVendedor { get; set; }

        [Column(Name = "PR_COMISSAO_VENDEDOR_SERVICO")]
        public Decimal prComissaoVendedorServico { get; set; }

        [Column(Name = "NR_ORDEM_COMPRA")]
        public String nrOrdemCompra { get; set; }

        [Column(Name = "CD_IDENTIFICACAO")]
        public String cdIdentificacao { get; set; }

        [Column(Name = "NR_INDICE")]
        public Decimal nrIndice { get; set; }

        [Column(Name = "DS_STATUS")]
        public String dsStatus { get; set; }

        [Column(Name = "CD_LOCALIZACAO_ESTOQUE_CADASTRO")]
        public Int32? cdLocalizacaoEstoqueCadastro { get; set; }

        [Column(Name = "CD_FORNECEDOR_PRINCIPAL")]
        public Int32? cdFornecedorPrincipal { get; set; }

        [Column(Name = "PR_DESCONTO_PEDIDO")]
        public Decimal prDescontoPedido { get; set; }

        [Column(Name = "VL_DESCONTO_ITEM_PEDIDO")]
        public Decimal vlDescontoItemPedido { get; set; }

        [Column(Name = "CD_TABELA_PRECO")]
        public Int32? cdTabelaPreco { get; set; }

        [Column(Name = "CD_TIPO_ITEM")]
        public String cdTipoItem { get; set; }

        [Column(Name = "NR_ORDEM_CARREGAMENTO")]
        public String nrOrdemCarregamento { get; set; }

        /// <summary>
        /// Two separate flags; the class does not combine them, so choosing rows for one report or
        /// the other is up to the queries.
        /// </summary>
        [Column(Name = "X_EXIBIR_REL_FISCAL")]
        public Boolean xExibirRelFiscal { get; set; }

        [Column(Name = "X_EXIBIR_REL_FATURAMENTO")]
        public Boolean xExibirRelFaturamento { get; set; }

        [Column(Name = "DS_OBS")]
        public String dsObs { get; set; }

        [Column(Name = "CD_TIPO")]
        public Int32? cdTipo { get; set; }

        [Column(Name = "VL_CUSTO_GERENCIAL")]
        public Decimal vlCustoGerencial { get; set; }

        [Column(Name = "NR_PESO_BRUTO")]
        public Decimal nrPesoBruto { get; set; }

        [Column(Name = "NR_PESO_LIQUIDO")]
        public Decimal nrPesoLiquido { get; set; }

        [Column(Name = "CD_TIPO_PAGAMENTO")]
        public Int32 cdTipoPagamento { get; set; }

        [Column(Name = "NR_SERIE_NF")]
        public String nrSerieNf { get; set; }

        /// <summary>
        /// Last mapped column; LINQ to SQL reads only members with a Column attribute, so any
        /// further column in the table is ignored until a property is added for it.
        /// </summary>
        [Column(Name = "VL_CUSTO_FINAL_MEDIO")]
        public Decimal vlCustoFinalMedio { get; set; }
    }
}
