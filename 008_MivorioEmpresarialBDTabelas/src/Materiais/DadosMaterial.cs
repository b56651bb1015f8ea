/*
 * Maps each row of SEL_MATERIAIS onto one object through LinqToDB attributes. The Table attribute
 * names the source, and each Column attribute ties one auto-property to one column by its string,
 * so that string, not the C# name, decides what is read or written. The class body has no logic:
 * every member is an independent get/set property, so no value here is derived from, or kept in
 * step with, another. Nullable value types are the only value-typed members that can hold null.
 * Initializers only set what a newly constructed instance holds before anything assigns to it.
 */
namespace Mivorio.Empresarial.BD.Tabelas.Materiais
{
    using LinqToDB;
    using LinqToDB.Mapping;
    using System;

    /// <summary>
    /// LinqToDB puts this name into the SQL it builds for queries on DadosMaterial, so changing it
    /// retargets every such query. No property in this class carries a PrimaryKey or Identity
    /// attribute, so this class itself declares no key.
    /// </summary>
    [Table(Name = "SEL_MATERIAIS")]
    public class DadosMaterial : TabelaBase
    {
        /// <summary>
        /// A non-nullable int, so a new instance starts at 0. CodigoMaterialFracionado further down
        /// is the nullable counterpart of the same type and is a separate column.
        /// </summary>
        [Column("CD_MATERIAL")]
        public int CodigoMaterial { get; set; }

        [Column("CD_UNIDADE")]
        public int CodigoUnidade { get; set; }

        [Column("CD_SUBGRUPO")]
        public int CodigoSubgrupo { get; set; }

        /// <summary>
        /// CodigoUsuario and CodigoUsuarioAt are plain ints with default 0. DescricaoLogin and
        /// DescricaoLoginat near the end are mapped separately and default to an empty string, and
        /// nothing here fills them from these codes.
        /// </summary>
        [Column("CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column("CD_USUARIOAT")]
        public int CodigoUsuarioAt { get; set; }

        /// <summary>
        /// Held as a string, while CodigoFilial near the end is an int mapped to a different
        /// column. Any conversion or comparison between the two is left to callers.
        /// </summary>
        [Column("CD_FILIAL_MATERIAL")]
        public string CodigoFilialMaterial { get; set; }

        /// <summary>
        /// CodigoCmeDuf and CodigoCmeFuf can be null. DescricaoCmeDuf, DescricaoCmeFuf and the
        /// later duplicated and company variants are all separate columns, and setting one never
        /// changes another.
        /// </summary>
        [Column("CD_CME_DUF")]
        public int? CodigoCmeDuf { get; set; }

        [Column("CD_CME_FUF")]
        public int? CodigoCmeFuf { get; set; }

        /// <summary>
        /// The barcode is held as text, which keeps leading zeros that an int mapping would drop
        /// (0123 would become 123). DescricaoCodbarra further down is an unrelated column in this
        /// mapping.
        /// </summary>
        [Column("CD_CODBARRA")]
        public string CodigoCodbarra { get; set; }

        [Column("CD_IMPORTACAO")]
        public string CodigoImportacao { get; set; }

        /// <summary>
        /// Nullable, so "no brand" can be told apart from a brand coded 0. DescricaoMarca is read
        /// from its own column, not looked up from this code.
        /// </summary>
        [Column("CD_MARCA")]
        public int? CodigoMarca { get; set; }

        [Column("CD_CODFISCAL")]
        public int? CodigoCodfiscal { get; set; }

        /// <summary>
        /// As a string, a value such as 0123 keeps its leading zero. DescricaoNcm further down is a
        /// separate column with no link to this one in the class.
        /// </summary>
        [Column("CD_NCM")]
        public string CodigoNcm { get; set; }

        [Column("CD_EX")]
        public string CodigoEx { get; set; }

        [Column("CD_GENERO")]
        public string CodigoGenero { get; set; }

        [Column("CD_IDENTIFICACAO")]
        public string CodigoIdentificacao { get; set; }

        /// <summary>
        /// The stock quantities are non-nullable decimals starting at decimal.Zero, so a stored 0
        /// and a property never assigned look the same to callers.
        /// </summary>
        [Column("NR_ESTOQUE_DISPONIVEL")]
        public decimal NumeroEstoqueDisponivel { get; set; } = decimal.Zero;

        [Column("NR_ESTOQUE_RESERVADO")]
        public decimal NumeroEstoqueReservado { get; set; } = decimal.Zero;

        [Column("NR_ESTOQUE_MINIMO")]
        public decimal NumeroEstoqueMinimo { get; set; } = decimal.Zero;

        [Column("NR_ESTOQUE_MAXIMO")]
        public decimal NumeroEstoqueMaximo { get; set; } = decimal.Zero;

        [Column("NR_DIAS_REPOSICAO")]
        public int NumeroDiasReposicao { get; set; }

        [Column("NR_PESO_BRUTO")]
        public decimal NumeroPesoBruto { get; set; } = decimal.Zero;

        [Column("NR_PESO_LIQUIDO")]
        public decimal NumeroPesoLiquido { get; set; } = decimal.Zero;

        [Column("NR_MARGEM_SITUACAO_TRIBUTARIA")]
        public decimal NumeroMargemSituacaoTributaria { get; set; } = decimal.Zero;

        [Column("NR_PERCENTUAL_RED_ICMS")]
        public decimal NumeroPercentualRedIcms { get; set; } = decimal.Zero;

        [Column("AL_IPI")]
        public decimal AliquotaIpi { get; set; } = decimal.Zero;

        [Column("AL_ICMS_DENTRO_UF")]
        public decimal AliquotaIcmsDentroUf { get; set; } = decimal.Zero;

        [Column("AL_FUNRURAL")]
        public decimal AliquotaFunrural { get; set; } = decimal.Zero;

        [Column("VL_CUSTO_REPOSICAO")]
        public decimal ValorCustoReposicao { get; set; } = decimal.Zero;

        [Column("VL_VENDA")]
        public decimal ValorVenda { get; set; } = decimal.Zero;

        [Column("VL_MINIMO_VENDA")]
        public decimal ValorMinimoVenda { get; set; } = decimal.Zero;

        [Column("NR_PERCENTUAL_COMISSAO")]
        public decimal NumeroPercentualComissao { get; set; } = decimal.Zero;

        [Column("NR_INDICE")]
        public decimal NumeroIndice { get; set; } = decimal.Zero;

        /// <summary>
        /// Plain bool flags start false. A database NULL has no separate state here, unlike the
        /// bool? flags further down.
        /// </summary>
        [Column("X_ATIVO")]
        public bool BoolAtivo { get; set; }

        [Column("X_ISENTO_COFINS")]
        public bool BoolIsentoCofins { get; set; }

        [Column("X_ISENTO_PIS")]
        public bool BoolIsentoPis { get; set; }

        /// <summary>
        /// new DateTime() equals DateTime.MinValue, so a new instance carries that sentinel rather
        /// than null. Code that needs "no date" must test for MinValue, unlike the nullable
        /// DataUltimaCompra and DataUltimaVenda.
        /// </summary>
        [Column("DT_CADASTRO")]
        public DateTime DataCadastro { get; set; } = new DateTime();

        [Column("DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; } = new DateTime();

        /// <summary>
        /// DescricaoUnidade and DescricaoAbreviatura are stored values, not computed from
        /// CodigoUnidade. If the code changes, these keep whatever was last assigned.
        /// </summary>
        [Column("DS_UNIDADE")]
        public string DescricaoUnidade { get; set; }

        [Column("DS_ABREVIATURA")]
        public string DescricaoAbreviatura { get; set; }

        [Column("DS_CME_DUF")]
        public string DescricaoCmeDuf { get; set; }

        [Column("DS_CME_FUF")]
        public string DescricaoCmeFuf { get; set; }

        [Column("DS_MARCA")]
        public string DescricaoMarca { get; set; }

        /// <summary>
        /// DescricaoClassificacao, CodigoClassificacao and DescricaoClassificacaoMaterial are three
        /// distinct columns that the class never reconciles.
        /// </summary>
        [Column("DS_CLASSIFICACAO")]
        public string DescricaoClassificacao { get; set; }

        [Column("DS_GENERO")]
        public string DescricaoGenero { get; set; }

        /// <summary>
        /// Non-nullable int, so a NULL in the column has no representation in this property.
        /// </summary>
        [Column("CD_ORIGEM")]
        public int CodigoOrigem { get; set; }

        [Column("X_GERA_DACON")]
        public bool BoolGeraDacon { get; set; }

        [Column("X_INCENTIVO_FISCAL")]
        public bool BoolIncentivoFiscal { get; set; }

        [Column("DS_OBS")]
        public string DescricaoObs { get; set; }

        [Column("X_AGROTOXICO")]
        public bool BoolAgrotoxico { get; set; }

        [Column("PR_II")]
        public decimal PorcentagemIi { get; set; } = decimal.Zero;

        [Column("CD_CLASSIFICACAO")]
        public int? CodigoClassificacao { get; set; }

        [Column("DS_CLASSIFICACAO_MATERIAL")]
        public string DescricaoClassificacaoMaterial { get; set; }

        [Column("VL_VALOR_PAUTA")]
        public decimal ValorValorPauta { get; set; } = decimal.Zero;

        [Column("X_CONTROLAR_PAUTA_FORA_UF")]
        public bool BoolControlarPautaForaUf { get; set; }

        [Column("NR_CERTIFICADO")]
        public string NumeroCertificado { get; set; }

        [Column("DS_UF_CERTIFICADO")]
        public string DescricaoUfCertificado { get; set; }

        /// <summary>
        /// Typed bool despite the NR_ prefix, as is NumeroIndicadorProducao just below, so only
        /// true or false reach callers. NumeroIndicadorPropriedade further down is an int instead.
        /// </summary>
        [Column("NR_INDICADOR_ARREDONDAMENTO")]
        public bool NumeroIndicadorArredondamento { get; set; }

        [Column("NR_INDICADOR_PRODUCAO")]
        public bool NumeroIndicadorProducao { get; set; }

        [Column("X_SERVICO")]
        public bool BoolServico { get; set; }

        [Column("CD_LISTA_SERVICO")]
        public int? CodigoListaServico { get; set; }

        [Column("DS_CODIGO_LISTA")]
        public string DescricaoCodigoLista { get; set; }

        [Column("AL_ISS")]
        public decimal AliquotaIss { get; set; } = decimal.Zero;

        [Column("X_RETEM_IRRF")]
        public bool BoolRetemIrrf { get; set; }

        [Column("X_RETEM_INSS")]
        public bool BoolRetemInss { get; set; }

        [Column("X_RETEM_COFINS")]
        public bool BoolRetemCofins { get; set; }

        [Column("X_RETEM_PIS")]
        public bool BoolRetemPis { get; set; }

        [Column("X_RETEM_CSSL")]
        public bool BoolRetemCssl { get; set; }

        [Column("DS_LISTA_SERVICO")]
        public string DescricaoListaServico { get; set; }

        [Column("X_CONTROLADO")]
        public bool BoolControlado { get; set; }

        [Column("DS_OBSNF")]
        public string DescricaoObsnf { get; set; }

        [Column("DS_LOCALIZACAO_ESTOQUE")]
        public string DescricaoLocalizacaoEstoque { get; set; }

        [Column("CD_CONTA_CTB")]
        public int? CodigoContaCtb { get; set; }

        /// <summary>
        /// CodigoGrupo and CodigoSubgrupo are both non-nullable ints. DescricaoGrupo and
        /// DescricaoSubgrupo at the end default to an empty string and are set independently.
        /// </summary>
        [Column("CD_GRUPO")]
        public int CodigoGrupo { get; set; }

        [Column("CD_LOCALIZACAO_ESTOQUE_CADASTRO")]
        public int? CodigoLocalizacaoEstoqueCadastro { get; set; }

        [Column("DS_LOCALIZACAO_ESTOQUE_CADASTRO")]
        public string DescricaoLocalizacaoEstoqueCadastro { get; set; }

        [Column("X_RETEM_ISS")]
        public bool BoolRetemIss { get; set; }

        /// <summary>
        /// Nullable, so a material without this link holds null rather than 0.
        /// </summary>
        [Column("CD_MATERIAL_FRACIONADO")]
        public int? CodigoMaterialFracionado { get; set; }

        [Column("NR_DENSIDADE")]
        public decimal NumeroDensidade { get; set; } = decimal.Zero;

        [Column("CD_INTELIGENTE")]
        public string CodigoInteligente { get; set; }

        /// <summary>
        /// Height, width and thickness default to zero, but NumeroComprimento is decimal? and
        /// starts null. C# lifted arithmetic then gives null for any product using it: 2m * 3m *
        /// NumeroComprimento is null until a length is assigned.
        /// </summary>
        [Column("NR_ALTURA")]
        public decimal NumeroAltura { get; set; } = decimal.Zero;

        [Column("NR_LARGURA")]
        public decimal NumeroLargura { get; set; } = decimal.Zero;

        [Column("NR_COMPRIMENTO")]
        public decimal? NumeroComprimento { get; set; }

        [Column("NR_ESPESSURA")]
        public decimal NumeroEspessura { get; set; } = decimal.Zero;

        [Column("CD_CONTA_CTB_APRAZO")]
        public int? CodigoContaCtbAprazo { get; set; }

        [Column("CD_FINAME")]
        public string CodigoFiname { get; set; }

        [Column("CD_TIPO")]
        public int? CodigoTipo { get; set; }

        [Column("CD_FORMA")]
        public int? CodigoForma { get; set; }

        [Column("CD_MODELO")]
        public int? CodigoModelo { get; set; }

        [Column("DS_FORMA")]
        public string DescricaoForma { get; set; }

        [Column("DS_TIPO")]
        public string DescricaoTipo { get; set; }

        [Column("DS_MODELO")]
        public string DescricaoModelo { get; set; }

        [Column("VL_VENDA_DOIS")]
        public decimal ValorVendaDois { get; set; } = decimal.Zero;

        [Column("VL_CUSTO_GERENCIAL")]
        public decimal ValorCustoGerencial { get; set; } = decimal.Zero;

        [Column("NR_CONCENTRACAO")]
        public decimal NumeroConcentracao { get; set; } = decimal.Zero;

        [Column("VL_MINIMO_RETENCAO_INSS")]
        public decimal ValorMinimoRetencaoInss { get; set; } = decimal.Zero;

        [Column("X_ALTEROU_DADO_BANCO")]
        public bool BoolAlterouDadoBanco { get; set; }

        [Column("NR_MARGEM_SITUACAO_TRIBUTARIA_SIMPLES")]
        public decimal NumeroMargemSituacaoTributariaSimples { get; set; } = decimal.Zero;

        [Column("NR_LUCRO_ESTIMADO")]
        public decimal NumeroLucroEstimado { get; set; } = decimal.Zero;

        [Column("NR_LUCRO_ESTIMADO_SUBGRUPO")]
        public decimal NumeroLucroEstimadoSubgrupo { get; set; } = decimal.Zero;

        [Column("NR_LUCRO_MINIMO_ESTIMADO")]
        public decimal NumeroLucroMinimoEstimado { get; set; } = decimal.Zero;

        [Column("NR_LUCRO_MINIMO_ESTIMADO_SUBGRUPO")]
        public decimal NumeroLucroMinimoEstimadoSubgrupo { get; set; } = decimal.Zero;

        /// <summary>
        /// bool? gives three states: true, false and null. Callers must use == true or
        /// GetValueOrDefault, since it will not convert implicitly to bool.
        /// </summary>
        [Column("X_EXIBIR_OBSERVACAO_RENASEM")]
        public bool? BoolExibirObservacaoRenasem { get; set; }

        [Column("X_EXIBIR_PDV")]
        public bool BoolExibirPdv { get; set; }

        [Column("VL_MINIMO_RETENCAO_INSS_PF")]
        public decimal ValorMinimoRetencaoInssPf { get; set; } = decimal.Zero;

        [Column("CD_FORNECEDOR")]
        public int? CodigoFornecedor { get; set; }

        [Column("DS_FORNECEDOR")]
        public string DescricaoFornecedor { get; set; }

        [Column("DS_TIPO_EMBALAGEM")]
        public string DescricaoTipoEmbalagem { get; set; }

        [Column("CD_TIPO_EMBALAGEM")]
        public int? CodigoTipoEmbalagem { get; set; }

        [Column("CD_GRADE_TRIBUTARIA")]
        public int? CodigoGradeTributaria { get; set; }

        [Column("DS_GRADE_TRIBUTARIA")]
        public string DescricaoGradeTributaria { get; set; }

        [Column("CD_GRADE_TRIBUTARIA_SUBGRUPO")]
        public int? CodigoGradeTributariaSubgrupo { get; set; }

        [Column("CD_CME_DUPLICADA_FUF")]
        public int? CodigoCmeDuplicadaFuf { get; set; }

        [Column("CD_CME_DUPLICADA_DUF")]
        public int? CodigoCmeDuplicadaDuf { get; set; }

        [Column("CD_EMPRESA_CME_DUF")]
        public int? CodigoEmpresaCmeDuf { get; set; }

        [Column("CD_EMPRESA_CME_FUF")]
        public int? CodigoEmpresaCmeFuf { get; set; }

        [Column("CD_MEDIDA")]
        public int? CodigoMedida { get; set; }

        [Column("DS_MEDIDA")]
        public string DescricaoMedida { get; set; }

        [Column("NR_PERCENTUAL_RED_ISS")]
        public decimal NumeroPercentualRedIss { get; set; } = decimal.Zero;

        [Column("DS_CODIGO_TRIBUTACAO_NFSE")]
        public string DescricaoCodigoTributacaoNfse { get; set; }

        [Column("CD_GRUPO_MIVORIO_TRIBUTARIO")]
        public int? CodigoGrupoMivorioTributario { get; set; }

        [Column("CD_CONTA_CONTABIL_DESPESA")]
        public int? CodigoContaContabilDespesa { get; set; }

        [Column("CD_HISTORICO_DESPESA")]
        public int? CodigoHistoricoDespesa { get; set; }

        [Column("DS_HISTORICO_DESPESA")]
        public string DescricaoHistoricoDespesa { get; set; }

        [Column("VL_MINIMO_RETENCAO_ISS")]
        public decimal ValorMinimoRetencaoIss { get; set; } = decimal.Zero;

        [Column("VL_MINIMO_RETENCAO_ISS_PF")]
        public decimal ValorMinimoRetencaoIssPf { get; set; } = decimal.Zero;

        /// <summary>
        /// ValorCustoFinal is a stored number. DescricaoRegraCustoFinal further down is text, and
        /// nothing in this class evaluates it to produce or check the cost.
        /// </summary>
        [Column("VL_CUSTO_FINAL")]
        public decimal ValorCustoFinal { get; set; } = decimal.Zero;

        [Column("DS_REGRA_OBS_IMPOSTOS_SERVICOS")]
        public string DescricaoRegraObsImpostosServicos { get; set; }

        [Column("PR_IRRF")]
        public decimal PorcentagemIrrf { get; set; } = decimal.Zero;

        [Column("CD_MUNICIPIO_SERVICO")]
        public int? CodigoMunicipioServico { get; set; }

        [Column("DS_MUNICIPIO_SERVICO")]
        public string DescricaoMunicipioServico { get; set; }

        [Column("PR_INSS")]
        public decimal PorcentagemInss { get; set; } = decimal.Zero;

        [Column("VL_MINIMO_RETENCAO_IRRF")]
        public decimal ValorMinimoRetencaoIrrf { get; set; } = decimal.Zero;

        [Column("VL_MINIMO_RETENCAO_IRRF_PF")]
        public decimal ValorMinimoRetencaoIrrfPf { get; set; } = decimal.Zero;

        /// <summary>
        /// The DS_REGRA_* columns here and below are mapped as raw strings. This type neither
        /// parses nor applies them; any rule they hold is read by other code.
        /// </summary>
        [Column("DS_REGRA_BASE_ISS")]
        public string DescricaoRegraBaseIss { get; set; }

        [Column("DS_REGRA_BASE_INSS")]
        public string DescricaoRegraBaseInss { get; set; }

        [Column("CD_CENTRO_CUSTO_SAIDA")]
        public int? CodigoCentroCustoSaida { get; set; }

        [Column("CD_CONTA_GERENCIAL_SAIDA")]
        public int? CodigoContaGerencialSaida { get; set; }

        [Column("CD_CENTRO_CUSTO_ENTRADA")]
        public int? CodigoCentroCustoEntrada { get; set; }

        [Column("CD_CONTA_GERENCIAL_ENTRADA")]
        public int? CodigoContaGerencialEntrada { get; set; }

        [Column("PR_REDUCAO_ST")]
        public decimal PorcentagemReducaoSt { get; set; } = decimal.Zero;

        [Column("X_INTEGRACAO_PEDIDO_WEB")]
        public bool BoolIntegracaoPedidoWeb { get; set; }

        [Column("DS_REGRA_VALOR_ISS")]
        public string DescricaoRegraValorIss { get; set; }

        [Column("DS_REGRA_VALOR_INSS")]
        public string DescricaoRegraValorInss { get; set; }

        /// <summary>
        /// The six CD_SITTRIBUTARIA_* codes are nullable ints, with matching DS_SITTRIBUTARIA_*
        /// text columns further down. Each of the twelve is set on its own, so a code and its text
        /// can disagree.
        /// </summary>
        [Column("CD_SITTRIBUTARIA_PIS_COFINS_ENTRADA")]
        public int? CodigoSittributariaPisCofinsEntrada { get; set; }

        [Column("CD_SITTRIBUTARIA_PIS_COFINS_SAIDA")]
        public int? CodigoSittributariaPisCofinsSaida { get; set; }

        [Column("CD_SITTRIBUTARIA_COFINS_ENTRADA")]
        public int? CodigoSittributariaCofinsEntrada { get; set; }

        [Column("CD_SITTRIBUTARIA_COFINS_SAIDA")]
        public int? CodigoSittributariaCofinsSaida { get; set; }

        [Column("CD_SITTRIBUTARIA_PIS_ENTRADA")]
        public int? CodigoSittributariaPisEntrada { get; set; }

        [Column("CD_SITTRIBUTARIA_PIS_SAIDA")]
        public int? CodigoSittributariaPisSaida { get; set; }

        /// <summary>
        /// These two SPED codes are strings, while their descriptions are separate string columns a
        /// few lines below.
        /// </summary>
        [Column("CD_TABELA_SPED_TIPO_CREDITO_PIS_COFINS")]
        public string CodigoTabelaSpedTipoCreditoPisCofins { get; set; }

        [Column("CD_TABELA_SPED_TIPO_DEBITO_PIS_COFINS")]
        public string CodigoTabelaSpedTipoDebitoPisCofins { get; set; }

        [Column("AL_PIS_DACON")]
        public decimal AliquotaPisDacon { get; set; } = decimal.Zero;

        [Column("AL_COFINS_DACON")]
        public decimal AliquotaCofinsDacon { get; set; } = decimal.Zero;

        [Column("CD_TIPO_APURACAO_DACON")]
        public int? CodigoTipoApuracaoDacon { get; set; }

        [Column("DS_SITTRIBUTARIA_PIS_COFINS_ENTRADA")]
        public string DescricaoSittributariaPisCofinsEntrada { get; set; }

        [Column("DS_SITTRIBUTARIA_PIS_COFINS_SAIDA")]
        public string DescricaoSittributariaPisCofinsSaida { get; set; }

        [Column("DS_SITTRIBUTARIA_COFINS_ENTRADA")]
        public string DescricaoSittributariaCofinsEntrada { get; set; }

        [Column("DS_SITTRIBUTARIA_COFINS_SAIDA")]
        public string DescricaoSittributariaCofinsSaida { get; set; }

        [Column("DS_SITTRIBUTARIA_PIS_ENTRADA")]
        public string DescricaoSittributariaPisEntrada { get; set; }

        [Column("DS_SITTRIBUTARIA_PIS_SAIDA")]
        public string DescricaoSittributariaPisSaida { get; set; }

        [Column("DS_TABELA_SPED_TIPO_CREDITO_PIS_COFINS")]
        public string DescricaoTabelaSpedTipoCreditoPisCofins { get; set; }

        [Column("DS_TABELA_SPED_TIPO_DEBITO_PIS_COFINS")]
        public string DescricaoTabelaSpedTipoDebitoPisCofins { get; set; }

        [Column("CD_MATERIAL_DACON")]
        public string CodigoMaterialDacon { get; set; }

        [Column("X_CALCULA_METRO_CUBICO")]
        public bool BoolCalculaMetroCubico { get; set; }

        [Column("DS_REGRA_VALOR_IRRF")]
        public string DescricaoRegraValorIrrf { get; set; }

        [Column("DS_REGRA_BASE_IRRF")]
        public string DescricaoRegraBaseIrrf { get; set; }

        [Column("X_CALCULA_METRO_QUADRADO")]
        public bool BoolCalculaMetroQuadrado { get; set; }

        [Column("NR_ALTURA_MINIMA")]
        public decimal NumeroAlturaMinima { get; set; } = decimal.Zero;

        [Column("NR_LARGURA_MINIMA")]
        public decimal NumeroLarguraMinima { get; set; } = decimal.Zero;

        [Column("NR_METRO_QUADRADO_MINIMO")]
        public decimal NumeroMetroQuadradoMinimo { get; set; } = decimal.Zero;

        /// <summary>
        /// Twelve nullable ints follow: six CD_CONTA_GERENCIAL_*_RETIDO and six
        /// CD_CENTRO_CUSTO_*_RETIDO, one of each for PIS, COFINS, IRRF, INSS, CSLL and ISS. Null
        /// means no value assigned, distinct from 0.
        /// </summary>
        [Column("CD_CONTA_GERENCIAL_PIS_RETIDO")]
        public int? CodigoContaGerencialPisRetido { get; set; }

        [Column("CD_CONTA_GERENCIAL_COFINS_RETIDO")]
        public int? CodigoContaGerencialCofinsRetido { get; set; }

        [Column("CD_CONTA_GERENCIAL_IRRF_RETIDO")]
        public int? CodigoContaGerencialIrrfRetido { get; set; }

        [Column("CD_CONTA_GERENCIAL_INSS_RETIDO")]
        public int? CodigoContaGerencialInssRetido { get; set; }

        [Column("CD_CONTA_GERENCIAL_CSLL_RETIDO")]
        public int? CodigoContaGerencialCsllRetido { get; set; }

        [Column("CD_CONTA_GERENCIAL_ISS_RETIDO")]
        public int? CodigoContaGerencialIssRetido { get; set; }

        [Column("CD_CENTRO_CUSTO_PIS_RETIDO")]
        public int? CodigoCentroCustoPisRetido { get; set; }

        [Column("CD_CENTRO_CUSTO_COFINS_RETIDO")]
        public int? CodigoCentroCustoCofinsRetido { get; set; }

        [Column("CD_CENTRO_CUSTO_IRRF_RETIDO")]
        public int? CodigoCentroCustoIrrfRetido { get; set; }

        [Column("CD_CENTRO_CUSTO_INSS_RETIDO")]
        public int? CodigoCentroCustoInssRetido { get; set; }

        [Column("CD_CENTRO_CUSTO_CSLL_RETIDO")]
        public int? CodigoCentroCustoCsllRetido { get; set; }

        [Column("CD_CENTRO_CUSTO_ISS_RETIDO")]
        public int? CodigoCentroCustoIssRetido { get; set; }

        [Column("DS_CLASSIFICACAO_CURVA_ABC")]
        public string DescricaoClassificacaoCurvaAbc { get; set; }

        [Column("NR_INDICE_CALCULO_QUANTIDADE_PESO")]
        public decimal NumeroIndiceCalculoQuantidadePeso { get; set; } = decimal.Zero;

        [Column("CD_CONTA_CONTABIL_SPED")]
        public int? CodigoContaContabilSped { get; set; }

        [Column("CD_REFERENCIA")]
        public string CodigoReferencia { get; set; }

        /// <summary>
        /// DataUltimaCompra and DataUltimaVenda are DateTime?, so they start null. This differs
        /// from DataCadastro and DataAtualizacao, which start at DateTime.MinValue.
        /// </summary>
        [Column("DT_ULTIMA_COMPRA")]
        public DateTime? DataUltimaCompra { get; set; }

        [Column("DT_ULTIMA_VENDA")]
        public DateTime? DataUltimaVenda { get; set; }

        [Column("AL_PIS_DACON_ENTRADA")]
        public decimal AliquotaPisDaconEntrada { get; set; } = decimal.Zero;

        [Column("AL_COFINS_DACON_ENTRADA")]
        public decimal AliquotaCofinsDaconEntrada { get; set; } = decimal.Zero;

        [Column("DS_ESTADO_PRODUTO")]
        public string DescricaoEstadoProduto { get; set; }

        [Column("CD_TIPO_GARANTIA")]
        public int? CodigoTipoGarantia { get; set; }

        [Column("X_LEMBRETE_VENDA_OBS")]
        public bool BoolLembreteVendaObs { get; set; }

        [Column("DS_TIPO_GARANTIA")]
        public string DescricaoTipoGarantia { get; set; }

        /// <summary>
        /// Four independent decimal limits, split by PJ/PF and by "sem licença", all starting at
        /// zero. The class applies none of them.
        /// </summary>
        [Column("NR_LIMITE_VENDA_PJ")]
        public decimal NumeroLimiteVendaPj { get; set; } = decimal.Zero;

        [Column("NR_LIMITE_VENDA_PF")]
        public decimal NumeroLimiteVendaPf { get; set; } = decimal.Zero;

        [Column("NR_LIMITE_VENDA_PJ_SEM_LICENCA")]
        public decimal NumeroLimiteVendaPjSemLicenca { get; set; } = decimal.Zero;

        [Column("NR_LIMITE_VENDA_PF_SEM_LICENCA")]
        public decimal NumeroLimiteVendaPfSemLicenca { get; set; } = decimal.Zero;

        [Column("X_ATUALIZA_CUSTO_MATERIA_PRIMA_OS")]
        public bool BoolAtualizaCustoMateriaPrimaOs { get; set; }

        /// <summary>
        /// An int, unlike the two NR_INDICADOR_* bools above, so it can carry more than two values.
        /// </summary>
        [Column("NR_INDICADOR_PROPRIEDADE")]
        public int NumeroIndicadorPropriedade { get; set; }

        /// <summary>
        /// Text column, as with the other DS_REGRA_* members; it is not parsed here.
        /// </summary>
        [Column("DS_REGRA_CUSTO_FINAL")]
        public string DescricaoRegraCustoFinal { get; set; }

        [Column("PR_CUSTO_ALOCADO_MARKUP")]
        public decimal PorcentagemCustoAlocadoMarkup { get; set; } = decimal.Zero;

        [Column("PR_DESPESA_ALOCADA_MARKUP")]
        public decimal PorcentagemDespesaAlocadaMarkup { get; set; } = decimal.Zero;

        [Column("NR_ALIQUOTA_TRIBUTOS_NF")]
        public decimal NumeroAliquotaTributosNf { get; set; } = decimal.Zero;

        [Column("NR_ALIQUOTA_TRIBUTOS_NF_IMPORTACAO")]
        public decimal NumeroAliquotaTributosNfImportacao { get; set; } = decimal.Zero;

        [Column("CD_NBS")]
        public string CodigoNbs { get; set; }

        [Column("DS_REGRA_VALOR_COFINS_RETIDO")]
        public string DescricaoRegraValorCofinsRetido { get; set; }

        [Column("DS_REGRA_VALOR_PIS_RETIDO")]
        public string DescricaoRegraValorPisRetido { get; set; }

        [Column("DS_REGRA_VALOR_ISS_RETIDO")]
        public string DescricaoRegraValorIssRetido { get; set; }

        [Column("DS_COR")]
        public string DescricaoCor { get; set; }

        [Column("DS_TAMANHO")]
        public string DescricaoTamanho { get; set; }

        /// <summary>
        /// Like DataCadastro, this starts at DateTime.MinValue, not null.
        /// </summary>
        [Column("DT_ATUALIZACAO_PESQUISA")]
        public DateTime DataAtualizacaoPesquisa { get; set; } = new DateTime();

        /// <summary>
        /// Nullable, unlike CodigoUnidade, which is a plain int. The two unit-index descriptions
        /// below are stored separately and default to null.
        /// </summary>
        [Column("CD_UNIDADE_INDICE")]
        public int? CodigoUnidadeIndice { get; set; }

        [Column("DS_UNIDADE_INDICE")]
        public string DescricaoUnidadeIndice { get; set; }

        [Column("DS_ABREVIATURA_UNIDADE_INDICE")]
        public string DescricaoAbreviaturaUnidadeIndice { get; set; }

        [Column("CD_ENTIDADE_PROPRIEDADE")]
        public int? CodigoEntidadePropriedade { get; set; }

        [Column("DS_ENTIDADE_PROPRIEDADE")]
        public string DescricaoEntidadePropriedade { get; set; }

        [Column("DS_REGRA_VALOR_INSS_RETIDO")]
        public string DescricaoRegraValorInssRetido { get; set; }

        [Column("DS_REGRA_VALOR_IRRF_RETIDO")]
        public string DescricaoRegraValorIrrfRetido { get; set; }


        /// <summary>
        /// The quantity-based rates default to zero and have no link in this class to the
        /// percentage rates declared above.
        /// </summary>
        [Column("NR_QUANTIDADE_UNITARIA")]
        public decimal NumeroQuantidadeUnitaria { get; set; } = decimal.Zero;

        [Column("AL_PIS_QUANTIDADE")]
        public decimal AliquotaPisQuantidade { get; set; } = decimal.Zero;

        [Column("AL_COFINS_QUANTIDADE")]
        public decimal AliquotaCofinsQuantidade { get; set; } = decimal.Zero;

        [Column("AL_IPI_QUANTIDADE")]
        public decimal AliquotaIpiQuantidade { get; set; } = decimal.Zero;

        /// <summary>
        /// The explicit false matches the default for bool, so it changes nothing about a new
        /// instance. The same holds for the other "= false" flags below.
        /// </summary>
        [Column("X_GERA_COMISSAO")]
        public bool BoolGeraComissao { get; set; } = false;

        /// <summary>
        /// Four bool? flags that, like BoolExibirObservacaoRenasem, can be true, false or null.
        /// </summary>
        [Column("X_IPI_BICMS_DUF")]
        public bool? BoolIpiBicmsDuf { get; set; }

        [Column("X_IPI_BICMSST_DUF")]
        public bool? BoolIpiBicmsstDuf { get; set; }

        [Column("X_IPI_BICMS_FUF")]
        public bool? BoolIpiBicmsFuf { get; set; }

        [Column("X_IPI_BICMSST_FUF")]
        public bool? BoolIpiBicmsstFuf { get; set; }

        /// <summary>
        /// Non-nullable int, separate from the string CodigoFilialMaterial near the top.
        /// </summary>
        [Column("CD_FILIAL")]
        public int CodigoFilial { get; set; }

        /// <summary>
        /// The average cost is mapped as decimal like every other monetary value, so a fractional
        /// part in the column is kept; 12.75 is held in this property as is.
        /// </summary>
        [Column("VL_CUSTO_MEDIO")]
        public decimal ValorCustoMedio { get; set; } = decimal.Zero;

        [Column("CD_ATIVIDADE_FEDERAL")]
        public int? CodigoAtividadeFederal { get; set; }

        [Column("DS_ATIVIDADE_FEDERAL")]
        public string DescricaoAtividadeFederal { get; set; }

        [Column("X_EXIBIR_RELATORIO_INVENTARIO")]
        public bool BoolExibirRelatorioInventario { get; set; } = false;

        [Column("DT_ATUALIZACAO_VL_VENDA")]
        public DateTime? DataAtualizacaoVlVenda { get; set; }

        [Column("NR_INDICE_VOLUME")]
        public decimal NumeroIndiceVolume { get; set; } = decimal.Zero;

        [Column("X_CALCULA_METRO_LINEAR")]
        public bool BoolCalculaMetroLinear { get; set; } = false;

        [Column("NR_FREQUENCIA_MANUTENCAO")]
        public decimal NumeroFrequenciaManutencao { get; set; } = decimal.Zero;

        [Column("CD_SITTRIBUTARIA_PIS_MATERIAL")]
        public int? CodigoSittributariaPisMaterial { get; set; }

        [Column("CD_SITTRIBUTARIA_COFINS_MATERIAL")]
        public int? CodigoSittributariaCofinsMaterial { get; set; }

        [Column("DS_SITTRIBUTARIA_PIS_MATERIAL")]
        public string DescricaoSittributariaPisMaterial { get; set; }

        [Column("DS_SITTRIBUTARIA_COFINS_MATERIAL")]
        public string DescricaoSittributariaCofinsMaterial { get; set; }

        /// <summary>
        /// The DS_MD5_* columns are plain strings. Assigning ValorVenda, AliquotaIss or any other
        /// property here never recomputes them, so they match only whatever was last loaded or
        /// assigned.
        /// </summary>
        [Column("DS_MD5_CD_MATERIAL")]
        public string CodigoDsMd5Material { get; set; }

        [Column("DS_MD5_DS_MATERIAL")]
        public string DescricaoMd5Material { get; set; }

        [Column("DS_MD5_AL_ICMS")]
        public string DescricaoMd5AlIcms { get; set; }

        [Column("DS_MD5_VL_VENDA")]
        public string DescricaoMd5VlVenda { get; set; }

        [Column("DS_MD5_NR_SITTRIBUTARIA_ECF")]
        public string NumeroDsMd5SittributariaEcf { get; set; }

        [Column("DS_MD5_AL_ISS")]
        public string DescricaoMd5AlIss { get; set; }

        /// <summary>
        /// decimal?: a conversion using it, such as 10m * NumeroFatorConversao, gives null while it
        /// is unset. ValorFatorConversaoUnidadeTributavel below behaves the same way.
        /// </summary>
        [Column("NR_FATOR_CONVERSAO")]
        public decimal? NumeroFatorConversao { get; set; }

        /// <summary>
        /// Typed bool despite the Valor prefix; it starts false.
        /// </summary>
        [Column("X_VL_VENDA_EDITADO_MARKUP")]
        public bool ValorXVendaEditadoMarkup { get; set; } = false;

        [Column("DS_REGRA_BASE_CALCULO_CSLL")]
        public string DescricaoRegraBaseCalculoCsll { get; set; }

        [Column("DS_REGRA_VALOR_CSLL")]
        public string DescricaoRegraValorCsll { get; set; }

        [Column("DS_REGRA_VALOR_CSLL_RETIDO")]
        public string DescricaoRegraValorCsllRetido { get; set; }

        [Column("VL_PIS_COFINS_CSLL_RETIDO")]
        public decimal ValorPisCofinsCsllRetido { get; set; } = decimal.Zero;

        [Column("CD_CEST")]
        public string CodigoCest { get; set; }

        [Column("DS_NCM")]
        public string DescricaoNcm { get; set; }

        [Column("X_CONTROLE_ESTOQUE_LOTE")]
        public bool BoolControleEstoqueLote { get; set; }

        [Column("X_CALCULA_FCP")]
        public bool BoolCalculaFcp { get; set; }

        /// <summary>
        /// bool? with three states. BoolSubgrupoativo below is a plain bool and cannot be null.
        /// </summary>
        [Column("X_INTEIRA")]
        public bool? BoolInteira { get; set; }

        [Column("X_SUBGRUPOATIVO")]
        public bool BoolSubgrupoativo { get; set; }

        [Column("DS_CODBARRA")]
        public string DescricaoCodbarra { get; set; }

        [Column("VL_FATOR_CONVERSAO_UNIDADE_TRIBUTAVEL")]
        public decimal? ValorFatorConversaoUnidadeTributavel { get; set; }

        /// <summary>
        /// Non-nullable int with default 0, so a NULL in the column cannot be represented.
        /// </summary>
        [Column("NR_SELOS_IPI")]
        public int NumeroSelosIpi { get; set; }

        [Column("X_ATIVAR_RASTREABILIDADE")]
        public bool BoolAtivarRastreabilidade { get; set; } = false;

        [Column("CD_AGREGACAO")]
        public string CodigoAgregacao { get; set; }

        [Column("X_VALIDA_FLEX")]
        public bool BoolValidaFlex { get; set; } = false;

        [Column("CD_PLANO_CONTA_RECEITA_EFD")]
        public int? CodigoPlanoContaReceitaEfd { get; set; }

        [Column("DS_PLANO_CONTA_RECEITA_EFD")]
        public string DescricaoPlanoContaReceitaEfd { get; set; }

        [Column("CD_PLANO_CONTA_DESPESA_EFD")]
        public int? CodigoPlanoContaDespesaEfd { get; set; }

        [Column("DS_PLANO_CONTA_DESPESA_EFD")]
        public string DescricaoPlanoContaDespesaEfd { get; set; }

        [Column("X_CALCULA_FCP_ST")]
        public bool BoolCalculaFcpSt { get; set; } = false;

        /// <summary>
        /// byte holds 0 to 255. byte.MinValue is 0, and in an unchecked context an int cast such as
        /// (byte)256 wraps to 0, so wider values must be range-checked before assignment.
        /// </summary>
        [Column("NR_TIPO_ASSINATURA")]
        public byte NumeroTipoAssinatura { get; set; } = byte.MinValue;

        [Column("NR_TIPO_UTILIZACAO")]
        public byte NumeroTipoUtilizacao { get; set; } = byte.MinValue;

        [Column("CD_CLASSIFICACAO_ITEM")]
        public int? CodigoClassificacaoItem { get; set; }

        [Column("DS_CLASSIFICACAO_ITEM")]
        public string DescricaoClassificacaoItem { get; set; }

        /// <summary>
        /// The column binding comes only from the attribute string. Renaming this property leaves
        /// CLASS_OBS_ITEM mapped, though LINQ queries that name the property must follow the
        /// rename.
        /// </summary>
        [Column("CLASS_OBS_ITEM")]
        public string _DefinirNomeManualmente_ { get; set; }

        /// <summary>
        /// byte? keeps the 0 to 255 range of the byte columns above and adds null.
        /// </summary>
        [Column("NR_AFRETAMENTO_CTE")]
        public byte? NumeroAfretamentoCte { get; set; }

        [Column("NR_AREA_ATENDIDA")]
        public decimal? NumeroAreaAtendida { get; set; }

        /// <summary>
        /// These three NR_* members are non-nullable ints that start at 0.
        /// </summary>
        [Column("NR_TIPO_PRODUTO_LOJA_FRANCA")]
        public int NumeroTipoProdutoLojaFranca { get; set; }

        [Column("X_VALOR_ISS_RETIDO")]
        public bool BoolValorIssRetido { get; set; } = false;

        [Column("NR_ORIGEM_MERCADORIA_LOJA_FRANCA")]
        public int NumeroOrigemMercadoriaLojaFranca { get; set; }

        [Column("NR_SELECAO_CLASSIFICACAO_SIPROQUIM")]
        public int NumeroSelecaoClassificacaoSiproquim { get; set; }

        [Column("CD_TPN")]
        public int? CodigoTpn { get; set; }

        [Column("DS_TPN")]
        public string DescricaoTpn { get; set; }

        /// <summary>
        /// A plain int, while CodigoCalibre below is nullable, so only the calibre can hold null.
        /// </summary>
        [Column("CD_CONTROLE_ARMAMENTO")]
        public int CodigoControleArmamento { get; set; }

        [Column("DS_CODIGO_ANVISA")]
        public string DescricaoCodigoAnvisa { get; set; }

        [Column("VL_MPC_ANVISA")]
        public decimal ValorMpcAnvisa { get; set; } = decimal.Zero;

        [Column("CD_CALIBRE")]
        public int? CodigoCalibre { get; set; }

        [Column("DS_CALIBRE")]
        public string DescricaoCalibre { get; set; }

        /// <summary>
        /// The flag and the two nullable percentages below are independent. A true flag with null
        /// percentages, or the reverse, is not prevented here.
        /// </summary>
        [Column("X_RETEM_PIS_COFINS")]
        public bool BoolRetemPisCofins { get; set; } = false;

        [Column("NR_PERCENTUAL_RET_PIS")]
        public decimal? NumeroPercentualRetPis { get; set; }

        [Column("NR_PERCENTUAL_RET_COFINS")]
        public decimal? NumeroPercentualRetCofins { get; set; }

        /// <summary>
        /// Unlike the earlier strings, which start null, the strings from here to the end start as
        /// string.Empty. A new instance therefore has DescricaoMarca == null but DescricaoMaterial
        /// == "", and null checks must allow for both.
        /// </summary>
        [Column("CD_TIPO_ITEM")]
        public string CodigoTipoItem { get; set; } = string.Empty;

        /// <summary>
        /// DS_MATERIAL, DS_MATERIAL_NF and DS_MATERIAL_PDV are three separate columns. Changing one
        /// never changes the others.
        /// </summary>
        [Column("DS_MATERIAL")]
        public string DescricaoMaterial { get; set; } = string.Empty;

        [Column("DS_MATERIAL_NF")]
        public string DescricaoMaterialNf { get; set; } = string.Empty;

        [Column("DS_SUBGRUPO")]
        public string DescricaoSubgrupo { get; set; } = string.Empty;

        [Column("DS_GRUPO")]
        public string DescricaoGrupo { get; set; } = string.Empty;

        [Column("DS_TIPOITEM")]
        public string DescricaoTipoitem { get; set; } = string.Empty;

        [Column("DS_LOGIN")]
        public string DescricaoLogin { get; set; } = string.Empty;

        [Column("DS_LOGINAT")]
        public string DescricaoLoginat { get; set; } = string.Empty;

        /// <summary>
        /// Held as text. Its DS_MD5_* counterpart above is not updated when this changes.
        /// </summary>
        [Column("NR_SITTRIBUTARIA_ECF")]
        public string NumeroSittributariaEcf { get; set; } = string.Empty;

        /// <summary>
        /// These _EXTENSO columns are strings set on their own. BoolAtivo and
        /// BoolExibirObservacaoRenasem can hold any value alongside them, since the class never
        /// converts between them.
        /// </summary>
        [Column("X_EXIBIR_OBSERVACAO_RENASEM_EXTENSO")]
        public string BoolExibirObservacaoRenasemExtenso { get; set; } = string.Empty;

        [Column("X_ATIVO_EXTENSO")]
        public string BoolAtivoExtenso { get; set; } = string.Empty;

        [Column("DS_MATERIAL_PDV")]
        public string DescricaoMaterialPdv { get; set; } = string.Empty;
    }
}
