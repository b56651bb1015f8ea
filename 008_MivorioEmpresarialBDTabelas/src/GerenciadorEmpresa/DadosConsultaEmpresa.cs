/*
 * Maps rows of SEL_EMPRESAS to a flat, TabelaBase-derived class of company data (flags, codes,
 * descriptions, address and percentage fields) through LinqToDB column attributes. No property is
 * marked IsPrimaryKey, so this mapping gives LinqToDB no key for building entity-based updates or
 * deletes. The class holds no logic. Each property mirrors one column by name, and its CLR type
 * decides whether a NULL in that column can be held.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.Entities.Enumeradores;
using System;

namespace Mivorio.Empresarial.BD.Tabelas.GerenciadorEmpresa
{
    [Table(Name = "SEL_EMPRESAS")]
    public class DadosConsultaEmpresa : TabelaBase
    {
        #region Atributos

        /// <summary>
        /// Most properties follow the column prefix: X_ columns map to bool, CD_ to int codes, DS_
        /// to strings, NR_ to ints or digit strings and PR_ to decimal. DS_LOGOMARCA is the
        /// exception.
        /// </summary>
        [Column("X_ATIVA")]
        public bool BoolAtiva { get; set; }

        [Column("X_CAL_VOL_AUTOMATICO")]
        public bool BoolCalVolAutomatico { get; set; }

        [Column("X_CONTROLAR_SALDO_ORCADO_REALIZADO")]
        public bool BoolControlarSaldoOrcadoRealizado { get; set; }

        [Column("X_DESCONTA_AGRICOLA_LIQUIDO")]
        public bool BoolDescontaAgricolaLiquido { get; set; }

        [Column("X_DESDOBRA_PLANO_GERENCIAL_BAIXAS")]
        public bool BoolDesdobraPlanoGerencialBaixas { get; set; }

        [Column("X_DIVIDE_COMISSAO_VENDEDOR")]
        public bool BoolDivideComissaoVendedor { get; set; }

        [Column("X_GERA_CONTA_CTB_AUTOMATICA")]
        public bool BoolGeraContaCtbAutomatica { get; set; }

        [Column("X_GERA_MSG_CONSUMO_OP")]
        public bool BoolGeraMsgConsumoOp { get; set; }

        [Column("X_GERAR_CONTA_ADIANTAMENTO_CLIENTE_AUTOMATICO")]
        public bool BoolGerarContaAdiantamentoClienteAutomatico { get; set; }

        [Column("X_GERAR_CONTA_ADIANTAMENTO_FORNECEDOR_AUTOMATICO")]
        public bool BoolGerarContaAdiantamentoFornecedorAutomatico { get; set; }

        [Column("X_INTEGRACAO_WEBSERVICE")]
        public bool BoolIntegracaoWebservice { get; set; }

        [Column("X_NATUREZA_ESTOQUE_USUARIO")]
        public bool BoolNaturezaEstoqueUsuario { get; set; }

        [Column("X_USA_CONTA_CTB_MATRIZ_FILIAL")]
        public bool BoolUsaContaCtbMatrizFilial { get; set; }

        [Column("X_USA_CONTROLE_ALMOXARIFADO")]
        public bool BoolUsaControleAlmoxarifado { get; set; }

        [Column("X_USA_CONTROLE_LOTES")]
        public bool BoolUsaControleLotes { get; set; }

        [Column("X_USA_TIPO_EMBALAGEM")]
        public bool BoolUsaTipoEmbalagem { get; set; }

        [Column("X_UTILIZA_FLEX")]
        public bool BoolUtilizaFlex { get; set; }

        [Column("X_VLCUSTO_REQUISICAO")]
        public bool BoolVlcustoRequisicao { get; set; }

        /// <summary>
        /// Nullable, so a row whose column is NULL is kept as null. The other TEF tariff codes
        /// below are nullable in the same way.
        /// </summary>
        [Column("CD_CENTRO_CUSTO_TARIFA_TEF")]
        public int? CodigoCentroCustoTarifaTef { get; set; }

        [Column("CD_CIDADE")]
        public int CodigoCidade { get; set; }

        [Column("CD_CONTA_CORRENTE_TARIFA_TEF")]
        public int? CodigoContaCorrenteTarifaTef { get; set; }

        [Column("CD_CONTA_CTB_ADIANTAMENTO_CLIENTE_AUTOMATICO")]
        public int? CodigoContaCtbAdiantamentoClienteAutomatico { get; set; }

        [Column("CD_CONTA_CTB_ADIANTAMENTO_FORNECEDOR_AUTOMATICO")]
        public int? CodigoContaCtbAdiantamentoFornecedorAutomatico { get; set; }

        [Column("CD_CONTA_CTB_TARIFA_TEF")]
        public int? CodigoContaCtbTarifaTef { get; set; }

        [Column("CD_CONTA_GERENCIAL_TARIFA_TEF")]
        public int? CodigoContaGerencialTarifaTef { get; set; }

        /// <summary>
        /// CD_EMPRESA and CD_EMPRESA_MIVORIO are separate columns bound to separate properties, and
        /// nothing here links one value to the other.
        /// </summary>
        [Column("CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }

        [Column("CD_EMPRESA_MIVORIO")]
        public int CodigoEmpresaMivorio { get; set; }

        [Column("CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }

        [Column("CD_HISTORICO_TARIFA_TEF")]
        public int? CodigoHistoricoTarifaTef { get; set; }

        [Column("CD_MODELO")]
        public int CodigoModelo { get; set; }

        [Column("CD_RAIS")]
        public int CodigoRais { get; set; }

        [Column("CD_TRIBUTACAO")]
        public int CodigoTributacao { get; set; }

        [Column("CD_USUARIOAT")]
        public int? CodigoUsuarioAt { get; set; }

        /// <summary>
        /// The only DateTime property in the class. It is nullable, so a NULL column stays null
        /// instead of becoming a default date.
        /// </summary>
        [Column("DT_REGISTRO_JUNTA_COMERCIAL")]
        public DateTime? DataRegistroJuntaComercial { get; set; }

        /// <summary>
        /// The description strings in this block have no initializer, so on objects built in code
        /// they remain null until set. The DS_ properties further down start as string.Empty
        /// instead.
        /// </summary>
        [Column("DS_CENTRO_CUSTO_TARIFA_TEF")]
        public string DescricaoCentroCustoTarifaTef { get; set; }
        
        [Column("DS_COMPLEMENTO")]
        public string DescricaoComplemento { get; set; }

        [Column("DS_CONTA_CORRENTE_TARIFA_TEF")]
        public string DescricaoContaCorrenteTarifaTef { get; set; }

        [Column("DS_CONTA_CTB_TARIFA_TEF")]
        public string DescricaoContaCtbTarifaTef { get; set; }

        [Column("DS_HISTORICO_TARIFA_TEF")]
        public string DescricaoHistoricoTarifaTef { get; set; }

        /// <summary>
        /// Despite the DS_ prefix, this column maps to byte[], so it is read and written as binary
        /// data, not text.
        /// </summary>
        [Column("DS_LOGOMARCA")]
        public byte[] DescricaoLogomarca { get; set; }

        [Column("DS_UF")]
        public string DescricaoUf { get; set; }

        [Column("DS_URL_WEBSERVICE")]
        public string DescricaoUrlWebservice { get; set; }

        /// <summary>
        /// NR_CNPJCPF here and NR_CPFCNPJ further down are two distinct columns with two
        /// properties. Setting one never changes the other.
        /// </summary>
        [Column("NR_CNPJCPF")]
        public string NumeroCnpjcpf { get; set; }

        [Column("NR_CODIGO_PRODUTO_NFE")]
        public int NumeroCodigoProdutoNfe { get; set; }

        [Column("NR_DIAS_LIBERAR_VENDAS")]
        public int? NumeroDiasLiberarVendas { get; set; }

        [Column("NR_FORMA_RATEIO_FRETE_NF_ENTRADA")]
        public int NumeroFormaRateioFreteNfEntrada { get; set; }

        [Column("NR_INSCMUNICIPAL")]
        public string NumeroInscmunicipal { get; set; }

        [Column("NR_INSCRICAO_JUNTA_COMERCIAL")]
        public string NumeroInscricaoJuntaComercial { get; set; }

        [Column("NR_METODO_GERAR_OBSERVACAO_IMPOSTO_SERVICO")]
        public int NumeroMetodoGerarObservacaoImpostoServico { get; set; }

        [Column("NR_METODO_GERAR_OBS_LEI_TRANSPARENCIA")]
        public int NumeroMetodoGerarObsLeiTransparencia { get; set; }

        [Column("NR_METODO_UTILIZACAO_FLEX")]
        public int NumeroMetodoUtilizacaoFlex { get; set; }

        [Column("NR_NUMERO")]
        public int? NumeroNumero { get; set; }

        [Column("NR_PADRAO_LEI_TRANSPARENCIA")]
        public int NumeroPadraoLeiTransparencia { get; set; }

        [Column("NR_PREFIXO_EAN")]
        public int? NumeroPrefixoEan { get; set; }

        /// <summary>
        /// Numeric settings such as this are plain ints. The meaning of each number is not defined
        /// by this mapping.
        /// </summary>
        [Column("NR_REGIME_TRIBUTACAO")]
        public int NumeroRegimeTributacao { get; set; }

        [Column("NR_TIPO_EMPRESA")]
        public int NumeroTipoEmpresa { get; set; }

        /// <summary>
        /// The PR_ columns map straight to decimal. This class does no scaling between a fraction
        /// and a percentage.
        /// </summary>
        [Column("PR_DESPESAS_ADMINISTRATIVAS")]
        public decimal PorcentagemDespesasAdministrativas { get; set; }
      
        [Column("PR_DESPESAS_FINANCEIRAS")]
        public decimal PorcentagemDespesasFinanceiras { get; set; }

        [Column("PR_DESPESAS_GERAIS")]
        public decimal PorcentagemDespesasGerais { get; set; }

        [Column("PR_DESPESAS_VENDA")]
        public decimal PorcentagemDespesasVenda { get; set; }

        [Column("PR_PROVISAO_CSLL")]
        public decimal PorcentagemProvisaoCsll { get; set; }

        /// <summary>
        /// From here on, the strings start as string.Empty. That only applies to new instances
        /// built in code; the mapper writes the column value over it when a row is read.
        /// </summary>
        [Column("DS_BAIRRO")]
        public string DescricaoBairro { get; set; } = string.Empty;

        [Column("DS_CIDADE")]
        public string DescricaoCidade { get; set; } = string.Empty;

        [Column("DS_EMPRESA")]
        public string DescricaoEmpresa { get; set; } = string.Empty;

        [Column("DS_ENDERECO")]
        public string DescricaoEndereco { get; set; } = string.Empty;

        [Column("DS_ENTIDADE")]
        public string DescricaoEntidade { get; set; } = string.Empty;

        [Column("DS_ESPECIE_NF")]
        public string DescricaoEspecieNf { get; set; } = string.Empty;

        [Column("DS_LOGIN")]
        public string DescricaoLogin { get; set; } = string.Empty;

        [Column("DS_LOGINAT")]
        public string DescricaoLoginat { get; set; } = string.Empty;

        [Column("NR_CEP")]
        public string NumeroCep { get; set; } = string.Empty;

        /// <summary>
        /// Separate from NR_CNPJCPF above, with its own column and its own value.
        /// </summary>
        [Column("NR_CPFCNPJ")]
        public string NumeroCpfcnpj { get; set; } = string.Empty;

        [Column("NR_IE")]
        public string NumeroIe { get; set; } = string.Empty;

        #endregion
    }
}
