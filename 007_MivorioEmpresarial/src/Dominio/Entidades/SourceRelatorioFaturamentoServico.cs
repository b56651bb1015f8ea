/*
 * Maps each row of the SRE_REL_FATURAMENTO_SERVICOS table to one object through LINQ to SQL
 * attribute mapping. A DataContext query such as GetTable<SourceRelatorioFaturamentoServico>()
 * fills each property from the column named in its Column attribute. The class holds no logic and
 * no shared state. Its only contract is that each property's CLR type can receive what its column
 * holds: plain value types need a non-NULL value in every returned row, while Nullable<T> and
 * string properties accept NULL.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.SqlClient;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    /// <summary>
    /// The Table name is what LINQ to SQL puts in the generated FROM clause. No column below sets
    /// IsPrimaryKey, so the mapping has no identity member. LINQ to SQL therefore refuses inserts,
    /// updates and deletes of these objects through SubmitChanges, and rows can only be queried.
    /// </summary>
    [Table(Name = "SRE_REL_FATURAMENTO_SERVICOS")]
    public class SourceRelatorioFaturamentoServico
    {
        #region Propriedades

        /// <summary>
        /// The Column Name binds the property to its column, not the property name. A property can
        /// be renamed freely, but the Name string must match a real column, or the generated SQL
        /// fails when the query runs.
        /// </summary>
        [Column(Name = "CD_LANCAMENTO")]
        public int cdLancamento { get; set; }

        [Column(Name = "CD_ITEM")]
        public int cdItem { get; set; }

        [Column(Name = "CD_EMPRESA")]
        public int cdEmpresa { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public int cdEntidade { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int cdFilial { get; set; }

        [Column(Name = "CD_SERVICO")]
        public int cdServico { get; set; }

        [Column(Name = "CD_CME")]
        public int cdCme { get; set; }

        [Column(Name = "CD_CLIENTE")]
        public int cdCliente { get; set; }

        [Column(Name = "CD_VENDEDOR")]
        public int cdVendedor { get; set; }

        /// <summary>
        /// Nullable&lt;int&gt; is used where the column may hold NULL, and such a row gives
        /// cdTransportador.HasValue == false. For plain int members such as cdVendedor, LINQ to SQL
        /// throws InvalidOperationException while materializing any row whose column is NULL.
        /// Switching a member between the two forms must follow the column's nullability.
        /// </summary>
        [Column(Name = "CD_TRANSPORTADOR")]
        public Nullable<int> cdTransportador { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public int cdCarteira { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int cdFormaPagamento { get; set; }

        /// <summary>
        /// Strings are reference types, so a NULL column arrives as null; code formatting these
        /// values should expect null as well as empty text.
        /// </summary>
        [Column(Name = "DS_SERVICO")]
        public string dsServico { get; set; }

        [Column(Name = "DS_UNIDADE")]
        public string dsUnidade { get; set; }

        [Column(Name = "DS_NATUREZA")]
        public string dsNatureza { get; set; }

        [Column(Name = "DS_CFOP")]
        public string dsCfop { get; set; }

        /// <summary>
        /// Quantity, unit value and total arrive as separate columns. The class never computes
        /// vlTotal from nrQuantidade and vlUnitario, so any relation between them is whatever the
        /// table stores.
        /// </summary>
        [Column(Name = "NR_QUANTIDADE")]
        public decimal nrQuantidade { get; set; }

        [Column(Name = "VL_UNITARIO")]
        public decimal vlUnitario { get; set; }

        [Column(Name = "VL_TOTAL")]
        public decimal vlTotal { get; set; }

        /// <summary>
        /// Unlike vlTotal, this total is nullable, so a row can carry an item total while this
        /// column is NULL. Sums over it need HasValue checks or GetValueOrDefault().
        /// </summary>
        [Column(Name = "VL_TOTAL_NF")]
        public Nullable<decimal> vlTotalNf { get; set; }

        [Column(Name = "VL_DESCONTO_RETENCOES")]
        public decimal vlDescontoRetencoes { get; set; }

        /// <summary>
        /// A plain DateTime, so every row must have an emission date, whereas dtSaida below may be
        /// NULL.
        /// </summary>
        [Column(Name = "DT_EMISSAO")]
        public DateTime dtEmissao { get; set; }

        [Column(Name = "DT_SAIDA")]
        public Nullable<DateTime> dtSaida { get; set; }

        [Column(Name = "NR_DOCUMENTO")]
        public Nullable<int> nrDocumento { get; set; }

        [Column(Name = "NR_PLACA")]
        public string nrPlaca { get; set; }

        [Column(Name = "VL_COMISSAO")]
        public decimal vlComissao { get; set; }

        [Column(Name = "PR_COMISSAO")]
        public decimal prComissao { get; set; }

        [Column(Name = "VL_PIS")]
        public decimal vlPis { get; set; }

        [Column(Name = "VL_COFINS")]
        public decimal vlCofins { get; set; }

        [Column(Name = "VL_ISS")]
        public decimal vlIss { get; set; }

        [Column(Name = "DS_SUBGRUPO")]
        public string dsSubgrupo { get; set; }

        [Column(Name = "DS_GRUPO")]
        public string dsGrupo { get; set; }

        [Column(Name = "CD_TIPODOCUMENTO")]
        public int cdTipodocumento { get; set; }

        [Column(Name = "CD_REGIAO")]
        public Nullable<int> cdRegiao { get; set; }

        [Column(Name = "CD_VEICULO")]
        public Nullable<int> cdVeiculo { get; set; }

        [Column(Name = "CD_STATUS")]
        public int cdStatus { get; set; }

        /// <summary>
        /// Bool properties map to bit columns, where 0 and 1 become false and true. As with the
        /// non-nullable ints, a NULL here fails materialization.
        /// </summary>
        [Column(Name = "X_CONTABILIDADE")]
        public bool xContabilidade { get; set; }

        [Column(Name = "CD_GRUPO")]
        public int cdGrupo { get; set; }

        [Column(Name = "CD_MATERIAL")]
        public int cdMaterial { get; set; }

        [Column(Name = "CD_SUBGRUPO")]
        public int cdSubgrupo { get; set; }

        [Column(Name = "CD_MARCA")]
        public Nullable<int> cdMarca { get; set; }

        [Column(Name = "CD_CIDADE")]
        public Nullable<int> cdCidade { get; set; }

        [Column(Name = "CD_GRUPO_ENTIDADE")]
        public Nullable<int> cdGrupoEntidade { get; set; }

        [Column(Name = "CD_NCM")]
        public string cdNcm { get; set; }

        [Column(Name = "CD_EX")]
        public string cdEx { get; set; }

        [Column(Name = "VL_INSS")]
        public decimal vlInss { get; set; }

        [Column(Name = "CD_IDENTIFICACAO")]
        public string cdIdentificacao { get; set; }

        [Column(Name = "NR_INDICE")]
        public decimal nrIndice { get; set; }

        [Column(Name = "PR_COMISSAO_MATERIAL")]
        public decimal prComissaoMaterial { get; set; }

        [Column(Name = "PR_COMISSAO_VENDEDOR")]
        public Nullable<decimal> prComissaoVendedor { get; set; }

        [Column(Name = "DS_CIDADE")]
        public string dsCidade { get; set; }

        [Column(Name = "DS_STATUS")]
        public string dsStatus { get; set; }

        [Column(Name = "VL_IRRF")]
        public decimal vlIrrf { get; set; }

        [Column(Name = "VL_CSLL")]
        public decimal vlCsll { get; set; }

        [Column(Name = "CD_LOCALIZACAO_ESTOQUE_CADASTRO")]
        public Nullable<int> cdLocalizacaoEstoqueCadastro { get; set; }

        [Column(Name = "CD_FORNECEDOR_PRINCIPAL")]
        public Nullable<int> cdFornecedorPrincipal { get; set; }

        [Column(Name = "CD_TIPO_ITEM")]
        public string cdTipoItem { get; set; }

        [Column(Name = "NR_ORDEM_CARREGAMENTO")]
        public string nrOrdemCarregamento { get; set; }

        /// <summary>
        /// These flags are plain data in this class. A LINQ Where on either one is translated into
        /// a SQL condition on its bit column rather than filtered in memory.
        /// </summary>
        [Column(Name = "X_EXIBIR_REL_FISCAL")]
        public bool xExibirRelFiscal { get; set; }

        [Column(Name = "X_EXIBIR_REL_FATURAMENTO")]
        public bool xExibirRelFaturamento { get; set; }

        [Column(Name = "DS_OBS")]
        public string dsObs { get; set; }

        [Column(Name = "CD_TIPO")]
        public Nullable<int> cdTipo { get; set; }

        [Column(Name = "VL_CUSTO_GERENCIAL")]
        public decimal vlCustoGerencial { get; set; }

        [Column(Name = "NR_PESO_BRUTO")]
        public decimal nrPesoBruto { get; set; }

        [Column(Name = "NR_PESO_LIQUIDO")]
        public decimal nrPesoLiquido { get; set; }

        [Column(Name = "CD_TIPO_PAGAMENTO")]
        public int cdTipoPagamento { get; set; }

        [Column(Name = "NR_SERIE_NF")]
        public string nrSerieNf { get; set; }

        [Column(Name = "DS_OBS_ITEM")]
        public string dsObsItem { get; set; }

        [Column(Name = "CD_TIPO_EMBALAGEM")]
        public Nullable<int> cdTipoEmbalagem { get; set; }

        [Column(Name = "DS_MOTIVO_CANCELAMENTO")]
        public string dsMotivoCancelamento { get; set; }

        [Column(Name = "VL_BASE_ISS")]
        public decimal vlBaseIss { get; set; }

        [Column(Name = "AL_ISS")]
        public decimal alIss { get; set; }

        [Column(Name = "VL_FRETE_FOB")]
        public decimal vlFreteFob { get; set; }

        [Column(Name = "PR_DESCONTO_FINANCEIRO")]
        public decimal prDescontoFinanceiro { get; set; }

        [Column(Name = "CD_TIPO_ENTIDADE")]
        public Nullable<int> cdTipoEntidade { get; set; }

        [Column(Name = "CD_SERIE_NF")]
        public Nullable<int> cdSerieNf { get; set; }

        [Column(Name = "CD_ESTADO_ENTIDADE")]
        public Nullable<int> cdEstadoEntidade { get; set; }

        [Column(Name = "DS_UF_ENTIDADE")]
        public string dsUfEntidade { get; set; }

        [Column(Name = "CD_ID")]
        public int cdId { get; set; }

        [Column(Name = "VL_DESCONTO_RATEADO")]
        public decimal vlDescontoRateado { get; set; }

        [Column(Name = "CD_CLASSIFICACAO_ENTIDADE")]
        public Nullable<int> cdClassificacaoEntidade { get; set; }

        [Column(Name = "CD_TOMADOR_FRETE")]
        public Nullable<int> cdTomadorFrete { get; set; }

        [Column(Name = "VL_DESCONTO_ITEM")]
        public decimal vlDescontoItem { get; set; }

        [Column(Name = "CD_STATUS_NFE_RETORNO")]
        public Nullable<int> cdStatusNfeRetorno { get; set; }

        [Column(Name = "DS_STATUS_RETORNO_NFE")]
        public string dsStatusRetornoNfe { get; set; }

        [Column(Name = "VL_CUSTO_MEDIO")]
        public int vlCustoMedio { get; set; }

        [Column(Name = "VL_CUSTO_REPOSICAO")]
        public decimal vlCustoReposicao { get; set; }

        [Column(Name = "VL_CUSTO_OS")]
        public decimal vlCustoOs { get; set; }

        /// <summary>
        /// The *_RETIDO values are separate columns from vlPis, vlCofins, vlIss and the similar
        /// values above. Nothing in this class links or subtracts them, so a report's figures
        /// depend on which set it reads.
        /// </summary>
        [Column(Name = "VL_INSS_RETIDO")]
        public decimal vlInssRetido { get; set; }

        [Column(Name = "VL_CSLL_RETIDO")]
        public decimal vlCsllRetido { get; set; }

        [Column(Name = "VL_PIS_RETIDO")]
        public decimal vlPisRetido { get; set; }

        [Column(Name = "VL_COFINS_RETIDO")]
        public decimal vlCofinsRetido { get; set; }

        [Column(Name = "VL_IRRF_RETIDO")]
        public decimal vlIrrfRetido { get; set; }

        [Column(Name = "VL_ISS_RETIDO")]
        public decimal vlIssRetido { get; set; }

        [Column(Name = "CD_FRETE")]
        public int cdFrete { get; set; }

        /// <summary>
        /// The user code and the date below are both nullable and mapped independently, so a row
        /// can have one set without the other.
        /// </summary>
        [Column(Name = "CD_USUARIO_CONFIRMOU_ENTREGA")]
        public Nullable<int> cdUsuarioConfirmouEntrega { get; set; }

        [Column(Name = "DT_CONFIRMOU_ENTREGA")]
        public Nullable<DateTime> dtConfirmouEntrega { get; set; }

        /// <summary>
        /// To add a column, add a property with a matching Column Name and a CLR type that accepts
        /// the column's values, using Nullable&lt;T&gt; if the column allows NULL.
        /// </summary>
        [Column(Name = "CD_USUARIO_CONFIRMOU_IMPRESSAO")]
        public Nullable<int> cdUsuarioConfirmouImpressao { get; set; }

        #endregion

    }
}
