/*
 * Maps one row of TBL_EMPRESAS to a LINQ to SQL entity. Each public property is bound by its
 * Column attribute to a column of that table, so queries and updates built through a DataContext
 * use the column names given, not the property names. The key is CD_EMPRESA. The key and the
 * description are the two properties that also carry the project's SearchColumn and Filter
 * attributes. The class holds no logic; all of its state lives in the settable properties.
 */
using System;
using System.Data.Linq.Mapping;
using Mivorio.Empresarial.Dominio.Atributos;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    /// <summary>
    /// No member sets UpdateCheck or IsVersion, so when an update is submitted LINQ to SQL's
    /// default optimistic check compares the mapped columns as they were first read. A change made
    /// meanwhile by another session to any of them makes SubmitChanges raise a change conflict.
    /// </summary>
    [Table(Name = "TBL_EMPRESAS")]
    public class Empresa
    {
        #region Entity

        /// <summary>
        /// The key has IsPrimaryKey but not IsDbGenerated. So the value set here is written in the
        /// INSERT and also keys the DataContext identity cache, and it must be assigned, and be
        /// unique, before a new row is submitted. The Width of 10 here and 90 on dsEmpresa add up
        /// to 100.
        /// </summary>
        [Column(Name = "CD_EMPRESA", IsPrimaryKey = true)]
        [SearchColumn(Name = "Código", Width = 10)]
        [Filter(Name = "Código")]
        public int cdEmpresa { get; set; }
        [Column(Name = "CD_TRIBUTACAO")]
        public int cdTributacao { get; set; }
        [Column(Name = "CD_ENTIDADE")]
        public int cdEntidade { get; set; }
        /// <summary>
        /// This is nullable because the column may hold NULL. The plain int, bool, DateTime and
        /// decimal properties instead make LINQ to SQL throw when it reads a NULL into them.
        /// </summary>
        [Column(Name = "CD_USUARIO")]
        public Nullable<int> cdUsuario { get; set; }
        [Column(Name = "CD_USUARIOAT")]
        public Nullable<int> cdUsuarioat { get; set; }
        [Column(Name = "CD_EMPRESA_MIVORIO")]
        public int cdEmpresaMivorio { get; set; }
        [Column(Name = "DS_EMPRESA")]
        [SearchColumn(Name = "Descrição", Width = 90)]
        [Filter(Name = "Descrição")]
        public string dsEmpresa { get; set; }
        /// <summary>
        /// This is mapped as a byte array, so the whole binary value is loaded with every Empresa a
        /// query materializes, not on demand.
        /// </summary>
        [Column(Name = "DS_LOGOMARCA")]
        public byte[] dsLogomarca { get; set; }
        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }
        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }
        [Column(Name = "X_ATIVA")]
        public bool xAtiva { get; set; }
        [Column(Name = "X_CAL_VOL_AUTOMATICO")]
        public bool xCalVolAutomatico { get; set; }
        [Column(Name = "NR_CNPJCPF")]
        public string nrCnpjcpf { get; set; }
        [Column(Name = "X_GERA_CONTA_CTB_AUTOMATICA")]
        public bool xGeraContaCtbAutomatica { get; set; }
        [Column(Name = "CD_MODELO")]
        public int cdModelo { get; set; }
        [Column(Name = "DS_ESPECIE_NF")]
        public string dsEspecieNf { get; set; }
        [Column(Name = "X_DESDOBRA_PLANO_GERENCIAL_BAIXAS")]
        public bool xDesdobraPlanoGerencialBaixas { get; set; }
        [Column(Name = "NR_DIAS_LIBERAR_VENDAS")]
        public Nullable<int> nrDiasLiberarVendas { get; set; }
        [Column(Name = "X_USA_CONTROLE_LOTES")]
        public bool xUsaControleLotes { get; set; }
        [Column(Name = "X_DESCONTA_AGRICOLA_LIQUIDO")]
        public bool xDescontaAgricolaLiquido { get; set; }
        [Column(Name = "X_VLCUSTO_REQUISICAO")]
        public bool xVlcustoRequisicao { get; set; }
        [Column(Name = "X_USA_MODULO_AVIACAO")]
        public bool xUsaModuloAviacao { get; set; }
        [Column(Name = "X_NATUREZA_ESTOQUE_USUARIO")]
        public bool xNaturezaEstoqueUsuario { get; set; }
        [Column(Name = "X_INTEGRACAO_WEBSERVICE")]
        public bool xIntegracaoWebservice { get; set; }
        [Column(Name = "DS_URL_WEBSERVICE")]
        public string dsUrlWebservice { get; set; }
        [Column(Name = "NR_TIPO_EMPRESA")]
        public int nrTipoEmpresa { get; set; }
        [Column(Name = "NR_REGIME_TRIBUTACAO")]
        public int nrRegimeTributacao { get; set; }
        [Column(Name = "X_USA_TIPO_EMBALAGEM")]
        public bool xUsaTipoEmbalagem { get; set; }
        [Column(Name = "NR_CODIGO_PRODUTO_NFE")]
        public int nrCodigoProdutoNfe { get; set; }
        [Column(Name = "X_GERA_MSG_CONSUMO_OP")]
        public bool xGeraMsgConsumoOp { get; set; }
        [Column(Name = "X_DIVIDE_COMISSAO_VENDEDOR")]
        public bool xDivideComissaoVendedor { get; set; }
        [Column(Name = "NR_FORMA_RATEIO_FRETE_NF_ENTRADA")]
        public int nrFormaRateioFreteNfEntrada { get; set; }
        [Column(Name = "X_USA_CONTA_CTB_MATRIZ_FILIAL")]
        public bool xUsaContaCtbMatrizFilial { get; set; }
        [Column(Name = "X_GERAR_CONTA_ADIANTAMENTO_CLIENTE_AUTOMATICO")]
        public bool xGerarContaAdiantamentoClienteAutomatico { get; set; }
        /// <summary>
        /// The nullable ids in this group and the TEF ones below can stay unset. The class itself
        /// keeps no link between a bool flag and the id beside it.
        /// </summary>
        [Column(Name = "CD_CONTA_CTB_ADIANTAMENTO_CLIENTE_AUTOMATICO")]
        public Nullable<int> cdContaCtbAdiantamentoClienteAutomatico { get; set; }
        [Column(Name = "X_USA_CONTROLE_ALMOXARIFADO")]
        public bool xUsaControleAlmoxarifado { get; set; }
        [Column(Name = "NR_PADRAO_LEI_TRANSPARENCIA")]
        public int nrPadraoLeiTransparencia { get; set; }
        [Column(Name = "CD_CONTA_CORRENTE_TARIFA_TEF")]
        public Nullable<int> cdContaCorrenteTarifaTef { get; set; }
        [Column(Name = "CD_CONTA_CTB_TARIFA_TEF")]
        public Nullable<int> cdContaCtbTarifaTef { get; set; }
        [Column(Name = "CD_HISTORICO_TARIFA_TEF")]
        public Nullable<int> cdHistoricoTarifaTef { get; set; }
        [Column(Name = "NR_METODO_GERAR_OBS_LEI_TRANSPARENCIA")]
        public int nrMetodoGerarObsLeiTransparencia { get; set; }
        [Column(Name = "NR_PREFIXO_EAN")]
        public Nullable<int> nrPrefixoEan { get; set; }
        /// <summary>
        /// The five decimals below are passed straight to their columns with no scale or range
        /// check in this class. Any rounding therefore follows the database column type.
        /// </summary>
        [Column(Name = "PR_DESPESAS_VENDA")]
        public decimal prDespesasVenda { get; set; }
        [Column(Name = "PR_DESPESAS_ADMINISTRATIVAS")]
        public decimal prDespesasAdministrativas { get; set; }
        [Column(Name = "PR_DESPESAS_FINANCEIRAS")]
        public decimal prDespesasFinanceiras { get; set; }
        [Column(Name = "PR_DESPESAS_GERAIS")]
        public decimal prDespesasGerais { get; set; }
        [Column(Name = "PR_PROVISAO_CSLL")]
        public decimal prProvisaoCsll { get; set; }
        [Column(Name = "NR_METODO_GERAR_OBSERVACAO_IMPOSTO_SERVICO")]
        public int nrMetodoGerarObservacaoImpostoServico { get; set; }

        #endregion
    }
}
