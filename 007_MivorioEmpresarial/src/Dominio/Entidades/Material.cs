/*
 * Maps three SQL tables to plain classes through LINQ to SQL's Table and Column attributes, so
 * that a DataContext can query, materialize, insert and update their rows. Materials point to a
 * subgroup through cdSubgrupo, and a subgroup points to a group through cdGrupo, giving the chain
 * material to subgroup to group. No Association attributes are declared, so that chain is followed
 * only by explicit joins or separate lookups on those integer codes. The classes hold no logic, no
 * shared state and no constructors; every value is whatever the DataContext or the caller assigns.
 */
namespace Mivorio.Empresarial.Dominio.Entidades {
    using System;
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using Mivorio.Empresarial.Dominio.Atributos;
	
	/// <summary>
	/// The Table name, not the class name, decides which table the DataContext reads and writes.
	/// Each Column attribute likewise sets the SQL column by its Name, whatever the property is
	/// called. A property without a Column attribute would be ignored by the mapping.
	/// </summary>
	[Table(Name="TBL_MATERIAIS")]
	public class Material {
		
		/// <summary>
		/// This is the only key column of the class, and LINQ to SQL uses it for identity tracking
		/// and for the WHERE clause of updates and deletes. It is not marked IsDbGenerated, so the
		/// caller must set a unique code before inserting. The SearchColumn and Filter attributes
		/// come from the project's own attribute namespace and carry only a display name and a
		/// width. The widths here and on dsMaterial are 10 and 90, which add up to 100.
		/// </summary>
		[Column(Name="CD_MATERIAL", IsPrimaryKey=true)]
		[SearchColumn(Name ="Código", Width = 10)]
		[Filter(Name ="Código")]
		public int cdMaterial { get; set; }
		
		[Column(Name="CD_UNIDADE")]
		public int cdUnidade { get; set; }
		
		/// <summary>
		/// This matches MaterialSubGrupo.cdSubgrupo. Nothing in the mapping enforces that the code
		/// exists, because no association is declared.
		/// </summary>
		[Column(Name="CD_SUBGRUPO")]
		public int cdSubgrupo { get; set; }
		
		[Column(Name="CD_TIPO_ITEM")]
		public string cdTipoItem { get; set; }
		
		[Column(Name="CD_USUARIO")]
		public int cdUsuario { get; set; }
		
		[Column(Name="CD_USUARIOAT")]
		public int cdUsuarioat { get; set; }
		
		/// <summary>
		/// Nullable&lt;int&gt; lets a NULL in the column come back as null. The plain int, decimal,
		/// bool and DateTime properties have no such slot, so a NULL read into one of them cannot
		/// be stored.
		/// </summary>
		[Column(Name="CD_CME_DUF")]
		public Nullable<int> cdCmeDuf { get; set; }
		
		[Column(Name="CD_CME_FUF")]
		public Nullable<int> cdCmeFuf { get; set; }
		
		[Column(Name="CD_CODBARRA")]
		public string cdCodbarra { get; set; }
		
		[Column(Name="CD_IMPORTACAO")]
		public string cdImportacao { get; set; }
		
		[Column(Name="CD_MARCA")]
		public Nullable<int> cdMarca { get; set; }
		
		[Column(Name="CD_CODFISCAL")]
		public Nullable<int> cdCodfiscal { get; set; }
		
		[Column(Name="CD_NCM")]
		public string cdNcm { get; set; }
		
		[Column(Name="CD_EX")]
		public string cdEx { get; set; }
		
		[Column(Name="CD_GENERO")]
		public string cdGenero { get; set; }
		
		[Column(Name="CD_IDENTIFICACAO")]
		public string cdIdentificacao { get; set; }
		
		[Column(Name="CD_ORIGEM")]
		public int cdOrigem { get; set; }
		
		/// <summary>
		/// This is the second column with SearchColumn and Filter attributes, so searches expose
		/// two columns: the code and this description.
		/// </summary>
		[Column(Name="DS_MATERIAL")]
		[SearchColumn(Name = "Descrição", Width = 90)]
		[Filter(Name = "Descrição")]
		public string dsMaterial { get; set; }
		
		[Column(Name="DS_MATERIAL_NF")]
		public string dsMaterialNf { get; set; }
		
		/// <summary>
		/// Plain decimal properties start at 0. On insert, every mapped column is sent with its
		/// current value, so a stock, price or rate left unset is written as 0 rather than as NULL
		/// or a database default.
		/// </summary>
		[Column(Name="NR_ESTOQUE_DISPONIVEL")]
		public decimal nrEstoqueDisponivel { get; set; }
		
		[Column(Name="NR_ESTOQUE_RESERVADO")]
		public decimal nrEstoqueReservado { get; set; }
		
		[Column(Name="NR_ESTOQUE_MINIMO")]
		public decimal nrEstoqueMinimo { get; set; }
		
		[Column(Name="NR_ESTOQUE_MAXIMO")]
		public decimal nrEstoqueMaximo { get; set; }
		
		[Column(Name="NR_DIAS_REPOSICAO")]
		public int nrDiasReposicao { get; set; }
		
		[Column(Name="NR_PESO_BRUTO")]
		public decimal nrPesoBruto { get; set; }
		
		[Column(Name="NR_PESO_LIQUIDO")]
		public decimal nrPesoLiquido { get; set; }
		
		[Column(Name="NR_MARGEM_SITUACAO_TRIBUTARIA")]
		public decimal nrMargemSituacaoTributaria { get; set; }
		
		[Column(Name="NR_PERCENTUAL_RED_ICMS")]
		public decimal nrPercentualRedIcms { get; set; }
		
		[Column(Name="AL_IPI")]
		public decimal alIpi { get; set; }
		
		[Column(Name="AL_ICMS_DENTRO_UF")]
		public decimal alIcmsDentroUf { get; set; }
		
		[Column(Name="AL_FUNRURAL")]
		public decimal alFunrural { get; set; }
		
		[Column(Name="VL_CUSTO_REPOSICAO")]
		public decimal vlCustoReposicao { get; set; }
		
		[Column(Name="VL_VENDA")]
		public decimal vlVenda { get; set; }
		
		[Column(Name="VL_MINIMO_VENDA")]
		public decimal vlMinimoVenda { get; set; }
		
		[Column(Name="NR_PERCENTUAL_COMISSAO")]
		public decimal nrPercentualComissao { get; set; }
		
		[Column(Name="NR_INDICE")]
		public decimal nrIndice { get; set; }
		
		/// <summary>
		/// byte[] is a reference type, so a null photo is kept as null and an image can be stored
		/// or omitted freely.
		/// </summary>
		[Column(Name="IM_FOTO")]
		public byte[] imFoto { get; set; }
		
		/// <summary>
		/// Bool columns default to false in a new object. A material created in code is therefore
		/// inactive and exempt from nothing until these flags are set.
		/// </summary>
		[Column(Name="X_ATIVO")]
		public bool xAtivo { get; set; }
		
		[Column(Name="X_ISENTO_COFINS")]
		public bool xIsentoCofins { get; set; }
		
		[Column(Name="X_ISENTO_PIS")]
		public bool xIsentoPis { get; set; }
		
		/// <summary>
		/// If the caller leaves this unset, it stays DateTime.MinValue, and that value is what goes
		/// to the database on insert. Nothing in this class fills in the registration or update
		/// dates.
		/// </summary>
		[Column(Name="DT_CADASTRO")]
		public System.DateTime dtCadastro { get; set; }
		
		[Column(Name="DT_ATUALIZACAO")]
		public System.DateTime dtAtualizacao { get; set; }
		
		[Column(Name="X_GERA_DACON")]
		public bool xGeraDacon { get; set; }
		
		[Column(Name="X_INCENTIVO_FISCAL")]
		public bool xIncentivoFiscal { get; set; }
		
		[Column(Name="VL_VALOR_PAUTA")]
		public decimal vlValorPauta { get; set; }
		
		[Column(Name="X_CONTROLAR_PAUTA_FORA_UF")]
		public bool xControlarPautaForaUf { get; set; }
		
		[Column(Name="DS_OBS")]
		public string dsObs { get; set; }
		
		[Column(Name="X_AGROTOXICO")]
		public bool xAgrotoxico { get; set; }
		
		[Column(Name="PR_II")]
		public decimal prIi { get; set; }
		
		[Column(Name="CD_CLASSIFICACAO")]
		public Nullable<int> cdClassificacao { get; set; }
		
		[Column(Name="NR_CERTIFICADO")]
		public string nrCertificado { get; set; }
		
		[Column(Name="DS_UF_CERTIFICADO")]
		public string dsUfCertificado { get; set; }
		
		[Column(Name="NR_SITTRIBUTARIA_ECF")]
		public string nrSittributariaEcf { get; set; }
		
		/// <summary>
		/// The CLR type here is bool despite the nr prefix, and the mapping converts through the
		/// property type, so values come back as true or false.
		/// </summary>
		[Column(Name="NR_INDICADOR_ARREDONDAMENTO")]
		public bool nrIndicadorArredondamento { get; set; }
		
		[Column(Name="NR_INDICADOR_PRODUCAO")]
		public bool nrIndicadorProducao { get; set; }
		
		[Column(Name="X_SERVICO")]
		public bool xServico { get; set; }
		
		[Column(Name="CD_LISTA_SERVICO")]
		public Nullable<int> cdListaServico { get; set; }
		
		[Column(Name="AL_ISS")]
		public decimal alIss { get; set; }
		
		[Column(Name="X_RETEM_IRRF")]
		public bool xRetemIrrf { get; set; }
		
		[Column(Name="X_RETEM_INSS")]
		public bool xRetemInss { get; set; }
		
		[Column(Name="X_RETEM_COFINS")]
		public bool xRetemCofins { get; set; }
		
		[Column(Name="X_RETEM_PIS")]
		public bool xRetemPis { get; set; }
		
		[Column(Name="X_RETEM_CSSL")]
		public bool xRetemCssl { get; set; }
		
		[Column(Name="CD_SERVICO_ANTIGO")]
		public Nullable<int> cdServicoAntigo { get; set; }
		
		[Column(Name="X_CONTROLADO")]
		public bool xControlado { get; set; }
		
		[Column(Name="DS_OBSNF")]
		public string dsObsnf { get; set; }
		
		[Column(Name="PR_INSS")]
		public decimal prInss { get; set; }
		
		[Column(Name="DS_LOCALIZACAO_ESTOQUE")]
		public string dsLocalizacaoEstoque { get; set; }
		
		[Column(Name="CD_CONTA_CTB")]
		public Nullable<int> cdContaCtb { get; set; }
		
		[Column(Name="CD_LOCALIZACAO_ESTOQUE_CADASTRO")]
		public Nullable<int> cdLocalizacaoEstoqueCadastro { get; set; }
		
		[Column(Name="X_RETEM_ISS")]
		public bool xRetemIss { get; set; }
		
		[Column(Name="CD_MATERIAL_FRACIONADO")]
		public Nullable<int> cdMaterialFracionado { get; set; }
		
		[Column(Name="NR_DENSIDADE")]
		public decimal nrDensidade { get; set; }
		
		[Column(Name="CD_INTELIGENTE")]
		public string cdInteligente { get; set; }
		
		[Column(Name="NR_ALTURA")]
		public decimal nrAltura { get; set; }
		
		[Column(Name="NR_LARGURA")]
		public decimal nrLargura { get; set; }
		
		[Column(Name="NR_COMPRIMENTO")]
		public decimal nrComprimento { get; set; }
		
		[Column(Name="NR_ESPESSURA")]
		public decimal nrEspessura { get; set; }
		
		[Column(Name="CD_CONTA_CTB_APRAZO")]
		public Nullable<int> cdContaCtbAprazo { get; set; }
		
		[Column(Name="CD_FINAME")]
		public string cdFiname { get; set; }
		
		[Column(Name="CD_TIPO")]
		public Nullable<int> cdTipo { get; set; }
		
		[Column(Name="CD_FORMA")]
		public Nullable<int> cdForma { get; set; }
		
		[Column(Name="CD_MODELO")]
		public Nullable<int> cdModelo { get; set; }
		
		[Column(Name="VL_VENDA_DOIS")]
		public decimal vlVendaDois { get; set; }
		
		[Column(Name="VL_CUSTO_GERENCIAL")]
		public decimal vlCustoGerencial { get; set; }
		
		[Column(Name="NR_CONCENTRACAO")]
		public decimal nrConcentracao { get; set; }
		
		[Column(Name="VL_MINIMO_RETENCAO_INSS")]
		public decimal vlMinimoRetencaoInss { get; set; }
		
		[Column(Name="X_ALTEROU_DADO_BANCO")]
		public bool xAlterouDadoBanco { get; set; }
		
		[Column(Name="NR_MARGEM_SITUACAO_TRIBUTARIA_SIMPLES")]
		public decimal nrMargemSituacaoTributariaSimples { get; set; }
		
		[Column(Name="NR_LUCRO_ESTIMADO")]
		public decimal nrLucroEstimado { get; set; }
		
		[Column(Name="NR_LUCRO_MINIMO_ESTIMADO")]
		public decimal nrLucroMinimoEstimado { get; set; }
		
		[Column(Name="X_EXIBIR_PDV")]
		public bool xExibirPdv { get; set; }
		
		[Column(Name="VL_MINIMO_RETENCAO_INSS_PF")]
		public decimal vlMinimoRetencaoInssPf { get; set; }
		
		[Column(Name="CD_FORNECEDOR")]
		public Nullable<int> cdFornecedor { get; set; }
		
		[Column(Name="CD_TIPO_EMBALAGEM")]
		public Nullable<int> cdTipoEmbalagem { get; set; }
		
		[Column(Name="CD_GRADE_TRIBUTARIA")]
		public Nullable<int> cdGradeTributaria { get; set; }
		
		/// <summary>
		/// A string code is kept as text, so leading zeros and non-numeric codes are preserved
		/// exactly as stored.
		/// </summary>
		[Column(Name="CD_FILIAL_MATERIAL")]
		public string cdFilialMaterial { get; set; }

		/// <summary>
		/// The property name breaks the prefix pattern used elsewhere. The column name
		/// X_CALCULA_FCP is what binds it, so renaming the property does not affect the SQL.
		/// </summary>
		[Column(Name="X_CALCULA_FCP")]
		public bool calculaFCP { get; set; }
	}
	
	/// <summary>
	/// This is the top of the material hierarchy. Subgroups refer to it by cdGrupo, and materials
	/// reach it only through their subgroup.
	/// </summary>
	[Table(Name="TBL_MATERIAIS_GRUPO")]
	public class MaterialGrupo {
		
		/// <summary>
		/// This is the sole key of the group table and is not generated by the database, so the
		/// caller supplies it. MaterialSubGrupo.cdGrupo must hold one of these values for the chain
		/// to resolve.
		/// </summary>
		[Column(Name="CD_GRUPO", IsPrimaryKey=true)]
		public int cdGrupo { get; set; }
		
		[Column(Name="CD_USUARIO")]
		public int cdUsuario { get; set; }
		
		[Column(Name="CD_USUARIOAT")]
		public int cdUsuarioat { get; set; }
		
		[Column(Name="DS_GRUPO")]
		public string dsGrupo { get; set; }
		
		[Column(Name="DT_CADASTRO")]
		public System.DateTime dtCadastro { get; set; }
		
		[Column(Name="DT_ATUALIZACAO")]
		public System.DateTime dtAtualizacao { get; set; }
		
		[Column(Name="DS_OBS")]
		public string dsObs { get; set; }
		
		[Column(Name="CD_GRUPO_MIVORIO_TRIBUTARIO")]
		public Nullable<int> cdGrupoMivorioTributario { get; set; }
		
		[Column(Name="X_ATIVO")]
		public bool xAtivo { get; set; }
		
		[Column(Name="DS_CLASSIFICACAO")]
		public string dsClassificacao { get; set; }
	}
	
	/// <summary>
	/// This is the middle of the hierarchy, holding per-subgroup accounting and cost-centre codes
	/// beside descriptive fields. Material.cdSubgrupo refers to its key.
	/// </summary>
	[Table(Name="TBL_MATERIAIS_SUBGRUPO")]
	public class MaterialSubGrupo {
		
		/// <summary>
		/// This is the sole key of the subgroup table and is supplied by the caller on insert. It
		/// is the value stored in Material.cdSubgrupo.
		/// </summary>
		[Column(Name="CD_SUBGRUPO", IsPrimaryKey=true)]
		public int cdSubgrupo { get; set; }
		
		/// <summary>
		/// This is a plain int, so every subgroup must carry a group code. A NULL here could not be
		/// read into this property.
		/// </summary>
		[Column(Name="CD_GRUPO")]
		public int cdGrupo { get; set; }
		
		[Column(Name="CD_USUARIO")]
		public int cdUsuario { get; set; }
		
		[Column(Name="CD_USUARIOAT")]
		public int cdUsuarioat { get; set; }
		
		/// <summary>
		/// These two column names are the same as the ones mapped on Material. No relation between
		/// the two is declared, so any link between them is made outside these classes.
		/// </summary>
		[Column(Name="CD_CME_DUF")]
		public Nullable<int> cdCmeDuf { get; set; }
		
		[Column(Name="CD_CME_FUF")]
		public Nullable<int> cdCmeFuf { get; set; }
		
		[Column(Name="DS_SUBGRUPO")]
		public string dsSubgrupo { get; set; }
		
		[Column(Name="DT_CADASTRO")]
		public System.DateTime dtCadastro { get; set; }
		
		[Column(Name="DT_ATUALIZACAO")]
		public System.DateTime dtAtualizacao { get; set; }
		
		[Column(Name="DS_OBS")]
		public string dsObs { get; set; }
		
		[Column(Name="NR_ONU")]
		public string nrOnu { get; set; }
		
		[Column(Name="NR_CLASSE_RISCO")]
		public string nrClasseRisco { get; set; }
		
		[Column(Name="DS_GRUPO_EMBARQUE")]
		public string dsGrupoEmbarque { get; set; }
		
		[Column(Name="CD_CONTA_CTB")]
		public Nullable<int> cdContaCtb { get; set; }
		
		/// <summary>
		/// This defaults to 0 like the other decimals, so a new subgroup saved without it stores a
		/// zero minimum margin.
		/// </summary>
		[Column(Name="VL_MARGEM_MINIMA")]
		public decimal vlMargemMinima { get; set; }
		
		[Column(Name="CD_CONTA_GERENCIAL_SAIDA")]
		public Nullable<int> cdContaGerencialSaida { get; set; }
		
		[Column(Name="CD_CONTA_GERENCIAL_ENTRADA")]
		public Nullable<int> cdContaGerencialEntrada { get; set; }
		
		[Column(Name="CD_CONTA_CTB_APRAZO")]
		public Nullable<int> cdContaCtbAprazo { get; set; }
		
		[Column(Name="NR_LUCRO_ESTIMADO")]
		public decimal nrLucroEstimado { get; set; }
		
		[Column(Name="NR_LUCRO_MINIMO_ESTIMADO")]
		public decimal nrLucroMinimoEstimado { get; set; }
		
		/// <summary>
		/// All the account and cost-centre codes from here down are nullable. A subgroup can leave
		/// any of them empty, and readers must handle null for each one separately.
		/// </summary>
		[Column(Name="CD_CENTRO_CUSTO_VENDA")]
		public Nullable<int> cdCentroCustoVenda { get; set; }
		
		[Column(Name="CD_CENTRO_CUSTO_COMPRA")]
		public Nullable<int> cdCentroCustoCompra { get; set; }
		
		[Column(Name="CD_GRADE_TRIBUTARIA")]
		public Nullable<int> cdGradeTributaria { get; set; }
		
		[Column(Name="CD_CONTA_GERENCIAL_PIS_RETIDO")]
		public Nullable<int> cdContaGerencialPisRetido { get; set; }
		
		[Column(Name="CD_CONTA_GERENCIAL_COFINS_RETIDO")]
		public Nullable<int> cdContaGerencialCofinsRetido { get; set; }
		
		[Column(Name="CD_CONTA_GERENCIAL_IRRF_RETIDO")]
		public Nullable<int> cdContaGerencialIrrfRetido { get; set; }
		
		[Column(Name="CD_CONTA_GERENCIAL_INSS_RETIDO")]
		public Nullable<int> cdContaGerencialInssRetido { get; set; }
		
		[Column(Name="CD_CONTA_GERENCIAL_CSLL_RETIDO")]
		public Nullable<int> cdContaGerencialCsllRetido { get; set; }
		
		[Column(Name="CD_CONTA_GERENCIAL_ISS_RETIDO")]
		public Nullable<int> cdContaGerencialIssRetido { get; set; }
		
		[Column(Name="CD_CENTRO_CUSTO_PIS_RETIDO")]
		public Nullable<int> cdCentroCustoPisRetido { get; set; }
		
		[Column(Name="CD_CENTRO_CUSTO_COFINS_RETIDO")]
		public Nullable<int> cdCentroCustoCofinsRetido { get; set; }
		
		[Column(Name="CD_CENTRO_CUSTO_IRRF_RETIDO")]
		public Nullable<int> cdCentroCustoIrrfRetido { get; set; }
		
		[Column(Name="CD_CENTRO_CUSTO_INSS_RETIDO")]
		public Nullable<int> cdCentroCustoInssRetido { get; set; }
		
		[Column(Name="CD_CENTRO_CUSTO_CSLL_RETIDO")]
		public Nullable<int> cdCentroCustoCsllRetido { get; set; }
		
		[Column(Name="CD_CENTRO_CUSTO_ISS_RETIDO")]
		public Nullable<int> cdCentroCustoIssRetido { get; set; }
		
		[Column(Name="X_ATIVO")]
		public bool xAtivo { get; set; }
		
		[Column(Name="DS_CLASSIFICACAO")]
		public string dsClassificacao { get; set; }

		/// <summary>
		/// The last two mappings follow the same nullable pattern. A new retention or cost column
		/// added later needs its own Column attribute with the exact SQL name to take part in
		/// queries and inserts.
		/// </summary>
		[Column(Name="CD_CENTRO_CUSTO_VENDA_CUSTO_MEDIO")]
		public Nullable<int> cdCentroCustoVendaCustoMedio { get; set; }

		[Column(Name="CD_CONTA_GERENCIAL_VENDA_CUSTO_MEDIO")]
		public Nullable<int> cdContaGerencialVendaCustoMedio { get; set; }
	}
}
