/*
 * Maps TBL_EMPRESAS rows onto a flat set of properties through LINQ to SQL attributes, with
 * CD_EMPRESA as the only IsPrimaryKey column. The other members are int codes, descriptive
 * strings, two dates, integer mode selectors, one enum, decimal percentages and boolean switches.
 * The class holds no logic, so each value's meaning comes from the code that reads it.
 */
using Mivorio.Empresarial.Entities.Empresa.Enum;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Empresa
{
    /// <summary>
    /// The Table attribute lets a DataContext expose Table&lt;Empresa&gt;; property names need not
    /// match column names because each Column attribute supplies the column name.
    /// </summary>
    [Table(Name = "TBL_EMPRESAS")]
    public class Empresa
    {
        #region [ PROPERTIES ]

        /// <summary>
        /// As the only IsPrimaryKey member, Codigo is what LINQ to SQL uses for identity tracking
        /// and for the WHERE clause of updates and deletes, so changing it on a tracked object
        /// makes SubmitChanges throw. It is not IsDbGenerated, so an insert sends whatever Codigo
        /// holds, 0 if unset.
        /// </summary>
        [Column(Name = "CD_EMPRESA", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// The code columns are non-nullable int, so a NULL in any of them makes loading the row
        /// throw, and an unset property is written as 0.
        /// </summary>
        [Column(Name = "CD_CENTRO_CUSTO_TARIFA_TEF")]
        public int CodigoCentroCustoTarifaTef { get; set; }

        [Column(Name = "CD_CONTA_CORRENTE_TARIFA_TEF")]
        public int CodigoContaCorrenteTarifaTef { get; set; }

        [Column(Name = "CD_CONTA_CTB_ADIANTAMENTO_CLIENTE_AUTOMATICO")]
        public int CodigoContaContabilAdiantamentoClienteAutomatico { get; set; }

        [Column(Name = "CD_CONTA_CTB_ADIANTAMENTO_FORNECEDOR_AUTOMATICO")]
        public int CodigoContaContabilAdiantamentoFornecedorAutomatico { get; set; }

        [Column(Name = "CD_CONTA_CTB_TARIFA_TEF")]
        public int CodigoContaContabilTarifaTef { get; set; }

        [Column(Name = "CD_CONTA_GERENCIAL_TARIFA_TEF")]
        public int CodigoContaGerencialTarifaTef { get; set; }

        [Column(Name = "CD_EMPRESA_MIVORIO")]
        public int CodigoEmpresaMivorio { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }

        [Column(Name = "CD_HISTORICO_TARIFA_TEF")]
        public int CodigoHistoricoTarifaTef { get; set; }

        [Column(Name = "CD_MODELO")]
        public int CodigoModelo { get; set; }

        [Column(Name = "CD_TRIBUTACAO")]
        public int CodigoTributacao { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public int CodigoUsuarioAt { get; set; }

        [Column(Name = "DS_EMPRESA")]
        public string Nome { get; set; }

        [Column(Name = "DS_ESPECIE_NF")]
        public string EspecieNf { get; set; }

        /// <summary>
        /// UrlWebservice and the IntegracaoWebservice flag are independent columns; this class does
        /// not tie one to the other or check the text's format.
        /// </summary>
        [Column(Name = "DS_URL_WEBSERVICE")]
        public string UrlWebservice { get; set; }

        /// <summary>
        /// DateTime is not nullable: a NULL date fails to load, and an unset property holds
        /// DateTime.MinValue, which is below the smallest value a SQL Server datetime column
        /// accepts, so saving it to such a column fails.
        /// </summary>
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        /// <summary>
        /// CnpjCpf is text, so leading zeros survive and no digit or check-digit validation happens
        /// here.
        /// </summary>
        [Column(Name = "NR_CNPJCPF")]
        public string CnpjCpf { get; set; }

        [Column(Name = "NR_CODIGO_PRODUTO_NFE")]
        public int CodigoProdutoNfe { get; set; }

        [Column(Name = "NR_DIAS_LIBERAR_VENDAS")]
        public int DiasLiberarVendas { get; set; }

        /// <summary>
        /// This and the following NR_ method and standard columns are raw ints, not enums, so the
        /// type does not restrict their values; an unset one stores 0.
        /// </summary>
        [Column(Name = "NR_FORMA_RATEIO_FRETE_NF_ENTRADA")]
        public int FormaRateioFreteNfEntrada { get; set; }

        [Column(Name = "NR_METODO_GERAR_OBS_LEI_TRANSPARENCIA")]
        public int MetodoGerarObservacaoLeiTransparencia { get; set; }

        [Column(Name = "NR_METODO_GERAR_OBSERVACAO_IMPOSTO_SERVICO")]
        public int MetodoGerarObservacaoImpostoServico { get; set; }

        [Column(Name = "NR_METODO_UTILIZACAO_FLEX")]
        public int MetodoUtilizacaoFlex { get; set; }

        [Column(Name = "NR_PADRAO_LEI_TRANSPARENCIA")]
        public int PadraoLeiTransparencia { get; set; }

        [Column(Name = "NR_PREFIXO_EAN")]
        public int PrefixoEan { get; set; }

        [Column(Name = "NR_REGIME_TRIBUTACAO")]
        public int RegimeTributacao { get; set; }

        /// <summary>
        /// NR_TIPO_EMPRESA maps to the RamoAtividade enum; LINQ to SQL converts the stored number
        /// to that enum on load.
        /// </summary>
        [Column(Name = "NR_TIPO_EMPRESA")]
        public RamoAtividade RamoAtividade { get; set; }

        /// <summary>
        /// Percentages are decimal, so the stored value is kept without binary rounding; no range
        /// such as 0 to 100 is enforced here.
        /// </summary>
        [Column(Name = "PR_DESPESAS_ADMINISTRATIVAS")]
        public decimal PercentualDespesasAdministrativas { get; set; }

        [Column(Name = "PR_DESPESAS_FINANCEIRAS")]
        public decimal PercentualDespesasFinanceiras { get; set; }

        [Column(Name = "PR_DESPESAS_GERAIS")]
        public decimal PercentualDespesasGerais { get; set; }

        [Column(Name = "PR_DESPESAS_VENDA")]
        public decimal PercentualDespesasVenda { get; set; }

        [Column(Name = "PR_PROVISAO_CSLL")]
        public decimal PercentualProvisaoCsll { get; set; }

        /// <summary>
        /// Flags are non-nullable bool: a NULL in the column fails to load, and an unset flag saves
        /// as false.
        /// </summary>
        [Column(Name = "X_ATIVA")]
        public bool Ativa { get; set; }

        [Column(Name = "X_CAL_VOL_AUTOMATICO")]
        public bool CalcularVolumeAutomatico { get; set; }

        [Column(Name = "X_DESCONTA_AGRICOLA_LIQUIDO")]
        public bool DescontaAgricolaLiquido { get; set; }

        [Column(Name = "X_DESDOBRA_PLANO_GERENCIAL_BAIXAS")]
        public bool DesdobraPlanoGerencialBaixas { get; set; }

        [Column(Name = "X_DIVIDE_COMISSAO_VENDEDOR")]
        public bool DivideComissaoVendedor { get; set; }

        [Column(Name = "X_GERA_CONTA_CTB_AUTOMATICA")]
        public bool GeraContaContabilAutomatica { get; set; }

        [Column(Name = "X_GERA_MSG_CONSUMO_OP")]
        public bool GeraMensagemConsumoOp { get; set; }

        [Column(Name = "X_GERAR_CONTA_ADIANTAMENTO_CLIENTE_AUTOMATICO")]
        public bool GerarContaAdiantamentoClienteAutomatico { get; set; }

        [Column(Name = "X_GERAR_CONTA_ADIANTAMENTO_FORNECEDOR_AUTOMATICO")]
        public bool GerarContaAdiantamentoFornecedorAutomatico { get; set; }

        [Column(Name = "X_INTEGRACAO_WEBSERVICE")]
        public bool IntegracaoWebservice { get; set; }

        [Column(Name = "X_NATUREZA_ESTOQUE_USUARIO")]
        public bool NaturezaEstoqueUsuario { get; set; }

        [Column(Name = "X_USA_CONTA_CTB_MATRIZ_FILIAL")]
        public bool UsaContaContabilMatrizFilial { get; set; }

        [Column(Name = "X_USA_CONTROLE_ALMOXARIFADO")]
        public bool UsaControleAlmoxarifado { get; set; }

        [Column(Name = "X_USA_CONTROLE_LOTES")]
        public bool UsaControleLotes { get; set; }

        [Column(Name = "X_USA_MODULO_AVIACAO")]
        public bool UsaModuloAviacao { get; set; }

        [Column(Name = "X_USA_TIPO_EMBALAGEM")]
        public bool UsaTipoEmbalagem { get; set; }

        [Column(Name = "X_UTILIZA_FLEX")]
        public bool UtilizaFlex { get; set; }

        /// <summary>
        /// Queries and mapping use the column name X_VLCUSTO_REQUISICAO, so the property can be
        /// renamed without touching the table.
        /// </summary>
        [Column(Name = "X_VLCUSTO_REQUISICAO")]
        public bool DefineValorCustoRequisicao { get; set; }

        #endregion
    }
}
