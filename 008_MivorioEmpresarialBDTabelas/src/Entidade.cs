/*
 * Maps one row of the TBL_ENTIDADES table onto a plain LinqToDB entity, and adds DataAnnotations
 * metadata for code that edits or validates it. LinqToDB reads the Table and Column attributes to
 * build SELECT, INSERT, UPDATE and DELETE statements, copying each column into the property it
 * decorates. Display and Required are read only by annotation-aware code, such as validators and
 * UI labels; LinqToDB ignores them when it writes. The class holds no logic of its own: no
 * property is derived from another, so the caller must keep paired columns in step. Its one
 * navigation property, Cidades, links the row's city code to a Cidade row for queries that join or
 * eager-load it.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.Entities.Entidades;
using System;
using System.ComponentModel.DataAnnotations;

namespace Mivorio.Empresarial.BD.Tabelas
{
    /// <summary>
    /// The table name is used as written in every generated statement. LinqToDB's default mapping
    /// requires ColumnAttribute on a table class, so a newly added property without it is neither
    /// read nor written.
    /// </summary>
    [TableAttribute(Name = "TBL_ENTIDADES")]
    public class Entidade : TabelaBase
    {
        /// <summary>
        /// As the key, this value goes into the WHERE clause when an instance is updated or
        /// deleted, not into the SET list. SkipOnInsert leaves it out of INSERT, so the database
        /// must supply the key. Afterwards the instance keeps whatever it held before (0 for a new
        /// one) unless the caller reads the key back, for example with InsertWithInt32Identity.
        /// </summary>
        [ColumnAttribute(Name = "CD_ENTIDADE", IsPrimaryKey = true, SkipOnInsert = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// Required is checked only when DataAnnotations validation runs. For strings it rejects
        /// null, empty and whitespace-only text by default, so "   " fails just as null does.
        /// Validation messages and labels show the Display text, not the property name.
        /// </summary>
        [ColumnAttribute(Name = "DS_ENTIDADE")]
        [Display(Name = "Razão Social")]
        [Required]
        public string Nome { get; set; }

        /// <summary>
        /// Stored exactly as given. Nothing in this class copies it into
        /// NumeroCPFCNPJSemFormatacao, so a caller that changes this value must set that column
        /// too, or the two will differ.
        /// </summary>
        [ColumnAttribute(Name = "NR_CPFCNPJ")]
        [Display(Name = "CPF/CNPJ")]
        [Required]
        public string NumeroCPFCNPJ { get; set; }

        /// <summary>
        /// Has no Required attribute, so validation passes with null here even when the formatted
        /// number above is filled.
        /// </summary>
        [ColumnAttribute(Name = "NR_CPFCNPJ_SEM_FORMATO")]
        public string NumeroCPFCNPJSemFormatacao { get; set; }

        /// <summary>
        /// Required applies to every row, including rows whose ProdutorRural flag is false, because
        /// the class does not tie this field to that flag.
        /// </summary>
        [ColumnAttribute(Name = "NR_IE_PRODUTOR_RURAL")]
        [Display(Name = "Inscrição Produtor")]
        [Required]
        public string NumeroInscricaoProdutor { get; set; }

        /// <summary>
        /// Kept as text, so a value with a leading zero, such as "01000-000", round-trips
        /// unchanged; a numeric column would drop the zero.
        /// </summary>
        [ColumnAttribute(Name = "NR_CEP")]
        [Display(Name = "Cep")]
        [Required]
        public string CEP { get; set; }

        /// <summary>
        /// Required has no effect on a non-nullable int: it is never null, so a new instance passes
        /// with 0. This value is also the ThisKey of the Cidades association, so the join finds a
        /// city only when it equals that city's Codigo.
        /// </summary>
        [ColumnAttribute(Name = "CD_CIDADE")]
        [Display(Name = "Cidade")]
        [Required]
        public int CodigoCidade { get; set; }

        [ColumnAttribute(Name = "DS_ENDERECO")]
        [Display(Name = "Endereço")]
        [Required]
        public string Endereco { get; set; }

        [ColumnAttribute(Name = "DS_BAIRRO")]
        [Display(Name = "Bairro")]
        [Required]
        public string Bairro { get; set; }

        /// <summary>
        /// Unlike CodigoCidade, this is an int?, so Required does reject null here. If validation
        /// is skipped, the column can still receive NULL.
        /// </summary>
        [ColumnAttribute(Name = "NR_NUMERO")]
        [Display(Name = "Número")]
        [Required]
        public int? NumeroEndereco { get; set; }

        /// <summary>
        /// Non-nullable and without Required, so a new instance writes 0 on insert unless the
        /// caller sets it.
        /// </summary>
        [ColumnAttribute(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }

        /// <summary>
        /// Nullable reference codes like this one write NULL when left unset, while the plain int
        /// codes write 0. Choose the type to match how the column should look when no reference
        /// exists.
        /// </summary>
        [ColumnAttribute(Name = "CD_TIPO")]
        public int? CodigoTipo { get; set; }

        [ColumnAttribute(Name = "CD_TRIBUTACAO")]
        public int CodigoTributacao { get; set; }

        [ColumnAttribute(Name = "NR_INSCMUNICIPAL")]
        public string InscricaoMunicipal { get; set; }

        [ColumnAttribute(Name = "NR_DDD")]
        [Display(Name = "DDD Telefone")]
        public string NumeroDdd { get; set; }

        [ColumnAttribute(Name = "NR_DDD_CELULAR")]
        [Display(Name = "DDD Celular")]
        public string CelularDdd { get; set; }

        [ColumnAttribute(Name = "NR_CELULAR")]
        [Display(Name = "Celular")]
        public string Celular { get; set; }

        [ColumnAttribute(Name = "NR_DDD_FAX")]
        [Display(Name = "DDD Fax")]
        public string FaxDdd { get; set; }

        [ColumnAttribute(Name = "NR_FAX")]
        [Display(Name = "Fax")]
        public string Fax { get; set; }

        [ColumnAttribute(Name = "DS_FANTASIA")]
        [Display(Name = "Nome Fantasia")]
        public string NomeFantasia { get; set; }

        /// <summary>
        /// Optional date: null is written as NULL, and the class has no range or past-date check.
        /// </summary>
        [ColumnAttribute(Name = "DT_ANIVERSARIO")]
        [Display(Name = "Dt. Nascimento")]
        public DateTime? DataAniversario { get; set; }

        [ColumnAttribute(Name = "DS_CONTATO")]
        [Display(Name = "Nome Contato")]
        public string NomeContato { get; set; }

        [ColumnAttribute(Name = "NR_REGISTRO_INTERNACIONAL")]
        [Display(Name = "Registro Internacional")]
        public string RegistroInternacional { get; set; }

        /// <summary>
        /// Money columns use decimal, which stores values such as 0.1 exactly. Non-nullable
        /// decimals write 0 for a new instance that is never assigned, so a stored 0 cannot be told
        /// apart from a value never entered.
        /// </summary>
        [ColumnAttribute(Name = "VL_SALARIO")]
        [Display(Name = "Salário")]
        public decimal Salario { get; set; }

        [ColumnAttribute(Name = "VL_RENDA_FAMILIAR")]
        [Display(Name = "Renda Familiar")]
        public decimal RendaFamiliar { get; set; }

        [ColumnAttribute(Name = "VL_OUTRAS_RENDAS")]
        [Display(Name = "Outras Rendas")]
        public decimal OutrasRendas { get; set; }

        [ColumnAttribute(Name = "VL_ALUGUEL")]
        [Display(Name = "Valor Aluguel")]
        public decimal ValorAluguel { get; set; }

        [ColumnAttribute(Name = "VL_PARCELA_FINANCIAMENTO_RESIDENCIA")]
        [Display(Name = "Valor Financiamento")]
        public decimal ValorParcelaFinanciamentoResidencial { get; set; }

        [ColumnAttribute(Name = "DS_EMPREGO_ANTERIOR")]
        [Display(Name = "Emprego Anterior")]
        public string EmpregoAnterior { get; set; }

        [ColumnAttribute(Name = "DS_TEMPO_RESIDENCIA")]
        [Display(Name = "Tempo de Residência")]
        public string TempoResidencia { get; set; }

        [ColumnAttribute(Name = "DS_TIPO_RESIDENCIA")]
        [Display(Name = "Tipo de Residência")]
        public string TipoResidencia { get; set; }

        [ColumnAttribute(Name = "DS_CONJUGUE")]
        [Display(Name = "Cônjuge")]
        public string Conjugue { get; set; }

        [ColumnAttribute(Name = "DT_NASCIMENTO_CONJUGE")]
        [Display(Name = "Dt. Nascimento Cônjuge")]
        public DateTime? DataNascimentoConjugue { get; set; }

        [ColumnAttribute(Name = "DS_PROFISSAO_CONJUGE")]
        [Display(Name = "Profissão Cônjuge")]
        public string ProfissaoConjugue { get; set; }

        [ColumnAttribute(Name = "DS_EMPRESA_CONJUGE")]
        [Display(Name = "Empresa Trabalho Cônjuge")]
        public string EmpresaConjugue { get; set; }

        [ColumnAttribute(Name = "NR_CEP_TRABALHO_CONJUGE")]
        [Display(Name = "CEP Trabalho Cônjuge")]
        public string CepTrabalhoConjugue { get; set; }

        [ColumnAttribute(Name = "CD_CIDADE_TRABALHO_CONJUGE")]
        [Display(Name = "Cidade Trabalho Cônjuge")]
        public int? CidadeTrabalhoConjugue { get; set; }

        [ColumnAttribute(Name = "DS_ENDERECO_TRABALHO_CONJUGE")]
        [Display(Name = "Endereço Trabalho Cônjuge")]
        public string EnderecoTrabalhoConjugue { get; set; }

        [ColumnAttribute(Name = "DS_COMPLEMENTO_TRABALHO_CONJUGE")]
        [Display(Name = "Complemento Trabalho Cônjuge")]
        public string ComplementoTrabalhoConjugue { get; set; }

        [ColumnAttribute(Name = "DS_BAIRRO_TRABALHO_CONJUGE")]
        [Display(Name = "Bairro Trabalho Cônjuge")]
        public string BairroTrabalhoConjugue { get; set; }

        [ColumnAttribute(Name = "DT_ADMISSAO_CONJUGE")]
        [Display(Name = "Dt. Admissão Cônjuge")]
        public DateTime? DataAdmissaoConjugue { get; set; }

        [ColumnAttribute(Name = "NR_DDD_EMPRESA_CONJUGE")]
        [Display(Name = "DDD Trabalho Cônjuge")]
        public string TelefoneDddEmpresaConjugue { get; set; }

        /// <summary>
        /// Free text. Its registration date is the separate DataRegistroJuntaComercial column, and
        /// nothing here links the two.
        /// </summary>
        [ColumnAttribute(Name = "NR_INSCRICAO_JUNTA_COMERCIAL")]
        public string NumeroInscricaoJuntaComercial { get; set; }

        [ColumnAttribute(Name = "NR_TELEFONE_EMPRESA_CONJUGE")]
        [Display(Name = "Trabalho Cônjuge")]
        public string TelefoneEmpresaConjugue { get; set; }

        [ColumnAttribute(Name = "DS_EMAIL_CONJUGE")]
        [Display(Name = "Email Cônjuge")]
        public string EmailConjugue { get; set; }

        [ColumnAttribute(Name = "VL_SALARIO_CONJUGE")]
        [Display(Name = "Salário Cônjuge")]
        public decimal ValorSalarioConjugue { get; set; }

        [ColumnAttribute(Name = "NR_RG_CONJUGE")]
        [Display(Name = "RG Cônjuge")]
        public string RgConjugue { get; set; }

        [ColumnAttribute(Name = "NR_CPF_CONJUGE")]
        [Display(Name = "CPF Cônjuge")]
        public string CpfConjugue { get; set; }

        [ColumnAttribute(Name = "NR_CREA")]
        [Display(Name = "CREA")]
        public string Crea { get; set; }

        [ColumnAttribute(Name = "NR_MATRICULA")]
        [Display(Name = "Matricula")]
        public string Matricula { get; set; }

        [ColumnAttribute(Name = "DS_EMAIL")]
        [Display(Name = "Email")]
        public string Email { get; set; }

        [ColumnAttribute(Name = "NR_RG")]
        [Display(Name = "RG")]
        public string Rg { get; set; }

        [ColumnAttribute(Name = "DS_PAI")]
        [Display(Name = "Pai")]
        public string Pai { get; set; }

        [ColumnAttribute(Name = "DS_MAE")]
        [Display(Name = "Mãe")]
        public string Mae { get; set; }

        [ColumnAttribute(Name = "DS_EMPRESAANT")]
        [Display(Name = "Empresa Trabalho")]
        public string EmpresaTrabalho { get; set; }

        [ColumnAttribute(Name = "DS_EMAIL_ORD_COMPRA")]
        [Display(Name = "Email Ordem de Compra")]
        public string EmailOrdemCompra { get; set; }

        [ColumnAttribute(Name = "DS_ESCOLARIDADE")]
        [Display(Name = "Escolariedade")]
        public string Escolaridade { get; set; }

        [ColumnAttribute(Name = "DS_NATURALIDADE")]
        [Display(Name = "Naturalidade")]
        public string Naturalidade { get; set; }

        [ColumnAttribute(Name = "DS_PROFISSAO")]
        [Display(Name = "Profissão")]
        public string Profissao { get; set; }

        [ColumnAttribute(Name = "DS_ESTADO_CIVIL")]
        [Display(Name = "Estado Civil")]
        public string EstadoCivil { get; set; }

        [ColumnAttribute(Name = "CD_CIDADE_TRABALHO")]
        [Display(Name = "Cidade Trabalho")]
        public int? CidadeTrabalho { get; set; }

        [ColumnAttribute(Name = "DS_ENDERECO_TRABALHO")]
        [Display(Name = "Endereço Trabalho")]
        public string EnderecoTrabalho { get; set; }

        [ColumnAttribute(Name = "DS_COMPLEMENTO_ENDERECO_TRABALHO")]
        [Display(Name = "Complemento Trabalho")]
        public string ComplementoTrabalho { get; set; }

        [ColumnAttribute(Name = "DS_BAIRRO_TRABALHO")]
        [Display(Name = "Bairro Trabalho")]
        public string BairroTrabalho { get; set; }

        [ColumnAttribute(Name = "NR_CEP_TRABALHO")]
        [Display(Name = "CEP Trabalho")]
        public string CepTrabalho { get; set; }

        [ColumnAttribute(Name = "NR_DDD_TRABALHO")]
        [Display(Name = "DDD Trabalho")]
        public string TelefoneTrabalhoDdd { get; set; }

        [ColumnAttribute(Name = "NR_TELEFONE_TRABALHO")]
        [Display(Name = "Telefone Trabalho")]
        public string TelefoneTrabalho { get; set; }

        [ColumnAttribute(Name = "NR_DDD_RESIDENCIAL")]
        [Display(Name = "DDD Residência")]
        public string ResidencialDdd { get; set; }

        [ColumnAttribute(Name = "NR_TELEFONE_RESIDENCIAL")]
        [Display(Name = "Telefone Residência")]
        public string TelefoneResidencial { get; set; }

        [ColumnAttribute(Name = "DT_ADMISSAO")]
        [Display(Name = "Dt. Admissão")]
        public DateTime? DataAdmissao { get; set; }

        [ColumnAttribute(Name = "DS_EMAIL_PEDIDO")]
        [Display(Name = "Email Envio Pedidos")]
        public string EmailPedido { get; set; }

        [ColumnAttribute(Name = "DS_EMAIL_ORCAMENTO")]
        [Display(Name = "Email Envio de Orçamentos")]
        public string EmailOrcamento { get; set; }

        [ColumnAttribute(Name = "DS_EMAIL_BOLETO")]
        [Display(Name = "Email Envio de Boletos")]
        public string EmailBoletos { get; set; }

        [ColumnAttribute(Name = "DS_LETRA")]
        [Display(Name = "Letra")]
        public string Letra { get; set; }

        [ColumnAttribute(Name = "NR_CAIXAPOSTAL")]
        [Display(Name = "Caixa Postal")]
        public string CaixaPostal { get; set; }

        [ColumnAttribute(Name = "CD_EMPRESA_CONVENIO")]
        public int? CodigoConvenioEmpresa { get; set; }

        [ColumnAttribute(Name = "CD_CONVENIO")]
        public int? CodigoConvenio { get; set; }

        /// <summary>
        /// Boolean flags like this one write false on insert unless assigned. A plain bool has no
        /// third state, unlike the bool? columns further down.
        /// </summary>
        [ColumnAttribute(Name = "X_DESCONTA_RETENCAO_TOTAL_NF")]
        public bool DescontarRetencaoTotalNota { get; set; }

        [ColumnAttribute(Name = "X_BLOQUEAR_NF_VENDA")]
        public bool BloquearNfVenda { get; set; }

        [ColumnAttribute(Name = "X_PRODUTOR_RURAL")]
        public bool ProdutorRural { get; set; }

        [ColumnAttribute(Name = "X_FORNECEDOR")]
        public bool Fornecedor { get; set; }

        [ColumnAttribute(Name = "NR_CEP_ENTREGA")]
        [Display(Name = "CEP Entrega")]
        public string CepEntrega { get; set; }

        [ColumnAttribute(Name = "DS_ENDERECO_ENTREGA")]
        [Display(Name = "Endereço Entrega")]
        public string EnderecoEntrega { get; set; }

        [ColumnAttribute(Name = "NR_NUMERO_ENTREGA")]
        [Display(Name = "Número Entrega")]
        public int? NumeroEntrega { get; set; }

        [ColumnAttribute(Name = "DS_LETRA_ENTREGA")]
        [Display(Name = "Letra Entrega")]
        public string LetraEntrega { get; set; }

        [ColumnAttribute(Name = "NR_CAIXAPOSTAL_ENTREGA")]
        [Display(Name = "Caixa Postal Entrega")]
        public string CaixaPostalEntrega { get; set; }

        [ColumnAttribute(Name = "DS_COMPLEMENTO_ENTREGA")]
        [Display(Name = "Complemento Entrega")]
        public string ComplementoEntrega { get; set; }

        [ColumnAttribute(Name = "DS_BAIRRO_ENTREGA")]
        [Display(Name = "Bairro Entrega")]
        public string BairroEntrega { get; set; }

        [ColumnAttribute(Name = "CD_CIDADE_ENTREGA")]
        [Display(Name = "Cidade Entrega")]
        public int? CidadeEntrega { get; set; }

        [ColumnAttribute(Name = "NR_CEP_COBRANCA")]
        [Display(Name = "CEP Cobrança")]
        public string CepCobranca { get; set; }

        [ColumnAttribute(Name = "CD_CIDADE_COBRANCA")]
        [Display(Name = "Cidade Cobrança")]
        public int? CodigoCidadeCobranca { get; set; }

        [ColumnAttribute(Name = "DS_ENDERECO_COBRANCA")]
        [Display(Name = "Endereço Cobrança")]
        public string EnderecoCobranca { get; set; }

        [ColumnAttribute(Name = "NR_NUMERO_COBRANCA")]
        [Display(Name = "Número Cobrança")]
        public int? NumeroCobranca { get; set; }

        [ColumnAttribute(Name = "DS_LETRA_COBRANCA")]
        [Display(Name = "Letra Cobrança")]
        public string LetraCobranca { get; set; }

        [ColumnAttribute(Name = "NR_CAIXAPOSTAL_COBRANCA")]
        [Display(Name = "Caixa Postal Cobrança")]
        public string CaixaPostalCobranca { get; set; }

        [ColumnAttribute(Name = "DS_COMPLEMENTO_COBRANCA")]
        [Display(Name = "Complemento Cobrança")]
        public string ComplementoCobranca { get; set; }

        [ColumnAttribute(Name = "DS_BAIRRO_COBRANCA")]
        [Display(Name = "Bairro Cobrança")]
        public string BairroCobranca { get; set; }

        [ColumnAttribute(Name = "DS_EMAIL_COBRANCA")]
        [Display(Name = "Email Cobrança")]
        public string EmailCobranca { get; set; }

        [ColumnAttribute(Name = "NR_REGISTRO")]
        [Display(Name = "Número Folha de Registro")]
        public string Registro { get; set; }

        [ColumnAttribute(Name = "NR_CNH")]
        [Display(Name = "Número CNH")]
        public string Cnh { get; set; }

        [ColumnAttribute(Name = "NR_MOPP")]
        [Display(Name = "Número MOPP")]
        public string Mopp { get; set; }

        [ColumnAttribute(Name = "NR_IE_SUFRAMA")]
        public string Suframa { get; set; }

        /// <summary>
        /// A plain int with no range attribute: nothing here keeps the day between 1 and 31, and a
        /// new instance writes 0.
        /// </summary>
        [ColumnAttribute(Name = "NR_MELHOR_DIA")]
        public int NumeroMelhorDiaVencimento { get; set; }

        [ColumnAttribute(Name = "CD_ATIVIDADE_FEDERAL")]
        public int? CodigoAtividadeFederal { get; set; }

        /// <summary>
        /// A separate column from NumeroMelhorDiaVencimento; neither value is computed from the
        /// other.
        /// </summary>
        [ColumnAttribute(Name = "NR_MELHOR_DIA_DA_VIRADA")]
        public int NumeroMelhorDiaVirada { get; set; }

        /// <summary>
        /// Cliente, Vendedor, Fornecedor, Funcionario and Transportador are independent columns.
        /// One row can have several of them true at once, and the class enforces no exclusivity.
        /// </summary>
        [ColumnAttribute(Name = "X_CLIENTE")]
        public bool Cliente { get; set; }

        [ColumnAttribute(Name = "X_VENDEDOR")]
        public bool Vendedor { get; set; }

        /// <summary>
        /// Only stores the flag; nothing in this class reads it or blocks any operation.
        /// </summary>
        [ColumnAttribute(Name = "X_FATURAMENTO_BLOQUEADO")]
        public bool BoolFaturamentoBloqueado { get; set; }

        /// <summary>
        /// X_EXIGE_ORDEM_COMPRA here and X_EXIGE_OC (BoolExigeOc, further down) are distinct
        /// columns. Writing one leaves the other unchanged.
        /// </summary>
        [ColumnAttribute(Name = "X_EXIGE_ORDEM_COMPRA")]
        public bool ExigeOrdemCompra { get; set; }

        [ColumnAttribute(Name = "X_ATIVO")]
        public bool Ativo { get; set; }

        /// <summary>
        /// Written as given. This mapping applies no sequence to it, because Codigo is the only
        /// column skipped on insert.
        /// </summary>
        [ColumnAttribute(Name = "NR_SEQUENCIAL")]
        public int NumeroSequencial { get; set; }

        [ColumnAttribute(Name = "DS_LOGRADOURO_CIDASC")]
        public string Logradouro { get; set; }

        [ColumnAttribute(Name = "DS_UF_RG")]
        public string UFRG { get; set; }

        [ColumnAttribute(Name = "NR_TELEFONE")]
        [Display(Name = "Telefone")]
        public string Telefone { get; set; }

        /// <summary>
        /// Rate columns are stored unchanged: a negative value, or one above 100, passes through
        /// this class without a check.
        /// </summary>
        [ColumnAttribute(Name = "AL_FUNRURAL")]
        public decimal AliquotaFunrural { get; set; }

        [ColumnAttribute(Name = "AL_SENAR")]
        public decimal Senar { get; set; }

        [ColumnAttribute(Name = "PR_COMISSAO_VENDEDOR")]
        public decimal ComissaoVendedor { get; set; }

        [ColumnAttribute(Name = "PR_COMISSAO")]
        public decimal ComissaoProduto { get; set; }

        [ColumnAttribute(Name = "PR_COMISSAO_SERV")]
        public decimal ComissaoServico { get; set; }

        [ColumnAttribute(Name = "DS_COMPLEMENTO")]
        [Display(Name = "Complemento")]
        public string DescricaoComplemento { get; set; }

        [ColumnAttribute(Name = "DS_DOCUMENTO_VIAJANTE")]
        [Display(Name = "Número Documento Viajante")]
        public string NumeroDocumentoViajante { get; set; }

        [ColumnAttribute(Name = "DS_PROPRIEDADE_CIDASC")]
        [Display(Name = "Nome Propriedade")]
        public string NomePropriedade { get; set; }

        [ColumnAttribute(Name = "NR_CADASTRO_PROFISSIONAL_CIDASC")]
        [Display(Name = "Cadastro Profissional CIDASC")]
        public int? CadastroProfissionalCidasc { get; set; }

        [ColumnAttribute(Name = "CD_CLASSIFICACAO")]
        public int? CodigoClassificacao { get; set; }

        /// <summary>
        /// Declared int, while CodigoClassificacao above is int?, so this one writes 0 rather than
        /// NULL when unset.
        /// </summary>
        [ColumnAttribute(Name = "CD_CLASSIFICACAO_FORNECEDOR")]
        public int CodigoClassificacaoFornecedor { get; set; }

        [ColumnAttribute(Name = "NR_INDICADOR_INSC_ESTADUAL")]
        [Display(Name = "Registro Junta Comercial")]
        public int NumeroIndicadorInscricaoEstadual { get; set; }

        [ColumnAttribute(Name = "NR_TIPO_CLIENTE_SERVICO_COMUNICACAO")]
        public int NumeroTipoClienteServicoComunicacao { get; set; }

        [ColumnAttribute(Name = "DS_HOME_PAGE")]
        [Display(Name = "Site")]
        public string Site { get; set; }

        [ColumnAttribute(Name = "PR_COTA_CAPITAL_FUNRURAL")]
        public decimal PorcentagemCotaCapitalFunrural { get; set; }

        /// <summary>
        /// DS_OBS here and DS_OBS_NF (DescricaoObsNf) are separate columns; each property writes
        /// only its own.
        /// </summary>
        [ColumnAttribute(Name = "DS_OBS")]
        public string Observacoes { get; set; }

        [ColumnAttribute(Name = "CD_VENDEDOR")]
        public int? CodigoVendedor { get; set; }

        [ColumnAttribute(Name = "CD_GRUPO")]
        public int? CodigoGrupo { get; set; }

        [ColumnAttribute(Name = "X_TRANSPORTADOR")]
        public bool Transportador { get; set; }

        [ColumnAttribute(Name = "CD_FRETE")]
        public int? CodigoFrete { get; set; }

        [ColumnAttribute(Name = "CD_TABELA_PRECO")]
        public int? CodigoTabelaPreco { get; set; }

        [ColumnAttribute(Name = "X_UTILIZA_GRADE_TRIBUTARIA")]
        public bool UtilizaGradeTributaria { get; set; }

        [ColumnAttribute(Name = "X_FUNCIONARIO")]
        public bool Funcionario { get; set; }

        [ColumnAttribute(Name = "DS_ORGAO_EXPEDIDOR_RG")]
        public string DescricaoOrgaoExpedidorRg { get; set; }

        /// <summary>
        /// Not a column. LinqToDB uses it to join this table to the Cidade mapping on CodigoCidade
        /// = Codigo. It stays null after a plain read and is filled only when a query asks for it,
        /// e.g. LoadWith(e =&gt; e.Cidades). CanBeNull is left at its default of true, so the join
        /// is an outer one: an entity whose code matches no city still comes back, with Cidades
        /// null.
        /// </summary>
        [LinqToDB.Mapping.Association(ThisKey = "CodigoCidade", OtherKey = "Codigo")]
        public Cidade Cidades { get; set; }

        [ColumnAttribute(Name = "NR_TIPO_LOGRADOURO")]
        public int TipoLogradouro { get; set; }

        [ColumnAttribute(Name = "NR_TIPO_BAIRRO")]
        public int TipoBairro { get; set; }

        /// <summary>
        /// Free text; the class neither parses nor checks what it contains.
        /// </summary>
        [ColumnAttribute(Name = "DS_FILIAL_ENTIDADE")]
        public string FiliaisEntidade { get; set; }

        [ColumnAttribute(Name = "X_ENVIAR_DANFE_PDF")]
        public bool BoolEnviarDanfePdf { get; set; }

        [ColumnAttribute(Name = "X_ENVIAR_BOLETO_PDF")]
        public bool BoolEnviarBoletoPdf { get; set; }

        [ColumnAttribute(Name = "X_RETEM_ISS")]
        public bool RetemIss { get; set; }

        [ColumnAttribute(Name = "X_RETEM_COFINS")]
        public bool RetemCofins { get; set; }

        [ColumnAttribute(Name = "X_RETEM_CSLL")]
        public bool RetemCsll { get; set; }

        [ColumnAttribute(Name = "X_RETEM_INSS")]
        public bool RetemInss { get; set; }

        [ColumnAttribute(Name = "X_RETEM_IRRF")]
        public bool RetemIrrf { get; set; }

        [ColumnAttribute(Name = "X_RETEM_PIS")]
        public bool RetemPis { get; set; }

        [ColumnAttribute(Name = "CD_REGIAO")]
        public int? CodigoRegiao { get; set; }

        [ColumnAttribute(Name = "CD_ORIGEM")]
        public int? CodigoOrigem { get; set; }

        /// <summary>
        /// Text, unlike the numeric Codigo columns, so a value such as "007" keeps its leading
        /// zeros.
        /// </summary>
        [ColumnAttribute(Name = "CD_IMPORTACAO")]
        public string CodigoImportacao { get; set; }

        [ColumnAttribute(Name = "CD_TRANSPORTADOR")]
        public int? CodigoTransportador { get; set; }

        [ColumnAttribute(Name = "CD_CARTEIRA")]
        public int? CodigoCarteira { get; set; }

        [ColumnAttribute(Name = "CD_FORMA_PAGAMENTO")]
        public int? CodigoFormaPagamento { get; set; }

        /// <summary>
        /// Free text; no fixed set of values is enforced here.
        /// </summary>
        [ColumnAttribute(Name = "DS_SEXO")]
        public string DescricaoSexo { get; set; }

        [ColumnAttribute(Name = "DS_COMENTARIOS")]
        public string DescricaoComentarios { get; set; }

        [ColumnAttribute(Name = "NR_IE_SUBSTITUTO")]
        public string NumeroIeSubstituto { get; set; }

        [ColumnAttribute(Name = "NR_PIS")]
        public string NumeroPis { get; set; }

        [ColumnAttribute(Name = "X_LEMBRAOBS")]
        public bool BoolLembraobs { get; set; }

        [ColumnAttribute(Name = "X_EXIGE_OC")]
        public bool BoolExigeOc { get; set; }

        [ColumnAttribute(Name = "DS_RNTRC")]
        public string DescricaoRntrc { get; set; }

        [ColumnAttribute(Name = "NR_CRC_CONTADOR")]
        public string NumeroCrcContador { get; set; }

        /// <summary>
        /// Supervisor code and supervisor percentage are stored independently: a rate can be kept
        /// with no supervisor code, and the other way round.
        /// </summary>
        [ColumnAttribute(Name = "CD_VENDEDOR_SUPERVISOR")]
        public int? CodigoVendedorSupervisor { get; set; }

        [ColumnAttribute(Name = "PR_COMISSAO_SUPERVISOR")]
        public decimal PorcentagemComissaoSupervisor { get; set; }

        [ColumnAttribute(Name = "CD_MOEDA")]
        public int? CodigoMoeda { get; set; }

        [ColumnAttribute(Name = "DS_OBS_NF")]
        public string DescricaoObsNf { get; set; }

        /// <summary>
        /// DS_COMENTARIO here and DS_COMENTARIOS (DescricaoComentarios) are two columns; setting
        /// one does not set the other.
        /// </summary>
        [ColumnAttribute(Name = "DS_COMENTARIO")]
        public string DescricaoComentario { get; set; }

        [ColumnAttribute(Name = "X_ISENTO_PIS_COFINS")]
        public bool BoolIsentoPisCofins { get; set; }

        [ColumnAttribute(Name = "X_ISENTO_ICMS")]
        public bool BoolIsentoIcms { get; set; }

        [ColumnAttribute(Name = "DT_ULTIMA_COMPRA")]
        public DateTime? DataUltimaCompra { get; set; }

        [ColumnAttribute(Name = "VL_ULTIMA_COMPRA")]
        public decimal ValorUltimaCompra { get; set; }

        [ColumnAttribute(Name = "DT_ULTIMA_VENDA")]
        public DateTime? DataUltimaVenda { get; set; }

        [ColumnAttribute(Name = "VL_ULTIMA_VENDA")]
        public decimal ValorUltimaVenda { get; set; }

        /// <summary>
        /// The boleto rates and value below are stored per entity exactly as given. Nothing here
        /// checks that the discount rate stays below 100 or that NumeroDiasDescontoBoleto is
        /// positive.
        /// </summary>
        [ColumnAttribute(Name = "PR_MULTA_BOLETO")]
        public decimal PorcentagemMultaBoleto { get; set; }

        [ColumnAttribute(Name = "PR_JUROS_BOLETO")]
        public decimal PorcentagemJurosBoleto { get; set; }

        [ColumnAttribute(Name = "PR_DESC_BOLETO")]
        public decimal PorcentagemDescBoleto { get; set; }

        [ColumnAttribute(Name = "VL_ACREC_BOLETO")]
        public decimal ValorAcrecBoleto { get; set; }

        [ColumnAttribute(Name = "X_ALTEROU_DADO_BANCO")]
        public bool BoolAlterouDadoBanco { get; set; }

        [ColumnAttribute(Name = "DS_TEMPO_TRABALHO")]
        public string DescricaoTempoTrabalho { get; set; }

        [ColumnAttribute(Name = "DS_CONTATO_FONE")]
        public string DescricaoContatoFone { get; set; }

        [ColumnAttribute(Name = "X_ENVIAR_SPC")]
        public bool BoolEnviarSpc { get; set; }

        /// <summary>
        /// DT_RG_EMISSAO and DT_EMISSAO_RG (DataEmissaoRg, below) are separate columns, as are
        /// DS_RG_ORGAO_EMISSOR and DS_ORGAO_EXPEDIDOR_RG. Writing one of a pair leaves its partner
        /// unchanged.
        /// </summary>
        [ColumnAttribute(Name = "DT_RG_EMISSAO")]
        public DateTime? DataRgEmissao { get; set; }

        [ColumnAttribute(Name = "DS_RG_ORGAO_EMISSOR")]
        public string DescricaoRgOrgaoEmissor { get; set; }

        [ColumnAttribute(Name = "DT_EMISSAO_RG")]
        public DateTime? DataEmissaoRg { get; set; }

        /// <summary>
        /// Non-nullable, so a new instance writes 0 unless set; no lower or upper bound is checked.
        /// </summary>
        [ColumnAttribute(Name = "NR_DIAS_PROTESTO")]
        public int NumeroDiasProtesto { get; set; }

        [ColumnAttribute(Name = "DT_REGISTRO_JUNTA_COMERCIAL")]
        public DateTime? DataRegistroJuntaComercial { get; set; }

        [ColumnAttribute(Name = "X_PRECO_VENDA_CUSTO_MEDIO")]
        public bool BoolPrecoVendaCustoMedio { get; set; }

        [ColumnAttribute(Name = "X_FATURAMENTO_AGRUPADO")]
        public bool BoolFaturamentoAgrupado { get; set; }

        [ColumnAttribute(Name = "DT_VENCIMENTO")]
        public DateTime? DataVencimento { get; set; }

        [ColumnAttribute(Name = "DS_CATEGORIA_CNH")]
        public string DescricaoCategoriaCnh { get; set; }

        /// <summary>
        /// bool? keeps three states, so null can be stored apart from false; the plain bool flags
        /// above cannot do this. The matching counts below are int?, so a null count is likewise
        /// distinct from 0.
        /// </summary>
        [ColumnAttribute(Name = "X_VITIMA_ROUBO")]
        public bool? BoolVitimaRoubo { get; set; }

        [ColumnAttribute(Name = "NR_VEZES_ROUBO")]
        public int? NumeroVezesRoubo { get; set; }

        [ColumnAttribute(Name = "X_ENVOLVIDO_ACIDENTE")]
        public bool? BoolEnvolvidoAcidente { get; set; }

        [ColumnAttribute(Name = "NR_VEZES_ENVOLVIDO_ACIDENTE")]
        public int? NumeroVezesEnvolvidoAcidente { get; set; }

        [ColumnAttribute(Name = "X_TRANSPORTOU")]
        public bool? BoolTransportou { get; set; }

        [ColumnAttribute(Name = "NR_VEZES_TRANSPORTOU")]
        public int? NumeroVezesTransportou { get; set; }

        [ColumnAttribute(Name = "NR_DIAS_DESCONTO_BOLETO")]
        public int NumeroDiasDescontoBoleto { get; set; }

        [ColumnAttribute(Name = "X_EXIBIR_HISTORICO_MOVIMENTACAO")]
        public bool BoolExibirHistoricoMovimentacao { get; set; }

        [ColumnAttribute(Name = "X_FORNECEDOR_DESPESA")]
        public bool BoolFornecedorDespesa { get; set; }

        [ColumnAttribute(Name = "CD_CONTA_CONTABIL_FORNECEDOR_DESPESA")]
        public int? CodigoContaContabilFornecedorDespesa { get; set; }

        [ColumnAttribute(Name = "PR_DESCONTO_FINANCEIRO")]
        public decimal PorcentagemDescontoFinanceiro { get; set; }

        [ColumnAttribute(Name = "NR_DIAS_LIBERAR_VENDAS")]
        public int? NumeroDiasLiberarVendas { get; set; }

        /// <summary>
        /// Text with no enforced format; any list or separator inside is left to the code that
        /// writes it.
        /// </summary>
        [ColumnAttribute(Name = "DS_FILIAIS_ACESSO")]
        public string DescricaoFiliaisAcesso { get; set; }

        [ColumnAttribute(Name = "DT_VALIDADE_MOPP")]
        public DateTime? DataValidadeMopp { get; set; }

        [ColumnAttribute(Name = "NR_DIAS_VALIDADE_ORCAMENTO")]
        public int NumeroDiasValidadeOrcamento { get; set; }

        [ColumnAttribute(Name = "VL_COMISSAO_ENTREGA_NF_MONTAGEM_CARGA")]
        public decimal ValorComissaoEntregaNfMontagemCarga { get; set; }

        [ColumnAttribute(Name = "DT_ABERTURA")]
        public DateTime? DataAbertura { get; set; }

        [ColumnAttribute(Name = "X_CONTRIBUINTE_REGIME_ESPECIAL")]
        public bool BoolContribuinteRegimeEspecial { get; set; }

        [ColumnAttribute(Name = "VL_PIS")]
        public decimal ValorPis { get; set; }

        [ColumnAttribute(Name = "VL_INSS")]
        public decimal ValorInss { get; set; }

        [ColumnAttribute(Name = "NR_INSS")]
        public string NumeroInss { get; set; }

        /// <summary>
        /// Two independent caps. Neither is bounded here, and the class does not compare them with
        /// each other or with PorcentagemDescontoFinanceiro.
        /// </summary>
        [ColumnAttribute(Name = "PR_MAXIMO_DESCONTO_AVISTA")]
        public decimal PorcentagemMaximoDescontoAvista { get; set; }

        [ColumnAttribute(Name = "PR_MAXIMO_DESCONTO_APRAZO")]
        public decimal PorcentagemMaximoDescontoAprazo { get; set; }

        [ColumnAttribute(Name = "X_PERMITE_GERAR_REMESSA")]
        public bool BoolPermiteGerarRemessa { get; set; }

        [ColumnAttribute(Name = "CD_VENDEDOR_INDICADOR")]
        public int? CodigoVendedorIndicador { get; set; }

        [ColumnAttribute(Name = "PR_COMISSAO_VENDEDOR_INDICADOR")]
        public decimal PorcentagemComissaoVendedorIndicador { get; set; }

        [ColumnAttribute(Name = "NR_PERIODICIDADE_VENDA")]
        public int? NumeroPeriodicidadeVenda { get; set; }

        /// <summary>
        /// The credit-limit date and value are separate columns. The class neither compares the
        /// date with the current day nor rejects a value that has no date.
        /// </summary>
        [ColumnAttribute(Name = "DT_LIMITE_CREDITO_CONVENIO")]
        public DateTime? DataLimiteCreditoConvenio { get; set; }

        [ColumnAttribute(Name = "VL_LIMITE_CREDITO_CONVENIO")]
        public decimal ValorLimiteCreditoConvenio { get; set; }

        [ColumnAttribute(Name = "CD_CENTRO_CUSTO")]
        public int? CodigoCentroCusto { get; set; }

        [ColumnAttribute(Name = "CD_TIPO_ORCAMENTO")]
        public int? CodigoTipoOrcamento { get; set; }

        [ColumnAttribute(Name = "CD_ALMOXARIFADO")]
        public int? CodigoAlmoxarifado { get; set; }

        [ColumnAttribute(Name = "X_ENVIAR_DOCUMENTO_XML_DUPLICATA_NFE")]
        public bool BoolEnviarDocumentoXmlDuplicataNfe { get; set; }

        [ColumnAttribute(Name = "X_EXIBIR_MOVIMENTACAO_ORDEM_COMPRA")]
        public bool BoolExibirMovimentacaoOrdemCompra { get; set; }

        [ColumnAttribute(Name = "CD_OPERADORA")]
        public int? CodigoOperadora { get; set; }

        [ColumnAttribute(Name = "CD_TRANSPORTADOR_REDESPACHO")]
        public int? CodigoTransportadorRedespacho { get; set; }

        /// <summary>
        /// Non-nullable, so a new instance writes 0 unless set.
        /// </summary>
        [ColumnAttribute(Name = "NR_LOCAL_TOMADOR")]
        public int NumeroLocalTomador { get; set; }

        [ColumnAttribute(Name = "CD_CLIENTEID_EZ")]
        public int? CodigoClienteidEz { get; set; }

        [ColumnAttribute(Name = "CD_PROTOCOLO_EZ")]
        public string CodigoProtocoloEz { get; set; }

        [ColumnAttribute(Name = "CD_DEPARTAMENTO")]
        public int? CodigoDepartamento { get; set; }

        /// <summary>
        /// Carried as a TimeSpan, so the database provider must convert the column to and from that
        /// type; null stays NULL.
        /// </summary>
        [ColumnAttribute(Name = "NR_HORA_EXPEDIENTE")]
        public TimeSpan? NumeroHoraExpediente { get; set; }

        [ColumnAttribute(Name = "CD_GERENTE")]
        public int? CodigoGerente { get; set; }

        [ColumnAttribute(Name = "NR_TAF")]
        public string NumeroTaf { get; set; }

        /// <summary>
        /// Declared int despite the X_ prefix used by the bool flags, so it holds any integer
        /// rather than two states; 0 is written when unset.
        /// </summary>
        [ColumnAttribute(Name = "X_TIPO_PROPRIETARIO")]
        public int BoolTipoProprietario { get; set; }

        [ColumnAttribute(Name = "NR_REGISTRO_ESTADUAL")]
        public string NumeroRegistroEstadual { get; set; }

        [ColumnAttribute(Name = "CD_EXPEDIENTE_ID")]
        public int? CodigoExpedienteId { get; set; }

        /// <summary>
        /// No range check: values outside -90..90 for latitude or -180..180 for longitude are
        /// written as given. Null in these three columns means no coordinate is stored.
        /// </summary>
        [ColumnAttribute(Name = "NR_LATITUDE")]
        public decimal? NumeroLatitude { get; set; }

        [ColumnAttribute(Name = "NR_LONGITUDE")]
        public decimal? NumeroLongitude { get; set; }

        [ColumnAttribute(Name = "NR_ALTITUDE")]
        public decimal? NumeroAltitude { get; set; }

        [ColumnAttribute(Name = "CD_CODIGO_LEITURA_GPS")]
        public int? CodigoCodigoLeituraGps { get; set; }

        [ColumnAttribute(Name = "CD_TIPO_DOCUMENTO_VIAJANTE")]
        public int? CodigoTipoDocumentoViajante { get; set; }

        [ColumnAttribute(Name = "CD_LOCALIDADE_CIDASC")]
        public int? CodigoLocalidadeCidasc { get; set; }

        [ColumnAttribute(Name = "DS_LOCALIDADE_CIDASC")]
        public string DescricaoLocalidadeCidasc { get; set; }

        [ColumnAttribute(Name = "CD_TIPO_LOGRADOURO_CIDASC")]
        public int? CodigoTipoLogradouroCidasc { get; set; }

        [ColumnAttribute(Name = "DS_TIPO_LOGRADOURO_CIDASC")]
        public string DescricaoTipoLogradouroCidasc { get; set; }

        [ColumnAttribute(Name = "CD_CLIENTE_ECOMMERCE")]
        public int? CodigoClienteEcommerce { get; set; }

        /// <summary>
        /// Non-nullable, unlike most codes near it, so an unset instance writes 0 instead of NULL.
        /// </summary>
        [ColumnAttribute(Name = "CD_TIPO_DESCONTO_FUNRURAL")]
        public int CodigoTipoDescontoFunrural { get; set; }

        [ColumnAttribute(Name = "PR_RAT_FUNRURAL")]
        public decimal PorcentagemRatFunrural { get; set; }

        [ColumnAttribute(Name = "CD_CONTA_CONTABIL_FORNECEDOR_JUROS")]
        public int? CodigoContaContabilFornecedorJuros { get; set; }

        [ColumnAttribute(Name = "CD_CONTABIL_HISTORICO_FORNECEDOR_JUROS")]
        public int? CodigoContabilHistoricoFornecedorJuros { get; set; }

        [ColumnAttribute(Name = "CD_CONTA_CONTABIL_FORNECEDOR_MULTA")]
        public int? CodigoContaContabilFornecedorMulta { get; set; }

        [ColumnAttribute(Name = "CD_CONTABIL_HISTORICO_FORNECEDOR_MULTA")]
        public int? CodigoContabilHistoricoFornecedorMulta { get; set; }

        [ColumnAttribute(Name = "CD_CONTA_CONTABIL_FORNECEDOR_DESCONTO")]
        public int? CodigoContaContabilFornecedorDesconto { get; set; }

        [ColumnAttribute(Name = "CD_CONTABIL_HISTORICO_FORNECEDOR_DESCONTO")]
        public int? CodigoContabilHistoricoFornecedorDesconto { get; set; }

        [ColumnAttribute(Name = "DS_EMAIL_CTE")]
        public string DescricaoEmailCte { get; set; }

        [ColumnAttribute(Name = "X_DESCONTAR_RETENCAO_FORNECEDOR_TOTAL_NF")]
        public bool DescontarRetencaoFornecedorTotalNota { get; set; }

        [ColumnAttribute(Name = "X_VENDEDOR_PRINCIPAL_WEB")]
        public bool? BoolVendedorPrincipalWeb { get; set; }

        /// <summary>
        /// Non-nullable int; 0 is written for a new instance, and no enum or range restricts the
        /// value.
        /// </summary>
        [ColumnAttribute(Name = "NR_TIPO_ENTE_GOVERNAMENTAL")]
        public int TipoEnteGovernamental { get; set; }

        [ColumnAttribute(Name = "DS_EMAIL_NFSE")]
        public string EmailNfse { get; set; }

        [ColumnAttribute(Name = "NR_MODO_PRESTACAO")]
        public int NumeroModoPrestacao { get; set; }

        [ColumnAttribute(Name = "NR_VINCULO_PRESTACAO")]
        public int NumeroVinculoPrestacao { get; set; }

        /// <summary>
        /// An enum column. LinqToDB writes the MapValue that the member declares, if there is one,
        /// and otherwise the member's underlying number. A new instance holds the enum's zero
        /// value.
        /// </summary>
        [ColumnAttribute(Name = "X_ENTIDADE_PUBLICA")]
        public TipoEntidadePublica EntidadePublica { get; set; }

        [ColumnAttribute(Name = "AL_REDUCAO_GOVERNAMENTAL")]
        public decimal AliquotaReducaoGovernamental { get; set; }

        /// <summary>
        /// The initializer runs when the object is constructed, so a new entity already passes
        /// Required with "ISENTO". A row read from the table overwrites it with the stored value,
        /// and a caller that assigns null or "" makes validation fail again.
        /// </summary>
        [ColumnAttribute(Name = "NR_IE")]
        [Display(Name = "Inscrição Estadual")]
        [Required]
        public string InscricaoEstadual { get; set; } = "ISENTO";

        /// <summary>
        /// New instances start with "00", so an insert that never sets this property writes "00"
        /// instead of NULL; the tomador column below behaves the same way.
        /// </summary>
        [ColumnAttribute(Name = "NR_TIPO_FOMENTO_PRESTADOR")]
        public string NumeroTipoFomentoPrestador { get; set; } = "00";

        [ColumnAttribute(Name = "NR_TIPO_FOMENTO_TOMADOR")]
        public string NumeroTipoFomentoTomador { get; set; } = "00";

    }
}
