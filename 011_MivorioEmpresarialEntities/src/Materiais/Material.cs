/*
 * Maps one row of the TBL_MATERIAIS table onto a Material object for LINQ to SQL. The Table
 * attribute names the table, and every property carries a Column attribute naming the column it is
 * read from. The class holds no logic of its own. A DataContext fills an instance from each
 * selected row, setting every mapped property from its column, and LINQ queries written against
 * these properties are translated to SQL using the column names. The property types set the load
 * rules: Nullable<Int32> and String properties accept NULL, while the Int32, Decimal, DateTime,
 * Boolean and enum properties need a non-NULL value in every row that is loaded.
 */
namespace Mivorio.Empresarial.Entities.Materiais
{
	using System;
	using System.Data.Linq;
	using System.Data.Linq.Mapping;

	/// <summary>
	/// No column here sets IsPrimaryKey, so LINQ to SQL has no identity for this entity. A
	/// DataContext can query it, but inserts, attaches and updates through it are refused with an
	/// exception about the missing primary key. Rows are materialized through the implicit
	/// parameterless constructor, so adding a constructor with parameters also requires declaring
	/// an explicit parameterless one.
	/// </summary>
	[Table(Name="TBL_MATERIAIS")]
	public class Material 
	{
		/// <summary>
		/// An ordinary Int32 column like the others. Nothing in the mapping marks it as a key or as
		/// unique, so queries on it are plain comparisons against CD_MATERIAL.
		/// </summary>
		[Column(Name = "CD_MATERIAL")]
		public Int32 CodigoMaterial { get; set; }

		/// <summary>
		/// All AL_ columns load as non-nullable Decimal. A NULL in any of them makes the whole row
		/// fail to load, with LINQ to SQL reporting that null cannot be assigned to a non-nullable
		/// value type.
		/// </summary>
		[Column(Name = "AL_COFINS_DACON")]
		public Decimal AliquotaCofinsDacon { get; set; }

		[Column(Name = "AL_COFINS_DACON_ENTRADA")]
		public Decimal AliquotaCofinsDaconEntrada { get; set; }

		[Column(Name = "AL_COFINS_QUANTIDADE")]
		public Decimal AliquotaCofinsQuantidade { get; set; }

		[Column(Name = "AL_FUNRURAL")]
		public Decimal AliquotaFunrual { get; set; }

		[Column(Name = "AL_ICMS_DENTRO_UF")]
		public Decimal AliquotaIcmsDentroUf { get; set; }

		[Column(Name = "AL_IPI")]
		public Decimal AliquotaIpi { get; set; }

		[Column(Name = "AL_IPI_QUANTIDADE")]
		public Decimal AliquotaIpiQuantidade { get; set; }

		[Column(Name = "AL_ISS")]
		public Decimal AliquotaIss { get; set; }

		[Column(Name = "AL_PIS_DACON")]
		public Decimal AliquotaPisDacon { get; set; }

		[Column(Name = "AL_PIS_DACON_ENTRADA")]
		public Decimal AliquotaPisDaconEntrada { get; set; }

		[Column(Name = "AL_PIS_QUANTIDADE")]
		public Decimal AliquotaPisQuantidade { get; set; }

		/// <summary>
		/// Not every CD_ column is an integer. This one and others such as CD_CEST, CD_NCM, CD_EX
		/// and CD_TIPO_ITEM map to String, so filters on them compare text: "01" and "1" do not
		/// match.
		/// </summary>
		[Column(Name = "CD_AGREGACAO")]
		public String CodigoAgregacao { get; set; }

		[Column(Name = "CD_ATIVIDADE_FEDERAL")]
		public Int32 CodigoAtividadeFederal { get; set; }

		/// <summary>
		/// The CD_CENTRO_CUSTO_*_RETIDO columns come one per tax (COFINS, CSLL, INSS, IRRF, ISS and
		/// PIS), matching the CD_CONTA_GERENCIAL_*_RETIDO set further down. All twelve are
		/// non-nullable Int32.
		/// </summary>
		[Column(Name = "CD_CENTRO_CUSTO_COFINS_RETIDO")]
		public Int32 CodigoCentroCustoCofinsRetido { get; set; }

		[Column(Name = "CD_CENTRO_CUSTO_CSLL_RETIDO")]
		public Int32 CodigoCentroCustoCsllRetido { get; set; }

		[Column(Name = "CD_CENTRO_CUSTO_ENTRADA")]
		public Int32 CodigoCentroCustoEntrada { get; set; }

		/// <summary>
		/// Bound to CD_CENTRO_CUSTO_INSS_RETIDO even though the property name drops Retido. The
		/// Column Name, not the property name, decides which column a query on
		/// CodigoCentroCustoInss reads.
		/// </summary>
		[Column(Name = "CD_CENTRO_CUSTO_INSS_RETIDO")]
		public Int32 CodigoCentroCustoInss { get; set; }

		[Column(Name = "CD_CENTRO_CUSTO_IRRF_RETIDO")]
		public Int32 CodigoCentroCustoIrrfRetido { get; set; }

		[Column(Name = "CD_CENTRO_CUSTO_ISS_RETIDO")]
		public Int32 CodigoCentroCustoIssRetido { get; set; }

		[Column(Name = "CD_CENTRO_CUSTO_PIS_RETIDO")]
		public Int32 CodigoCentroCustoPisRetido { get; set; }

		[Column(Name = "CD_CENTRO_CUSTO_SAIDA")]
		public Int32 CodigoCentroCustoSaida { get; set; }

		[Column(Name = "CD_CEST")]
		public String CodigoCest { get; set; }

		/// <summary>
		/// From here on several CD_ columns use Nullable&lt;Int32&gt;, so a NULL loads as null
		/// instead of failing the row. Callers must check HasValue first, because reading .Value on
		/// null throws.
		/// </summary>
		[Column(Name = "CD_CLASSIFICACAO")]
		public Nullable<Int32> CodigoClassificacao { get; set; }

		[Column(Name = "CD_CLASSIFICACAO_ITEM")]
		public Nullable<Int32> CodigoClassificacaoItem { get; set; }

		[Column(Name = "CD_CME_DUF")]
		public Nullable<Int32> CodigoCmeDuf { get; set; }

		[Column(Name = "CD_CME_FUF")]
		public Nullable<Int32> CodigoCmeFuf { get; set; }

		/// <summary>
		/// CD_CODBARRA here and DS_CODBARRA (bound to CodigoDeBarra) are two separate string
		/// columns. The class never copies one into the other, so they can differ within the same
		/// row.
		/// </summary>
		[Column(Name = "CD_CODBARRA")]
		public String CodigoCodigoBarra { get; set; }

		[Column(Name = "CD_CODFISCAL")]
		public Nullable<Int32> CodigoCodigoFiscal { get; set; }

		[Column(Name = "CD_CONTA_CONTABIL_DESPESA")]
		public Nullable<Int32> CodigoContaContabilDespesa { get; set; }
		
		/// <summary>
		/// Unlike CodigoContaContabilDespesa just above, this account code is a non-nullable Int32,
		/// so a row with NULL in CD_CONTA_CONTABIL_SPED cannot be loaded.
		/// </summary>
		[Column(Name = "CD_CONTA_CONTABIL_SPED")]
		public Int32 CodigoContaContabilSped { get; set; }

		[Column(Name = "CD_CONTA_CTB")]
		public Int32 CodigoContaCtb { get; set; }

		[Column(Name = "CD_CONTA_CTB_APRAZO")]
		public Int32 CodigoContaCtbAprazo { get; set; }

		[Column(Name = "CD_CONTA_GERENCIAL_COFINS_RETIDO")]
		public Int32 CodigoContaGerencialCofinsRetido { get; set; }

		[Column(Name = "CD_CONTA_GERENCIAL_CSLL_RETIDO")]
		public Int32 CodigoContaGerencialCsllRetido { get; set; }

		[Column(Name = "CD_CONTA_GERENCIAL_ENTRADA")]
		public Int32 CodigoContaGerencialEntrada { get; set; }

		[Column(Name = "CD_CONTA_GERENCIAL_INSS_RETIDO")]
		public Int32 CodigoContaGerencialInssRetido { get; set; }

		[Column(Name = "CD_CONTA_GERENCIAL_IRRF_RETIDO")]
		public Int32 CodigoContaGerencialIrrfRetido { get; set; }

		[Column(Name = "CD_CONTA_GERENCIAL_ISS_RETIDO")]
		public Int32 CodigoContaGerencialIssRetido { get; set; }

		[Column(Name = "CD_CONTA_GERENCIAL_PIS_RETIDO")]
		public Int32 CodigoContaGerencialPisRetido { get; set; }

		[Column(Name = "CD_CONTA_GERENCIAL_SAIDA")]
		public Int32 CodigoContaGerencialSaida { get; set; }

		[Column(Name = "CD_ENTIDADE_PROPRIEDADE")]
		public Nullable<Int32> CodigoEntidadePropriedade { get; set; }

		[Column(Name = "CD_EX")]
		public String CodigoEx { get; set; }

		[Column(Name = "CD_FILIAL_MATERIAL")]
		public String CodigoFilialMaterial { get; set; }

		[Column(Name = "CD_FINAME")]
		public String CodigoFiname { get; set; }

		[Column(Name = "CD_FORMA")]
		public Nullable<Int32> CodigoForma { get; set; }

		[Column(Name = "CD_FORNECEDOR")]
		public Int32 CodigoFornecedor { get; set; }

		[Column(Name = "CD_GENERO")]
		public String CodigoGenero { get; set; }

		[Column(Name = "CD_GRADE_TRIBUTARIA")]
		public Nullable<Int32> CodigoGradeTributaria { get; set; }

		[Column(Name = "CD_HISTORICO_DESPESA")]
		public Nullable<Int32> CodigoHistoricoDespesa { get; set; }

		[Column(Name = "CD_IDENTIFICACAO")]
		public String CodigoIdentificacao { get; set; }

		[Column(Name = "CD_IMPORTACAO")]
		public String CodigoImportacao { get; set; }

		[Column(Name = "CD_INTELIGENTE")]
		public String CodigoInteligente { get; set; }

		[Column(Name = "CD_LISTA_SERVICO")]
		public Nullable<Int32> CodigoListaServico { get; set; }

		[Column(Name = "CD_LOCALIZACAO_ESTOQUE_CADASTRO")]
		public Nullable<Int32> CodigoLocalizacaoEstoqueCadastro { get; set; }
		
		[Column(Name = "CD_MARCA")]
		public Nullable<Int32> CodigoMarca { get; set; }

		[Column(Name = "CD_MATERIAL_DACON")]
		public String CodigoMaterialDacon { get; set; }

		[Column(Name = "CD_MATERIAL_FRACIONADO")]
		public Nullable<Int32> CodigoMaterialFracionado { get; set; }

		[Column(Name = "CD_MEDIDA")]
		public Nullable<Int32> CodigoMedida { get; set; }

		[Column(Name = "CD_MODELO")]
		public Nullable<Int32> CodigoModelo { get; set; }

		[Column(Name = "CD_MUNICIPIO_SERVICO")]
		public Nullable<Int32> CodigoMunicipioServico { get; set; }
		
		[Column(Name = "CD_NBS")]
		public String CodigoNbs { get; set; }

		[Column(Name = "CD_NCM")]
		public String CodigoNcm { get; set; }

		[Column(Name = "CD_ORIGEM")]
		public Int32 CodigoOrigem { get; set; }

		[Column(Name = "CD_PLANO_CONTA_DESPESA_EFD")]
		public Int32 CodigoPlanoContaDespesaEfd { get; set; }

		[Column(Name = "CD_PLANO_CONTA_RECEITA_EFD")]
		public Int32 CodigoPlanoContaReceitaEfd { get; set; }

		[Column(Name = "CD_REFERENCIA")]
		public String CodigoRefencia { get; set; }

		[Column(Name = "CD_SERVICO_ANTIGO")]
		public Int32 CodigoServicoAntigo { get; set; }

		/// <summary>
		/// Nullability varies inside each situação tributária group. For COFINS, ENTRADA and SAIDA
		/// are Int32 while MATERIAL is nullable. For PIS, all three are nullable. For PIS_COFINS,
		/// ENTRADA and MATERIAL are Int32 while SAIDA is nullable. Check each property's type
		/// before assuming a NULL can be loaded.
		/// </summary>
		[Column(Name = "CD_SITTRIBUTARIA_COFINS_ENTRADA")]
		public Int32 CodigoSituacaoTributariaCofinsEntrada { get; set; }

		[Column(Name = "CD_SITTRIBUTARIA_COFINS_MATERIAL")]
		public Nullable<Int32> CodigoSituacaoTributariaCofinsMaterial { get; set; }

		[Column(Name = "CD_SITTRIBUTARIA_COFINS_SAIDA")]
		public Int32 CodigoSituacaoTributariaCofinsSaida { get; set; }

		[Column(Name = "CD_SITTRIBUTARIA_PIS_COFINS_ENTRADA")]
		public Int32 CodigoSituacaoTributariaPisCofinsEntrada { get; set; }

		[Column(Name = "CD_SITTRIBUTARIA_PIS_COFINS_MATERIAL")]
		public Int32 CodigoSituacaoTributariaPisCofinsMaterial { get; set; }

		[Column(Name = "CD_SITTRIBUTARIA_PIS_COFINS_SAIDA")]
		public Nullable<Int32> CodigoSituacaoTributariaPisCofinsSaida { get; set; }

		[Column(Name = "CD_SITTRIBUTARIA_PIS_ENTRADA")]
		public Nullable<Int32> CodigoSituacaoTributariaPisEntrada { get; set; }

		[Column(Name = "CD_SITTRIBUTARIA_PIS_MATERIAL")]
		public Nullable<Int32> CodigoSituacaoTributariaPisMaterial { get; set; }

		[Column(Name = "CD_SITTRIBUTARIA_PIS_SAIDA")]
		public Nullable<Int32> CodigoSituacaoTributariaPisSaida { get; set; }

		[Column(Name = "CD_SUBGRUPO")]
		public Int32 CodigoSubgrupo { get; set; }

		/// <summary>
		/// Both SPED table codes for PIS/COFINS credit and debit are strings, so they keep any
		/// leading zeros exactly as stored.
		/// </summary>
		[Column(Name = "CD_TABELA_SPED_TIPO_CREDITO_PIS_COFINS")]
		public String CodigoTabelaSpedtipoCreditoPisCofins { get; set; }

		[Column(Name = "CD_TABELA_SPED_TIPO_DEBITO_PIS_COFINS")]
		public String CodigoTabelaSpedtipoDeditoPisCofins { get; set; }

		[Column(Name = "CD_TIPO")]
		public Nullable<Int32> CodigoTipo { get; set; }

		[Column(Name = "CD_TIPO_APURACAO_DACON")]
		public Int32 CodigoTipoApuracaoDacon { get; set; }

		[Column(Name = "CD_TIPO_EMBALAGEM")]
		public Nullable<Int32> CodigoTipoEmbalagem { get; set; }

		[Column(Name = "CD_TIPO_GARANTIA")]
		public Nullable<Int32> CodigoTipoGarantia { get; set; }

		[Column(Name = "CD_TIPO_ITEM")]
		public String CodigoTipoItem { get; set; }

		[Column(Name = "CD_UNIDADE")]
		public Int32 CodigoUnidade { get; set; }

		[Column(Name = "CD_UNIDADE_INDICE")]
		public Nullable<Int32> CodigoUnidadeIndice { get; set; }

		[Column(Name = "CD_USUARIO")]
		public Int32 CodigoUsuario { get; set; }

		[Column(Name = "CD_USUARIOAT")]
		public Int32 CodigoUsuarioAt { get; set; }

		/// <summary>
		/// Bound to a DS_ column despite the Codigo name, and it holds text.
		/// </summary>
		[Column(Name = "DS_CLASSIFICACAO_CURVA_ABC")]
		public String CodigoClassificacaoCurvaAbc { get; set; }

		[Column(Name = "DS_CODBARRA")]
		public String CodigoDeBarra { get; set; }

		[Column(Name = "DS_CODIGO_TRIBUTACAO_NFSE")]
		public String CodigoTributacaoNfse { get; set; }

		[Column(Name = "DS_COR")]
		public String Cor { get; set; }
		
		[Column(Name = "DS_ESTADO_PRODUTO")]
		public String EstadoProduto { get; set; }

		[Column(Name = "DS_LOCALIZACAO_ESTOQUE")]
		public String LocalizacaoEstoque { get; set; }

		[Column(Name = "DS_MATERIAL")]
		public String Descricao { get; set; }

		[Column(Name = "DS_MATERIAL_NF")]
		public String DescricaoNf { get; set; }

		/// <summary>
		/// The DS_MD5_ columns load as independent strings. Nothing here computes them from, or
		/// checks them against, the columns their names mention, so changing ValorVenda on an
		/// object leaves Md5ValorVenda unchanged.
		/// </summary>
		[Column(Name = "DS_MD5_AL_ICMS")]
		public String Md5AliquotaIcms { get; set; }

		[Column(Name = "DS_MD5_AL_ISS")]
		public String Md5AliquotaIss { get; set; }

		[Column(Name = "DS_MD5_CD_MATERIAL")]
		public String Md5CodigoMaterial { get; set; }

		[Column(Name = "DS_MD5_DS_MATERIAL")]
		public String Md5DescricaoMateiral { get; set; }

		[Column(Name = "DS_MD5_NR_SITTRIBUTARIA_ECF")]
		public String Md5SituacaoTributariaEcf { get; set; }

		[Column(Name = "DS_MD5_VL_VENDA")]
		public String Md5ValorVenda { get; set; }
		
		[Column(Name = "DS_OBS")]
		public String Observacao { get; set; }

		[Column(Name = "DS_OBSNF")]
		public String ObservacaoNf { get; set; }

		/// <summary>
		/// The DS_REGRA_ columns are plain text, one or two per tax. This class neither parses nor
		/// evaluates them; they pass through unchanged.
		/// </summary>
		[Column(Name = "DS_REGRA_BASE_CALCULO_CSLL")]
		public String RegraBaseCalculoCsll { get; set; }

		[Column(Name = "DS_REGRA_BASE_INSS")]
		public String RegraBaseINss { get; set; }

		[Column(Name = "DS_REGRA_BASE_IRRF")]
		public String RegraBaseIrrf { get; set; }

		[Column(Name = "DS_REGRA_BASE_ISS")]
		public String RegraBaseIss { get; set; }

		[Column(Name = "DS_REGRA_CUSTO_FINAL")]
		public String RegraCustoFinal { get; set; }

		[Column(Name = "DS_REGRA_OBS_IMPOSTOS_SERVICOS")]
		public String RegraObservacaoImpostoSericos { get; set; }

		[Column(Name = "DS_REGRA_VALOR_COFINS_RETIDO")]
		public String RegraValorCofinsRetido { get; set; }

		[Column(Name = "DS_REGRA_VALOR_CSLL")]
		public String RegraValorCsll { get; set; }

		[Column(Name = "DS_REGRA_VALOR_CSLL_RETIDO")]
		public String RegraValorCsslRetido { get; set; }

		[Column(Name = "DS_REGRA_VALOR_INSS")]
		public String RegraValorInss { get; set; }

		[Column(Name = "DS_REGRA_VALOR_INSS_RETIDO")]
		public String RegraValorInssRetido { get; set; }

		[Column(Name = "DS_REGRA_VALOR_IRRF")]
		public String RegraValorIrrf { get; set; }

		[Column(Name = "DS_REGRA_VALOR_IRRF_RETIDO")]
		public String RegraValorIrrfRetido { get; set; }

		[Column(Name = "DS_REGRA_VALOR_ISS")]
		public String RegraValorIss { get; set; }

		[Column(Name = "DS_REGRA_VALOR_ISS_RETIDO")]
		public String RegraValorIssRetido { get; set; }

		[Column(Name = "DS_REGRA_VALOR_PIS_RETIDO")]
		public String RegraValorPisRetido { get; set; }
		
		[Column(Name = "DS_TAMANHO")]
		public String Tamanho { get; set; }

		[Column(Name = "DS_UF_CERTIFICADO")]
		public String UfCertificado { get; set; }

		/// <summary>
		/// The DT_ columns map to non-nullable DateTime, so each must be non-NULL in every loaded
		/// row. An object created with new holds DateTime.MinValue in all four until they are set.
		/// </summary>
		[Column(Name = "DT_ATUALIZACAO")]
		public DateTime DataAtualizacao { get; set; }

		[Column(Name = "DT_CADASTRO")]
		public DateTime DataCadastro { get; set; }

		[Column(Name = "DT_ULTIMA_COMPRA")]
		public DateTime DataUltimaCompra { get; set; }

		[Column(Name = "DT_ULTIMA_VENDA")]
		public DateTime DataUltimaVenda { get; set; }

		/// <summary>
		/// The NR_ columns do not share one type. Most are Decimal, but this one and several others
		/// are Int32, NR_CERTIFICADO and NR_SITTRIBUTARIA_ECF are String, and
		/// NR_INDICADOR_ARREDONDAMENTO and NR_INDICADOR_PRODUCAO are Boolean while
		/// NR_INDICADOR_PROPRIEDADE is Int32.
		/// </summary>
		[Column(Name = "NR_AFRETAMENTO_CTE")]
		public Int32 AfretamentoCte { get; set; }

		[Column(Name = "NR_ALIQUOTA_TRIBUTOS_NF")]
		public Decimal AliquotaTributosNf { get; set; }

		[Column(Name = "NR_ALIQUOTA_TRIBUTOS_NF_IMPORTACAO")]
		public Decimal AliquotaTributosNfImportacao { get; set; }

		[Column(Name = "NR_ALTURA")]
		public Decimal Altura { get; set; }

		[Column(Name = "NR_ALTURA_MINIMA")]
		public Decimal AlturaMinima { get; set; }

		[Column(Name = "NR_AREA_ATENDIDA")]
		public Decimal AreaAtendida { get; set; }

		[Column(Name = "NR_CERTIFICADO")]
		public String Certificado { get; set; }

		[Column(Name = "NR_COMPRIMENTO")]
		public Decimal Comprimento { get; set; }

		[Column(Name = "NR_CONCENTRACAO")]
		public Decimal Concentracao { get; set; }

		[Column(Name = "NR_DENSIDADE")]
		public Decimal Densidade { get; set; }
		
		[Column(Name = "NR_DIAS_REPOSICAO")]
		public Int32 QuantidadeDiasReposicao { get; set; }

		[Column(Name = "NR_ESPESSURA")]
		public Decimal Espessura { get; set; }

		/// <summary>
		/// The four NR_ESTOQUE_ values load exactly as stored. This class does not derive
		/// EstoqueDisponivel from EstoqueReservado, and it keeps no relation between them and
		/// EstoqueMinimo or EstoqueMaximo.
		/// </summary>
		[Column(Name = "NR_ESTOQUE_DISPONIVEL")]
		public Decimal EstoqueDisponivel { get; set; }

		[Column(Name = "NR_ESTOQUE_MAXIMO")]
		public Decimal EstoqueMaximo { get; set; }

		[Column(Name = "NR_ESTOQUE_MINIMO")]
		public Decimal EstoqueMinimo { get; set; }

		[Column(Name = "NR_ESTOQUE_RESERVADO")]
		public Decimal EstoqueReservado { get; set; }

		[Column(Name = "NR_FREQUENCIA_MANUTENCAO")]
		public Decimal FrequenciaManutencao { get; set; }

		[Column(Name = "NR_INDICADOR_ARREDONDAMENTO")]
		public Boolean IndicadorArredondamento { get; set; }

		[Column(Name = "NR_INDICADOR_PRODUCAO")]
		public Boolean IndicadorProducao { get; set; }

		[Column(Name = "NR_INDICADOR_PROPRIEDADE")]
		public Int32 IndicadorPropriedade { get; set; }

		[Column(Name = "NR_INDICE")]
		public Decimal Indice { get; set; }

		[Column(Name = "NR_INDICE_CALCULO_QUANTIDADE_PESO")]
		public Decimal InidiceCalculoQuantidadePeso { get; set; }

		[Column(Name = "NR_INDICE_VOLUME")]
		public Decimal IndiceVolume { get; set; }

		[Column(Name = "NR_LARGURA")]
		public Decimal Largura { get; set; }

		[Column(Name = "NR_LARGURA_MINIMA")]
		public Decimal LarguraMinima { get; set; }

		[Column(Name = "NR_LUCRO_ESTIMADO")]
		public Decimal LucroEstimado { get; set; }

		[Column(Name = "NR_LUCRO_MINIMO_ESTIMADO")]
		public Decimal LucroMinimoEstimado { get; set; }

		[Column(Name = "NR_MARGEM_SITUACAO_TRIBUTARIA")]
		public Decimal MargemSituacaoTributaria { get; set; }

		[Column(Name = "NR_MARGEM_SITUACAO_TRIBUTARIA_SIMPLES")]
		public Decimal MargemSituacaoTributariaSimples { get; set; }

		/// <summary>
		/// Bound to NR_METRO_QUADRADO_MINIMO, not to a LOJA_FRANCA column. A filter such as
		/// m.MetroMercadoriaLojaFranca &gt; 0 is sent to SQL as a condition on
		/// NR_METRO_QUADRADO_MINIMO.
		/// </summary>
		[Column(Name = "NR_METRO_QUADRADO_MINIMO")]
		public Decimal MetroMercadoriaLojaFranca { get; set; }

		[Column(Name = "NR_ORIGEM_MERCADORIA_LOJA_FRANCA")]
		public Int32 OrigemMercadoriaLojaFranca { get; set; }

		/// <summary>
		/// Percentages here and in the PR_ columns are bare Decimals. Nothing in the mapping or the
		/// class fixes a scale, so 5 and 0.05 load just as stored.
		/// </summary>
		[Column(Name = "NR_PERCENTUAL_COMISSAO")]
		public Decimal PercentualComissao { get; set; }

		[Column(Name = "NR_PERCENTUAL_RED_ICMS")]
		public Decimal PercentualReducaoIcms { get; set; }

		[Column(Name = "NR_PERCENTUAL_RED_ISS")]
		public Decimal PercentualReducaoIss { get; set; }

		[Column(Name = "NR_PESO_BRUTO")]
		public Decimal PesoBruto { get; set; }

		[Column(Name = "NR_PESO_LIQUIDO")]
		public Decimal PesoLiquido { get; set; }
		
		[Column(Name = "NR_QUANTIDADE_UNITARIA")]
		public Decimal QuantidadeUnitaria { get; set; }

		[Column(Name = "NR_SELOS")]
		public Int32 NumeroSelo { get; set; }
		
		[Column(Name = "NR_SELOS_IPI")]
		public Int32 NumeroSelosIpi { get; set; }
		
		[Column(Name = "NR_SITTRIBUTARIA_ECF")]
		public String SituacaoTriburarioEcf { get; set; }

		[Column(Name = "NR_TIPO_ASSINATURA")]
		public Int32 TipoAssinatura { get; set; }

		[Column(Name = "NR_TIPO_PRODUTO_LOJA_FRANCA")]
		public Int32 TipoProdutoLojaFranca { get; set; }

		[Column(Name = "NR_TIPO_UTILIZACAO")]
		public Int32 TipoUtilizacao { get; set; }

		/// <summary>
		/// The markup percentages and ValorVendaEditadoMarkup are stored separately from
		/// ValorVenda. Nothing in this class recalculates a sale value from them.
		/// </summary>
		[Column(Name = "PR_CUSTO_ALOCADO_MARKUP")]
		public Decimal PercentualCustoAlocadoMarkup { get; set; }

		[Column(Name = "PR_DESPESA_ALOCADA_MARKUP")]
		public Decimal PercentualDespesaAlocadaMarkup { get; set; }

		[Column(Name = "PR_II")]
		public Decimal PercentualII { get; set; }

		[Column(Name = "PR_INSS")]
		public Decimal PercentualInss { get; set; }

		[Column(Name = "PR_IRRF")]
		public Decimal PercentualIrrf { get; set; }

		[Column(Name = "PR_REDUCAO_ST")]
		public Decimal PercentualReducaoSt { get; set; }

		[Column(Name = "VL_CUSTO_FINAL")]
		public Decimal ValorCustoFinal { get; set; }
		
		[Column(Name = "VL_CUSTO_GERENCIAL")]
		public Decimal ValorCustoGerencial { get; set; }
		
		[Column(Name = "VL_CUSTO_REPOSICAO")]
		public Decimal ValorCustoReposicao { get; set; }

		[Column(Name = "VL_FATOR_CONVERSAO_UNIDADE_TRIBUTAVEL")]
		public Decimal ValorFatorConversaoUnidadeTributavel { get; set; }

		/// <summary>
		/// The minimum retention values come in pairs for INSS, IRRF and ISS, each with a _PF twin.
		/// The class holds both values and picks neither.
		/// </summary>
		[Column(Name = "VL_MINIMO_RETENCAO_INSS")]
		public Decimal ValorMinimoRetencaoInss { get; set; }

		[Column(Name = "VL_MINIMO_RETENCAO_INSS_PF")]
		public Decimal ValorMinimoRetencaoInssPf { get; set; }

		[Column(Name = "VL_MINIMO_RETENCAO_IRRF")]
		public Decimal ValorMinimoRetencaoIrrf { get; set; }

		[Column(Name = "VL_MINIMO_RETENCAO_IRRF_PF")]
		public Decimal ValorMinimoRetencaoIrrfPf { get; set; }

		[Column(Name = "VL_MINIMO_RETENCAO_ISS")]
		public Decimal ValorMinimoRetencaoIss { get; set; }

		[Column(Name = "VL_MINIMO_RETENCAO_ISS_PF")]
		public Decimal ValorMinimoRetencaoIssPf { get; set; }
		
		[Column(Name = "VL_MINIMO_VENDA")]
		public Decimal ValorMinimoVenda { get; set; }

		[Column(Name = "VL_PIS_COFINS_CSLL_RETIDO")]
		public Decimal ValorPisCofinsCsllRetido { get; set; }

		[Column(Name = "VL_VALOR_PAUTA")]
		public Decimal ValorPauta { get; set; }
		
		/// <summary>
		/// VL_VENDA and VL_VENDA_DOIS are two independent Decimal columns, loaded and kept without
		/// any link between them.
		/// </summary>
		[Column(Name = "VL_VENDA")]
		public Decimal ValorVenda { get; set; }

		[Column(Name = "VL_VENDA_DOIS")]
		public Decimal ValorVendaDois { get; set; }

		/// <summary>
		/// Every X_ column maps to a non-nullable Boolean, so a NULL in any of them fails the row
		/// load just as it does for the Int32 and Decimal columns.
		/// </summary>
		[Column(Name = "X_AGROTOXICO")]
		public Boolean Agrotoxico { get; set; }

		[Column(Name = "X_ALTEROU_DADO_BANCO")]
		public Boolean AlterouDadoBanco { get; set; }

		[Column(Name = "X_ATIVAR_RASTREABILIDADE")]
		public Boolean AtivarRastreabilidade { get; set; }
		
		[Column(Name = "X_ATIVO")]
		public Boolean Ativo { get; set; }

		[Column(Name = "X_ATUALIZA_CUSTO_MATERIA_PRIMA_OS")]
		public Boolean AtualizaCustoMateriaPrimaOs { get; set; }

		[Column(Name = "X_CALCULA_FCP")]
		public Boolean CalcularFcp { get; set; }

		[Column(Name = "X_CALCULA_FCP_ST")]
		public Boolean CalcularFcpSt { get; set; }

		[Column(Name = "X_CALCULA_METRO_CUBICO")]
		public Boolean CalcularMetroCubico { get; set; }

		[Column(Name = "X_CALCULA_METRO_LINEAR")]
		public Boolean CalcularMetroLinear { get; set; }

		[Column(Name = "X_CALCULA_METRO_QUADRADO")]
		public Boolean CalcularMetroQuadrado { get; set; }

		[Column(Name = "X_CONTROLADO")]
		public Boolean Controlado { get; set; }

		[Column(Name = "X_CONTROLAR_PAUTA_FORA_UF")]
		public Boolean ControlarPautaForaUf { get; set; }

		[Column(Name = "X_EXIBIR_PDV")]
		public Boolean ExibirPdv { get; set; }

		[Column(Name = "X_EXIBIR_RELATORIO_INVENTARIO")]
		public Boolean ExibirRelatorioInventario { get; set; }

		[Column(Name = "X_GERA_COMISSAO")]
		public Boolean GerarComissao { get; set; }

		[Column(Name = "X_GERA_DACON")]
		public Boolean GerarDacon { get; set; }

		[Column(Name = "X_INCENTIVO_FISCAL")]
		public Boolean IncentivoFiscal { get; set; }

		[Column(Name = "X_INTEGRACAO_PEDIDO_WEB")]
		public Boolean IntegracaoPedidoWeb { get; set; }

		[Column(Name = "X_ISENTO_COFINS")]
		public Boolean IsentoCofins { get; set; }

		[Column(Name = "X_ISENTO_PIS")]
		public Boolean IsentoPis { get; set; }

		[Column(Name = "X_LEMBRETE_VENDA_OBS")]
		public Boolean LembreteVendaObservacao { get; set; }

		/// <summary>
		/// The Retem flags cover the same six taxes as the retained cost-centre and account
		/// columns. Note that the CSLL flag's column is spelled X_RETEM_CSSL, and queries must use
		/// that exact name.
		/// </summary>
		[Column(Name = "X_RETEM_COFINS")]
		public Boolean RetemCofins { get; set; }

		[Column(Name = "X_RETEM_CSSL")]
		public Boolean RetemCssl { get; set; }

		[Column(Name = "X_RETEM_INSS")]
		public Boolean RetemInss { get; set; }

		[Column(Name = "X_RETEM_IRRF")]
		public Boolean RetemIrrf { get; set; }

		[Column(Name = "X_RETEM_ISS")]
		public Boolean RetemIss { get; set; }

		[Column(Name = "X_RETEM_PIS")]
		public Boolean RetemPis { get; set; }

		[Column(Name = "X_SERVICO")]
		public Boolean Servico { get; set; }

		[Column(Name = "X_VALIDA_FLEX")]
		public Boolean ValidarFlex { get; set; }

		/// <summary>
		/// Despite the Valor name, this is a Boolean flag read from X_VALOR_ISS_RETIDO. It is
		/// separate from RetemIss above, and the class does not link the two.
		/// </summary>
		[Column(Name = "X_VALOR_ISS_RETIDO")]
		public Boolean ValorIssRetido { get; set; }

		[Column(Name = "X_VL_VENDA_EDITADO_MARKUP")]
		public Boolean ValorVendaEditadoMarkup { get; set; }

		/// <summary>
		/// These final columns follow the X_ block rather than the alphabetical column order used
		/// above. Order has no effect, because LINQ to SQL binds by Column Name. When the column is
		/// numeric, a stored number that matches no named TipoControleArmamento member still loads,
		/// since a C# enum can hold any value of its underlying type.
		/// </summary>
		[Column(Name = "CD_CONTROLE_ARMAMENTO")]
		public TipoControleArmamento ControleArmamento { get; set; }
		
		[Column(Name = "X_CONTROLE_ESTOQUE_LOTE")]
		public Boolean ControleEstoqueLote { get; set; }

		/// <summary>
		/// Nullable, so a material without a calibre loads with null here while the other columns
		/// load normally.
		/// </summary>
		[Column(Name = "CD_CALIBRE")]
		public Nullable<Int32> CodigoCalibre { get; set; }

		[Column(Name = "X_USAR_CONTROLE_NUMERO_SERIE")]
		public Boolean UsarControleNumeroSerie { get; set; }

		/// <summary>
		/// These three NR_ columns are non-nullable Int32, so each loaded row needs a value in all
		/// of them, even for materials they have no bearing on.
		/// </summary>
		[Column(Name = "NR_TIPO_MOVIMENTACAO_BENS")]
		public Int32 NumeroTipoMovimentacaoBens { get; set; }

		[Column(Name = "NR_CATEGORIA_SERVICO")]
		public Int32 NumeroCategoriaServico { get; set; }

		[Column(Name = "NR_TIPO_OBJETO")]
		public Int32 NumeroTipoObjeto { get; set; }

		/// <summary>
		/// Like every mapped property, this one is selected by every query on Material.
		/// TBL_MATERIAIS must therefore have the column, or any such query fails with an invalid
		/// column error from the database; the same holds for any Column added later.
		/// </summary>
		[Column(Name = "X_UTILIZA_TRIBUTACAO_IBS_CBS_PRODUTO")]
		public Boolean UtilizaTributacaoIbsCbsProduto { get; set; }
	}
}
