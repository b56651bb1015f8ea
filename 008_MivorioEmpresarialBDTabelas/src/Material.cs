/*
 * Maps one row of the TBL_MATERIAIS table, a material or service record with its tax rates,
 * account and cost-centre links, stock figures, prices and flags, onto a LinqToDB entity class.
 * Each persisted property carries a Column attribute naming its column, and Codigo is the primary
 * key that identifies the row on update and delete. The class has no methods; its state is only
 * the property values, which LinqToDB fills when reading and sends back when inserting or
 * updating. The association properties at the end join this row to brand, model, warranty type,
 * unit, subgroup and two Cme rows, and to lists of promotions, categories and price-table items,
 * and are filled only when a query asks for them.
 */
using System;
using System.Collections.Generic;
using LinqToDB.Mapping;
using Mivorio.Empresarial.BD.Tabelas.Armamento;
using Mivorio.Empresarial.BD.Tabelas.Estoque;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros;
using Mivorio.Empresarial.BD.Tabelas.Estoque.TabelaPreco;

namespace Mivorio.Empresarial.BD.Tabelas
{
    /// <summary>
    /// The Table attribute binds the class to TBL_MATERIAIS, so LinqToDB builds its SELECT, INSERT
    /// and UPDATE statements from the Column attributes below. Renaming a C# property is harmless
    /// while its Column name stays the same, but editing a Name string points that property at a
    /// different column.
    /// </summary>
    [Table(Name = "TBL_MATERIAIS")]
    public class Material : TabelaBase
    {
        /// <summary>
        /// Codigo is the only member marked IsPrimaryKey, so an entity Update or Delete builds its
        /// WHERE clause from this value alone. Changing Codigo on a loaded object and then updating
        /// targets the row with the new key, not the row first read. The three list associations
        /// below also match child rows where their CodigoMaterial equals this value.
        /// </summary>
        [Column(Name = "CD_MATERIAL", IsPrimaryKey = true)]
        public int Codigo { get; set; }
        /// <summary>
        /// The AL_ rate columns are non-nullable decimal. A new Material therefore writes 0 for any
        /// rate it is not given, and decimal keeps a rate such as 1.65 exact rather than
        /// approximating it as double would.
        /// </summary>
        [Column(Name = "AL_COFINS_DACON")]
        public decimal AliquotaCofinsDacon { get; set; }
        [Column(Name = "AL_COFINS_DACON_ENTRADA")]
        public decimal AliquotaCofinsDaconEntrada { get; set; }
        [Column(Name = "AL_COFINS_QUANTIDADE")]
        public decimal AliquotaCofinsQuantidade { get; set; }
        [Column(Name = "AL_FUNRURAL")]
        public decimal AliquotaFunrual { get; set; }
        [Column(Name = "AL_ICMS_DENTRO_UF")]
        public decimal AliquotaIcmsDentroUf { get; set; }
        [Column(Name = "AL_IPI")]
        public decimal AliquotaIpi { get; set; }
        [Column(Name = "AL_IPI_QUANTIDADE")]
        public decimal AliquotaIpiQuantidade { get; set; }
        [Column(Name = "AL_ISS")]
        public decimal AliquotaIss { get; set; }
        [Column(Name = "AL_PIS_DACON")]
        public decimal AliquotaPisDacon { get; set; }
        [Column(Name = "AL_PIS_DACON_ENTRADA")]
        public decimal AliquotaPisDaconEntrada { get; set; }
        [Column(Name = "AL_PIS_QUANTIDADE")]
        public decimal AliquotaPisQuantidade { get; set; }
        /// <summary>
        /// This code is kept as text, so leading zeros or letters in the stored value survive a
        /// round trip, and query filters on it compare strings, not numbers.
        /// </summary>
        [Column(Name = "CD_AGREGACAO")]
        public string CodigoAgregacao { get; set; }
        /// <summary>
        /// The int? CD_ columns hold optional references. A null is written as SQL NULL, which a
        /// plain int could not express, because an unset int property is written as 0.
        /// </summary>
        [Column(Name = "CD_ATIVIDADE_FEDERAL")]
        public int? CodigoAtividadeFederal { get; set; }
        [Column(Name = "CD_CENTRO_CUSTO_COFINS_RETIDO")]
        public int? CodigoCentroCustoCofinsRetido { get; set; }
        [Column(Name = "CD_CENTRO_CUSTO_CSLL_RETIDO")]
        public int? CodigoCentroCustoCsllRetido { get; set; }
        [Column(Name = "CD_CENTRO_CUSTO_ENTRADA")]
        public int? CodigoCentroCustoEntrada { get; set; }
        [Column(Name = "CD_CENTRO_CUSTO_INSS_RETIDO")]
        public int? CodigoCentroCustoInss { get; set; }
        [Column(Name = "CD_CENTRO_CUSTO_IRRF_RETIDO")]
        public int? CodigoCentroCustoIrrfRetido { get; set; }
        [Column(Name = "CD_CENTRO_CUSTO_ISS_RETIDO")]
        public int? CodigoCentroCustoIssRetido { get; set; }
        [Column(Name = "CD_CENTRO_CUSTO_PIS_RETIDO")]
        public int? CodigoCentroCustoPisRetido { get; set; }
        [Column(Name = "CD_CENTRO_CUSTO_SAIDA")]
        public int? CodigoCentroCustoSaida { get; set; }
        [Column(Name = "CD_CEST")]
        public string CodigoCest { get; set; }
        [Column(Name = "CD_CLASSIFICACAO")]
        public int? CodigoClassificacao { get; set; }
        [Column(Name = "CD_CLASSIFICACAO_ITEM")]
        public int? CodigoClassificacaoItem { get; set; }    
        /// <summary>
        /// CD_CODBARRA here and DS_CODBARRA further down are two separate columns with their own
        /// properties; setting one leaves the other unchanged.
        /// </summary>
        [Column(Name = "CD_CODBARRA")]     
        public string CodigoCodigoBarra { get; set; }
        [Column(Name = "CD_CODFISCAL")]
        public int? CodigoCodigoFiscal { get; set; }
        [Column(Name = "CD_CONTA_CONTABIL_DESPESA")]
        public int? CodigoContaContabilDespesa { get; set; }
        [Column(Name = "CD_CONTA_CONTABIL_SPED")]
        public int? CodigoContaContabilSped { get; set; }
        [Column(Name = "CD_CONTA_CTB")]
        public int? CodigoContaCtb { get; set; }
        [Column(Name = "CD_CONTA_CTB_APRAZO")]
        public int? CodigoContaCtbAprazo { get; set; }
        [Column(Name = "CD_CONTA_GERENCIAL_COFINS_RETIDO")]
        public int? CodigoContaGerencialCofinsRetido { get; set; }
        [Column(Name = "CD_CONTA_GERENCIAL_CSLL_RETIDO")]
        public int? CodigoContaGerencialCsllRetido { get; set; }
        [Column(Name = "CD_CONTA_GERENCIAL_ENTRADA")]
        public int? CodigoContaGerencialEntrada { get; set; }
        [Column(Name = "CD_CONTA_GERENCIAL_INSS_RETIDO")]
        public int? CodigoContaGerencialInssRetido { get; set; }
        /// <summary>
        /// Unlike the neighbouring account codes, this one is a plain int. It is therefore written
        /// with a value on every insert, 0 when the caller never sets it.
        /// </summary>
        [Column(Name = "CD_CONTA_GERENCIAL_IRRF_RETIDO")]
        public int CodigoContaGerencialIrrfRetido { get; set; }
        [Column(Name = "CD_CONTA_GERENCIAL_ISS_RETIDO")]
        public int? CodigoContaGerencialIssRetido { get; set; }
        [Column(Name = "CD_CONTA_GERENCIAL_PIS_RETIDO")]
        public int? CodigoContaGerencialPisRetido { get; set; }
        [Column(Name = "CD_CONTA_GERENCIAL_SAIDA")]
        public int? CodigoContaGerencialSaida { get; set; }
        [Column(Name = "CD_ENTIDADE_PROPRIEDADE")]
        public int? CodigoEntidadePropriedade { get; set; }
        /// <summary>
        /// CodigoEx through CodigoInteligente are stored as strings and passed through unchanged.
        /// Any formatting, such as dots in a code, stays as the caller wrote it.
        /// </summary>
        [Column(Name = "CD_EX")]
        public string CodigoEx { get; set; }
        [Column(Name = "CD_FILIAL_MATERIAL")]
        public string CodigoFilialMaterial { get; set; }
        [Column(Name = "CD_FINAME")]
        public string CodigoFiname { get; set; }
        [Column(Name = "CD_FORMA")]
        public int? CodigoForma { get; set; }
        [Column(Name = "CD_FORNECEDOR")]
        public int? CodigoFornecedor { get; set; }
        [Column(Name = "CD_GENERO")]
        public string CodigoGenero { get; set; }
        [Column(Name = "CD_GRADE_TRIBUTARIA")]
        public int? CodigoGradeTributaria { get; set; }
        [Column(Name = "CD_HISTORICO_DESPESA")]
        public int? CodigoHistoricoDespesa { get; set; }
        [Column(Name = "CD_IDENTIFICACAO")]
        public string CodigoIdentificacao { get; set; }
        [Column(Name = "CD_IMPORTACAO")]
        public string CodigoImportacao { get; set; }
        [Column(Name = "CD_INTELIGENTE")]
        public string CodigoInteligente { get; set; }
        [Column(Name = "CD_LISTA_SERVICO")]
        public int? CodigoListaServico { get; set; }
        [Column(Name = "CD_LOCALIZACAO_ESTOQUE_CADASTRO")]
        public int? CodigoLocalizacaoEstoqueCadastro { get; set; }
        /// <summary>
        /// CodigoMarca also serves as ThisKey for the MateriaisMarcas association. When it is null,
        /// that association has no row to match and stays null.
        /// </summary>
        [Column(Name = "CD_MARCA")]
        public int? CodigoMarca { get; set; }
        [Column(Name = "CD_MATERIAL_DACON")]
        public string CodigoMaterialDacon { get; set; }       
        [Column(Name = "CD_MATERIAL_FRACIONADO")]
        public int? CodigoMaterialFracionado { get; set; }
        [Column(Name = "CD_MEDIDA")]
        public int? CodigoMedida { get; set; }
        /// <summary>
        /// CodigoModelo is the join key for MateriaisModelos, matched against the child's own
        /// CodigoModelo.
        /// </summary>
        [Column(Name = "CD_MODELO")]
        public int? CodigoModelo { get; set; }
        [Column(Name = "CD_MUNICIPIO_SERVICO")]
        public int? CodigoMunicipioServico { get; set; }
        [Column(Name = "CD_NBS")]
        public string CodigoNbs { get; set; }
        [Column(Name = "CD_NCM")]
        public string CodigoNcm { get; set; }
        /// <summary>
        /// CodigoOrigem is a plain int, so each row written from this class carries an origin
        /// value, 0 when unset.
        /// </summary>
        [Column(Name = "CD_ORIGEM")]
        public int CodigoOrigem { get; set; }
        [Column(Name = "CD_PLANO_CONTA_DESPESA_EFD")]
        public int? CodigoPlanoContaDespesaEfd { get; set; }
        [Column(Name = "CD_PLANO_CONTA_RECEITA_EFD")]
        public int? CodigoPlanoContaReceitaEfd { get; set; }
        [Column(Name = "CD_REFERENCIA")]
        public string CodigoRefencia { get; set; }
        /// <summary>
        /// A plain int, so inserts without an explicit value store 0 rather than NULL.
        /// </summary>
        [Column(Name = "CD_SERVICO_ANTIGO")]
        public int CodigoServicoAntigo { get; set; }
        /// <summary>
        /// The situation codes come in entrada, material and saida columns for COFINS, for
        /// PIS/COFINS and for PIS, nine in all. Each is nullable and independent, so setting one
        /// never changes another.
        /// </summary>
        [Column(Name = "CD_SITTRIBUTARIA_COFINS_ENTRADA")]
        public int? CodigoSituacaoTributariaCofinsEntrada { get; set; }
        [Column(Name = "CD_SITTRIBUTARIA_COFINS_MATERIAL")]
        public int? CodigoSituacaoTributariaCofinsMaterial { get; set; }
        [Column(Name = "CD_SITTRIBUTARIA_COFINS_SAIDA")]
        public int? CodigoSituacaoTributariaCofinsSaida { get; set; }
        [Column(Name = "CD_SITTRIBUTARIA_PIS_COFINS_ENTRADA")]
        public int? CodigoSituacaoTributariaPisCofinsEntrada { get; set; }
        [Column(Name = "CD_SITTRIBUTARIA_PIS_COFINS_MATERIAL")]
        public int? CodigoSituacaoTributariaPisCofinsMaterial { get; set; }
        [Column(Name = "CD_SITTRIBUTARIA_PIS_COFINS_SAIDA")]
        public int? CodigoSituacaoTributariaPisCofinsSaida { get; set; }
        [Column(Name = "CD_SITTRIBUTARIA_PIS_ENTRADA")]
        public int? CodigoSituacaoTributariaPisEntrada { get; set; }
        [Column(Name = "CD_SITTRIBUTARIA_PIS_MATERIAL")]
        public int? CodigoSituacaoTributariaPisMaterial { get; set; }
        [Column(Name = "CD_SITTRIBUTARIA_PIS_SAIDA")]
        public int? CodigoSituacaoTributariaPisSaida { get; set; }
        /// <summary>
        /// CodigoSubGrupo is a plain int and is the key for the SubGrupo association. A new object
        /// left at 0 links to a subgroup row whose Codigo is 0, if such a row exists.
        /// </summary>
        [Column(Name = "CD_SUBGRUPO")]
        public int CodigoSubGrupo { get; set; }
        [Column(Name = "CD_TABELA_SPED_TIPO_CREDITO_PIS_COFINS")]
        public string CodigoTabelaSpedtipoCreditoPisCofins { get; set; }
        [Column(Name = "CD_TABELA_SPED_TIPO_DEBITO_PIS_COFINS")]
        public string CodigoTabelaSpedtipoDeditoPisCofins { get; set; }
        [Column(Name = "CD_TIPO")]
        public int? CodigoTipo { get; set; }
        [Column(Name = "CD_TIPO_APURACAO_DACON")]     
        public int? CodigoTipoApuracaoDacon { get; set; }
        [Column(Name = "CD_TIPO_EMBALAGEM")]
        public int? CodigoTipoEmbalagem { get; set; }
        /// <summary>
        /// CodigoTipoGarantia is the join key for MateriaisTiposGarantias; null leaves that
        /// association empty.
        /// </summary>
        [Column(Name = "CD_TIPO_GARANTIA")]
        public int? CodigoTipoGarantia { get; set; }
        [Column(Name = "CD_TIPO_ITEM")]
        public string CodigoTipoItem { get; set; }
        /// <summary>
        /// CodigoUnidade is a plain int and the key for MaterialUnidade, matched against the unit's
        /// Codigo.
        /// </summary>
        [Column(Name = "CD_UNIDADE")]
        public int CodigoUnidade { get; set; }
        [Column(Name = "CD_UNIDADE_INDICE")]
        public int? CodigoUnidadeIndice { get; set; }
        /// <summary>
        /// The property maps a DS_ text column despite its Codigo prefix; the value is read and
        /// written as free text.
        /// </summary>
        [Column(Name = "DS_CLASSIFICACAO_CURVA_ABC")]
        public string CodigoClassificacaoCurvaAbc { get; set; }
        /// <summary>
        /// This is the DS_CODBARRA text column, distinct from CodigoCodigoBarra above.
        /// </summary>
        [Column(Name = "DS_CODBARRA")]
        public string CodigoDeBarra { get; set; }
        [Column(Name = "DS_CODIGO_TRIBUTACAO_NFSE")]
        public string CodigoTributacaoNfse { get; set; }
        [Column(Name = "DS_COR")]
        public string Cor { get; set; }
        [Column(Name = "DS_ESTADO_PRODUTO")]
        public string EstadoProduto { get; set; }
        [Column(Name = "DS_LOCALIZACAO_ESTOQUE")]
        public string LocalizacaoEstoque { get; set; }
        [Column(Name = "DS_MATERIAL")]
        public string Descricao { get; set; }
        [Column(Name = "DS_MATERIAL_NF")]
        public string DescricaoNf { get; set; }
        /// <summary>
        /// The DS_MD5_ columns are plain strings. This class does not derive them from any other
        /// property, so changing a rate, the description or the sale value here leaves each of them
        /// exactly as loaded.
        /// </summary>
        [Column(Name = "DS_MD5_AL_ICMS")]
        public string Md5AliquotaIcms { get; set; }
        [Column(Name = "DS_MD5_AL_ISS")]
        public string Md5AliquotaIss { get; set; }
        [Column(Name = "DS_MD5_CD_MATERIAL")]
        public string Md5CodigoMaterial { get; set; }
        [Column(Name = "DS_MD5_DS_MATERIAL")]
        public string Md5DescricaoMateiral { get; set; }
        [Column(Name = "DS_MD5_NR_SITTRIBUTARIA_ECF")]
        public string Md5SituacaoTributariaEcf { get; set; }
        [Column(Name = "DS_MD5_VL_VENDA")]
        public string Md5ValorVenda { get; set; }
        [Column(Name = "DS_OBS")]
        public string Observacao { get; set; }
        [Column(Name = "DS_OBSNF")]
        public string ObservacaoNf { get; set; }
        /// <summary>
        /// The DS_REGRA_ columns are stored as opaque text. This class neither parses nor evaluates
        /// them, so any rule syntax is interpreted only by whoever reads them.
        /// </summary>
        [Column(Name = "DS_REGRA_BASE_CALCULO_CSLL")]
        public string RegraBaseCalculoCsll { get; set; }
        [Column(Name = "DS_REGRA_BASE_INSS")]
        public string RegraBaseINss { get; set; }
        [Column(Name = "DS_REGRA_BASE_IRRF")]
        public string RegraBaseIrrf { get; set; }
        [Column(Name = "DS_REGRA_BASE_ISS")]
        public string RegraBaseIss { get; set; }
        [Column(Name = "DS_REGRA_CUSTO_FINAL")]
        public string RegraCustoFinal { get; set; }
        [Column(Name = "DS_REGRA_OBS_IMPOSTOS_SERVICOS")]
        public string RegraObservacaoImpostoSericos { get; set; }
        [Column(Name = "DS_REGRA_VALOR_COFINS_RETIDO")]
        public string RegraValorCofinsRetido { get; set; }
        [Column(Name = "DS_REGRA_VALOR_CSLL")]
        public string RegraValorCsll { get; set; }
        [Column(Name = "DS_REGRA_VALOR_CSLL_RETIDO")]
        public string RegraValorCsslRetido { get; set; }
        [Column(Name = "DS_REGRA_VALOR_INSS")]
        public string RegraValorInss { get; set; }
        [Column(Name = "DS_REGRA_VALOR_INSS_RETIDO")]
        public string RegraValorInssRetido { get; set; }
        [Column(Name = "DS_REGRA_VALOR_IRRF")]
        public string RegraValorIrrf { get; set; }
        [Column(Name = "DS_REGRA_VALOR_IRRF_RETIDO")]
        public string RegraValorIrrfRetido { get; set; }
        [Column(Name = "DS_REGRA_VALOR_ISS")]
        public string RegraValorIss { get; set; }
        [Column(Name = "DS_REGRA_VALOR_ISS_RETIDO")]
        public string RegraValorIssRetido { get; set; }
        [Column(Name = "DS_REGRA_VALOR_PIS_RETIDO")]
        public string RegraValorPisRetido { get; set; }
        [Column(Name = "DS_TAMANHO")]       
        public string Tamanho { get; set; }
        [Column(Name = "DS_UF_CERTIFICADO")]
        public string UfCertificado { get; set; }
        /// <summary>
        /// Both dates are nullable, so a material never bought or sold can hold null instead of
        /// DateTime.MinValue.
        /// </summary>
        [Column(Name = "DT_ULTIMA_COMPRA")]
        public DateTime? DataUltimaCompra { get; set; }
        [Column(Name = "DT_ULTIMA_VENDA")]
        public DateTime? DataUltimaVenda { get; set; }
        [Column(Name = "NR_AFRETAMENTO_CTE")]
        public int? AfretamentoCte { get; set; }
        /// <summary>
        /// These tax percentages are non-nullable decimal and default to 0 on a new instance, like
        /// the AL_ rates.
        /// </summary>
        [Column(Name = "NR_ALIQUOTA_TRIBUTOS_NF")]
        public decimal AliquotaTributosNf { get; set; }
        [Column(Name = "NR_ALIQUOTA_TRIBUTOS_NF_IMPORTACAO")]
        public decimal AliquotaTributosNfImportacao { get; set; }
        /// <summary>
        /// Dimensions are paired with minimum values, such as Altura with AlturaMinima and Largura
        /// with LarguraMinima. Each is stored on its own, and nothing in this class checks one
        /// against the other.
        /// </summary>
        [Column(Name = "NR_ALTURA")]
        public decimal Altura { get; set; }
        [Column(Name = "NR_ALTURA_MINIMA")] 
        public decimal AlturaMinima { get; set; }
        /// <summary>
        /// Unlike the measures around it, AreaAtendida is decimal?, so it can be written as NULL
        /// instead of 0.
        /// </summary>
        [Column(Name = "NR_AREA_ATENDIDA")]
        public decimal? AreaAtendida { get; set; }
        [Column(Name = "NR_CERTIFICADO")]
        public string Certificado { get; set; }
        [Column(Name = "NR_COMPRIMENTO")]
        public decimal Comprimento { get; set; }
        [Column(Name = "NR_CONCENTRACAO")]
        public decimal Concentracao { get; set; }
        [Column(Name = "NR_DENSIDADE")]
        public decimal Densidade { get; set; }
        [Column(Name = "NR_DIAS_REPOSICAO")]
        public int QuantidadeDiasReposicao { get; set; }
        [Column(Name = "NR_ESPESSURA")]
        public decimal Espessura { get; set; }
        /// <summary>
        /// The four stock figures are separate stored numbers. Setting EstoqueReservado, for
        /// example, does not reduce EstoqueDisponivel; any such arithmetic happens outside this
        /// class.
        /// </summary>
        [Column(Name = "NR_ESTOQUE_DISPONIVEL")]
        public decimal EstoqueDisponivel { get; set; }
        [Column(Name = "NR_ESTOQUE_MAXIMO")]
        public decimal EstoqueMaximo { get; set; }
        [Column(Name = "NR_ESTOQUE_MINIMO")]
        public decimal EstoqueMinimo { get; set; }
        [Column(Name = "NR_ESTOQUE_RESERVADO")]
        public decimal EstoqueReservado { get; set; }
        [Column(Name = "NR_FREQUENCIA_MANUTENCAO")]
        public decimal FrequenciaManutencao { get; set; }
        /// <summary>
        /// These two NR_ indicator columns are mapped to bool. IndicadorPropriedade, right after
        /// them, stays int and can therefore carry more than two states.
        /// </summary>
        [Column(Name = "NR_INDICADOR_ARREDONDAMENTO")]
        public bool IndicadorArredondamento { get; set; }
        [Column(Name = "NR_INDICADOR_PRODUCAO")]
        public bool IndicadorProducao { get; set; }
        [Column(Name = "NR_INDICADOR_PROPRIEDADE")]
        public int IndicadorPropriedade { get; set; }
        [Column(Name = "NR_INDICE")]
        public decimal Indice { get; set; }
        [Column(Name = "NR_INDICE_CALCULO_QUANTIDADE_PESO")]
        public decimal InidiceCalculoQuantidadePeso { get; set; }
        [Column(Name = "NR_INDICE_VOLUME")]
        public decimal IndiceVolume { get; set; }
        [Column(Name = "NR_LARGURA")]
        public decimal Largura { get; set; }
        [Column(Name = "NR_LARGURA_MINIMA")]
        public decimal LarguraMinima { get; set; }
        [Column(Name = "NR_LUCRO_ESTIMADO")]
        public decimal LucroEstimado { get; set; }
        [Column(Name = "NR_LUCRO_MINIMO_ESTIMADO")]
        public decimal LucroMinimoEstimado { get; set; }
        [Column(Name = "NR_MARGEM_SITUACAO_TRIBUTARIA")]
        public decimal MargemSituacaoTributaria { get; set; }
        [Column(Name = "NR_MARGEM_SITUACAO_TRIBUTARIA_SIMPLES")]
        public decimal MargemSituacaoTributariaSimples { get; set; }
        /// <summary>
        /// The property is bound to NR_METRO_QUADRADO_MINIMO by its Column attribute, so a query
        /// using this property reads and filters that column.
        /// </summary>
        [Column(Name = "NR_METRO_QUADRADO_MINIMO")]
        public decimal MetroMercadoriaLojaFranca { get; set; }
        [Column(Name = "NR_ORIGEM_MERCADORIA_LOJA_FRANCA")]
        public int OrigemMercadoriaLojaFranca { get; set; }
        /// <summary>
        /// Percentages here are stored as given; nothing in the class scales them or checks them
        /// against a 0 to 100 range.
        /// </summary>
        [Column(Name = "NR_PERCENTUAL_COMISSAO")]
        public decimal PercentualComissao { get; set; }
        [Column(Name = "NR_PERCENTUAL_RED_ICMS")]
        public decimal PercentualReducaoIcms { get; set; }
        [Column(Name = "NR_PERCENTUAL_RED_ISS")]
        public decimal PercentualReducaoIss { get; set; }
        [Column(Name = "NR_PERCENTUAL_RET_COFINS")]
        public decimal PercentualRetencaoCofins { get; set; }
        [Column(Name = "NR_PERCENTUAL_RET_PIS")]
        public decimal PercentualRetencaoPis { get; set; }
        [Column(Name = "NR_PESO_BRUTO")]
        public decimal PesoBruto { get; set; }
        [Column(Name = "NR_PESO_LIQUIDO")]
        public decimal PesoLiquido { get; set; }
        [Column(Name = "NR_QUANTIDADE_UNITARIA")] 
        public decimal QuantidadeUnitaria { get; set; }
        /// <summary>
        /// Seal counts are plain int and default to 0 on a new instance.
        /// </summary>
        [Column(Name = "NR_SELOS")]
        public int NumeroSelo { get; set; }
        [Column(Name = "NR_SELOS_IPI")]
        public int NumeroSelosIpi { get; set; }
        /// <summary>
        /// Although the column has the NR_ prefix, the value is mapped as a string, so it keeps any
        /// letters or leading zeros it holds.
        /// </summary>
        [Column(Name = "NR_SITTRIBUTARIA_ECF")]
        public string SituacaoTriburarioEcf { get; set; }
        [Column(Name = "NR_TIPO_ASSINATURA")]
        public int TipoAssinatura { get; set; }
        [Column(Name = "NR_TIPO_PRODUTO_LOJA_FRANCA")]
        public int TipoProdutoLojaFranca { get; set; }
        [Column(Name = "NR_TIPO_UTILIZACAO")]
        public int TipoUtilizacao { get; set; }
        /// <summary>
        /// The PR_ percentages behave like the NR_PERCENTUAL_ ones: non-nullable decimal, 0 when
        /// unset.
        /// </summary>
        [Column(Name = "PR_CUSTO_ALOCADO_MARKUP")]
        public decimal PercentualCustoAlocadoMarkup { get; set; }
        [Column(Name = "PR_DESPESA_ALOCADA_MARKUP")]
        public decimal PercentualDespesaAlocadaMarkup { get; set; }
        [Column(Name = "PR_II")]   
        public decimal PercentualII { get; set; } 
        [Column(Name = "PR_INSS")]
        public decimal PercentualInss { get; set; }
        [Column(Name = "PR_IRRF")]
        public decimal PercentualIrrf { get; set; }
        [Column(Name = "PR_REDUCAO_ST")]
        public decimal PercentualReducaoSt { get; set; }
        /// <summary>
        /// The VL_ cost and price values are non-nullable decimal. The class computes none of them
        /// from the markup or cost percentages above; each is whatever was stored or assigned.
        /// </summary>
        [Column(Name = "VL_CUSTO_FINAL")]
        public decimal ValorCustoFinal { get; set; }
        [Column(Name = "VL_CUSTO_GERENCIAL")]     
        public decimal ValorCustoGerencial { get; set; }
        [Column(Name = "VL_CUSTO_REPOSICAO")]
        public decimal ValorCustoReposicao { get; set; }
        [Column(Name = "VL_FATOR_CONVERSAO_UNIDADE_TRIBUTAVEL")]
        public decimal ValorFatorConversaoUnidadeTributavel { get; set; }
        /// <summary>
        /// The minimum retention values come in pairs, a general one and one with the Pf suffix,
        /// for INSS, IRRF and ISS. Each member of a pair is a separate column.
        /// </summary>
        [Column(Name = "VL_MINIMO_RETENCAO_INSS")]
        public decimal ValorMinimoRetencaoInss { get; set; }
        [Column(Name = "VL_MINIMO_RETENCAO_INSS_PF")]        
        public decimal ValorMinimoRetencaoInssPf { get; set; }
        [Column(Name = "VL_MINIMO_RETENCAO_IRRF")]
        public decimal ValorMinimoRetencaoIrrf { get; set; }
        [Column(Name = "VL_MINIMO_RETENCAO_IRRF_PF")]
        public decimal ValorMinimoRetencaoIrrfPf { get; set; }
        [Column(Name = "VL_MINIMO_RETENCAO_ISS")]
        public decimal ValorMinimoRetencaoIss { get; set; }
        [Column(Name = "VL_MINIMO_RETENCAO_ISS_PF")]
        public decimal ValorMinimoRetencaoIssPf { get; set; }
        [Column(Name = "VL_MINIMO_VENDA")]
        public decimal ValorMinimoVenda { get; set; }
        [Column(Name = "VL_PIS_COFINS_CSLL_RETIDO")]
        public decimal ValorPisCofinsCsllRetido { get; set; }
        [Column(Name = "VL_VALOR_PAUTA")]
        public decimal ValorPauta { get; set; }
        /// <summary>
        /// ValorVenda and ValorVendaDois are independent columns; setting one does not copy to the
        /// other.
        /// </summary>
        [Column(Name = "VL_VENDA")]        
        public decimal ValorVenda { get; set; }
        [Column(Name = "VL_VENDA_DOIS")]
        public decimal ValorVendaDois { get; set; }
        /// <summary>
        /// The X_ flags are bool and default to false. An insert from a fresh instance therefore
        /// writes false for each flag it does not set.
        /// </summary>
        [Column(Name = "X_AGROTOXICO")]
        public bool Agrotoxico { get; set; }
        [Column(Name = "X_ALTEROU_DADO_BANCO")]
        public bool AlterouDadoBanco { get; set; }
        [Column(Name = "X_ATIVAR_RASTREABILIDADE")]
        public bool AtivarRastreabilidade { get; set; }
        /// <summary>
        /// Because bool defaults to false, a Material inserted without assigning Ativo is stored as
        /// inactive.
        /// </summary>
        [Column(Name = "X_ATIVO")]
        public bool Ativo { get; set; }
        [Column(Name = "X_ATUALIZA_CUSTO_MATERIA_PRIMA_OS")]
        public bool AtualizaCustoMateriaPrimaOs { get; set; }
        [Column(Name = "X_CALCULA_FCP")]
        public bool CalcularFcp { get; set; }
        [Column(Name = "X_CALCULA_FCP_ST")]
        public bool CalcularFcpSt { get; set; }
        [Column(Name = "X_CALCULA_METRO_CUBICO")]
        public bool CalcularMetroCubico { get; set; }
        [Column(Name = "X_CALCULA_METRO_LINEAR")]
        public bool CalcularMetroLinear { get; set; }
        [Column(Name = "X_CALCULA_METRO_QUADRADO")]
        public bool CalcularMetroQuadrado { get; set; }
        [Column(Name = "X_CONTROLADO")]
        public bool Controlado { get; set; }
        [Column(Name = "X_CONTROLAR_PAUTA_FORA_UF")]
        public bool ControlarPautaForaUf { get; set; }
        [Column(Name = "X_EXIBIR_PDV")]
        public bool ExibirPdv { get; set; }
        [Column(Name = "X_EXIBIR_RELATORIO_INVENTARIO")]
        public bool ExibirRelatorioInventario { get; set; }
        [Column(Name = "X_GERA_COMISSAO")]
        public bool GerarComissao { get; set; }
        [Column(Name = "X_GERA_DACON")]
        public bool GerarDacon { get; set; }
        [Column(Name = "X_INCENTIVO_FISCAL")]
        public bool IncentivoFiscal { get; set; }
        [Column(Name = "X_INTEGRACAO_PEDIDO_WEB")]
        public bool IntegracaoPedidoWeb { get; set; }
        [Column(Name = "X_ISENTO_COFINS")]
        public bool IsentoCofins { get; set; }
        [Column(Name = "X_ISENTO_PIS")]
        public bool IsentoPis { get; set; }
        [Column(Name = "X_LEMBRETE_VENDA_OBS")]
        public bool LembreteVendaObservacao { get; set; }
        [Column(Name = "X_RETEM_COFINS")]
        public bool RetemCofins { get; set; }
        [Column(Name = "X_RETEM_CSSL")]
        public bool RetemCsll { get; set; }
        [Column(Name = "X_RETEM_INSS")]
        public bool RetemInss { get; set; }
        [Column(Name = "X_RETEM_IRRF")]
        public bool RetemIrrf { get; set; }
        [Column(Name = "X_RETEM_ISS")]
        public bool RetemIss { get; set; }
        [Column(Name = "X_RETEM_PIS")]
        public bool RetemPis { get; set; }
        [Column(Name = "X_SERVICO")]
        public bool Servico { get; set; }
        [Column(Name = "X_VALIDA_FLEX")]
        public bool ValidarFlex { get; set; }
        [Column(Name = "X_VALOR_ISS_RETIDO")]
        public bool ValorIssRetido { get; set; }
        [Column(Name = "X_VL_VENDA_EDITADO_MARKUP")]
        public bool ValorVendaEditadoMarkup { get; set; }
        /// <summary>
        /// A plain int, written as 0 when not set.
        /// </summary>
        [Column(Name = "CD_CONTROLE_ARMAMENTO")]
        public int CodigoControleArmamento { get; set; }
        [Column(Name = "X_CONTROLE_ESTOQUE_LOTE")]
        public bool ControleEstoqueLote { get; set; }
        /// <summary>
        /// IM_FOTO is carried as a byte array that the class passes through unchanged; a null array
        /// is written as NULL.
        /// </summary>
        [Column(Name = "IM_FOTO")]
        public byte[] ImagemBase64 { get; set; }
        [Column(Name = "DT_INTEGRACAO_FOTO_MERCOS_MOBILE")]
        public DateTime? DataIntegracaoFotoMercosMobile { get; set; }
        /// <summary>
        /// CodigoCmeDUF and CodigoCmeFUF are the keys of NaturezaDUF and NaturezaFUF. A null in
        /// either leaves the matching association empty.
        /// </summary>
        [Column(Name = "CD_CME_DUF")]
        public int? CodigoCmeDUF { get; set; }
        [Column(Name = "CD_CME_FUF")]
        public int? CodigoCmeFUF { get; set; }
        /// <summary>
        /// These three NR_ numbers are plain int and are written as 0 when not set.
        /// </summary>
        [Column(Name = "NR_TIPO_MOVIMENTACAO_BENS")]
        public int NumeroTipoMovimentacaoBens { get; set; }
        [Column(Name = "NR_CATEGORIA_SERVICO")]
        public int NumeroCategoriaServico { get; set; }
        [Column(Name = "NR_TIPO_OBJETO")]
        public int NumeroTipoObjeto { get; set; }
        /// <summary>
        /// A bool flag like the X_ ones above, false on a new instance.
        /// </summary>
        [Column(Name = "X_UTILIZA_TRIBUTACAO_IBS_CBS_PRODUTO")] 
        public bool UtilizaTributacaoIbsCbsProduto { get; set; }
        /// <summary>
        /// The associations are not columns. LinqToDB leaves them unset unless a query loads them
        /// with LoadWith or uses them inside an expression, in which case it joins on ThisKey equal
        /// to OtherKey.
        /// </summary>
        [Association(ThisKey = "CodigoMarca", OtherKey = "Codigo")]
        public MaterialMarca MateriaisMarcas { get; set; }
        /// <summary>
        /// This is a one-to-many link: every MaterialPromocao whose CodigoMaterial equals this
        /// row's Codigo belongs to the list.
        /// </summary>
        [Association(ThisKey = "Codigo", OtherKey = "CodigoMaterial")]
        public List<MaterialPromocao> MateriaisPromocoes { get; set; }
        /// <summary>
        /// Both ends use a property named CodigoModelo, so the join compares this row's
        /// CodigoModelo with the model's CodigoModelo.
        /// </summary>
        [Association(ThisKey = "CodigoModelo", OtherKey = "CodigoModelo")]
        public MaterialModelo MateriaisModelos { get; set; }
        [Association(ThisKey = "CodigoTipoGarantia", OtherKey = "CodigoTipoGarantia")]
        public MaterialTipoGarantia MateriaisTiposGarantias { get; set; }
        /// <summary>
        /// MaterialUnidade joins on CodigoUnidade, a non-nullable key, so the join always compares
        /// a value, 0 on an unsaved default.
        /// </summary>
        [Association(ThisKey = "CodigoUnidade", OtherKey = "Codigo")]
        public MaterialUnidade MaterialUnidade { get; set; }
        /// <summary>
        /// NaturezaDUF and NaturezaFUF both point at Contabilidade.Cme through different keys. They
        /// resolve independently and may refer to the same or different rows.
        /// </summary>
        [Association(ThisKey = "CodigoCmeDUF", OtherKey = "CodigoCme")]
        public Contabilidade.Cme NaturezaDUF { get; set; }
        [Association(ThisKey = "CodigoCmeFUF", OtherKey = "CodigoCme")]
        public Contabilidade.Cme NaturezaFUF { get; set; }
        /// <summary>
        /// SubGrupo joins the non-nullable CodigoSubGrupo to the subgroup's Codigo.
        /// </summary>
        [Association(ThisKey = "CodigoSubGrupo", OtherKey = "Codigo")]
        public MaterialSubgrupo SubGrupo { get; set; }
        /// <summary>
        /// MateriaisCategorias and TabelasPrecosItens follow the same one-to-many pattern as
        /// MateriaisPromocoes, keyed on Codigo.
        /// </summary>
        [Association(ThisKey = "Codigo", OtherKey = "CodigoMaterial")]
        public List<MaterialCategoria> MateriaisCategorias { get; set; }
        [Association(ThisKey = "Codigo", OtherKey = "CodigoMaterial")]
        public List<TabelaPrecoItem> TabelasPrecosItens { get; set; }
        /// <summary>
        /// StockKeepingUnit has no Column attribute. Under the attribute mapping used here,
        /// LinqToDB by default maps only properties marked with Column, so this value lives only in
        /// memory: it is not loaded from a query and not saved on insert or update.
        /// </summary>
        public string StockKeepingUnit { get; set; }
    }
}
