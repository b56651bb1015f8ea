/*
 * Maps each row of SRE_FINANCEIRO_BOLETOS_CONVENIO to one DadosFinanceiroBoletoConvenio through
 * LINQ to SQL attributes. A DataContext query fills every property from the column named in its
 * Column attribute, not from the property name. No column is marked IsPrimaryKey, so LINQ to SQL
 * can read these rows but will not insert, update or delete them through this table mapping.
 * Nullable properties accept NULL columns. The int, bool and decimal properties that are not
 * nullable need a value in every row that is read, or materializing that row fails.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Exportacoes.Remessas
{
    /// <summary>
    /// The Name string must match the database object exactly: renaming the class leaves the
    /// mapping intact, but changing this string points every query built on the class at another
    /// object.
    /// </summary>
    [Table(Name = "SRE_FINANCEIRO_BOLETOS_CONVENIO")]
    public class DadosFinanceiroBoletoConvenio
    {
        /// <summary>
        /// CodigoConvenio is read like any other column. With no primary key there is no identity
        /// tracking, so two reads of the same convenio yield separate objects rather than one
        /// shared instance.
        /// </summary>
        [Column(Name = "CD_CONVENIO")]
        public int CodigoConvenio { get; set; }

        [Column(Name = "NR_DIAS_NEGATIVAR")]
        public int? NumeroDiasNegativar { get; set; }

        [Column(Name = "X_NEGATIVADO")]
        public bool? BoolNegativado { get; set; }

        [Column(Name = "DS_CARTEIRA")]
        public string DescricaoCarteira { get; set; }

        [Column(Name = "DS_COMANDO")]
        public string DescricaoComando { get; set; }

        [Column(Name = "DS_ESPECIE")]
        public string DescricaoEspecie { get; set; }

        /// <summary>
        /// The first instruction is held as a required code plus an optional bank-side code on the
        /// next property. A row can carry the code without its bank counterpart, but
        /// CodigoPrimeiraInstrucao itself can never be null.
        /// </summary>
        [Column(Name = "CD_PRIMEIRA_INSTRUCAO")]
        public int CodigoPrimeiraInstrucao { get; set; }

        [Column(Name = "CD_PRIMEIRA_INSTRUCAO_BANCO")]
        public int? CodigoPrimeiraInstrucaoBanco { get; set; }

        [Column(Name = "DS_PRIMEIRA_INSTRUCAO")]
        public string DescricaoPrimeiraInstrucao { get; set; }
        
        /// <summary>
        /// The second instruction follows the same pattern: a required code, an int? bank-side code
        /// and a free-text description.
        /// </summary>
        [Column(Name = "CD_SEGUNDA_INSTRUCAO")]
        public int CodigoSegundaInstrucao { get; set; }
        
        [Column(Name = "CD_SEGUNDA_INSTRUCAO_BANCO")]
        public int? CodigoSegundaInstrucaoBanco { get; set; }
        
        [Column(Name = "DS_SEGUNDA_INSTRUCAO")]
        public string DescricaoSegundaInstrucao { get; set; }
        
        [Column(Name = "NR_CARTEIRA")]
        public int NumeroCarteira { get; set; }
        
        [Column(Name = "CD_COMANDO")]
        public int CodigoComando { get; set; }
        
        [Column(Name = "CD_ESPECIE")]
        public int CodigoEspecie { get; set; }
        
        /// <summary>
        /// Agency, account and their check digits are strings here, while
        /// DadosFinanceiroBoletoRemessa maps NR_AGENCIA and NR_AGENCIA_DV as int. Any leading zeros
        /// stored in these columns survive in this class, and code moving values between the two
        /// classes has to convert them.
        /// </summary>
        [Column(Name = "NR_AGENCIA")]
        public string NumeroAgencia { get; set; }
        
        [Column(Name = "NR_AGENCIA_DV")]
        public string NumeroAgenciaDv { get; set; }
        
        [Column(Name = "NR_CONTACORRENTE")]
        public string NumeroContacorrente { get; set; }

        [Column(Name = "NR_CONTACORRENTE_DV")]
        public string NumeroContacorrenteDv { get; set; }

        /// <summary>
        /// The three rates and the amount that follows are non-nullable decimals, so a row with
        /// NULL in any of them cannot be loaded. DadosFinanceiroBoletoRemessa reads columns of the
        /// same names, PR_MULTA_BOLETO and PR_JUROS_BOLETO, from its own table.
        /// </summary>
        [Column(Name = "PR_MULTA_BOLETO")]
        public decimal PorcentagemMultaBoleto { get; set; }

        [Column(Name = "PR_JUROS_BOLETO")]
        public decimal PorcentagemJurosBoleto { get; set; }

        [Column(Name = "PR_DESC_BOLETO")]
        public decimal PorcentagemDescBoleto { get; set; }

        [Column(Name = "VL_ACREC_BOLETO")]
        public decimal ValorAcrecBoleto { get; set; }

        [Column(Name = "NR_BANCO")]
        public string NumeroBanco { get; set; }
        
        [Column(Name = "DS_BANCO")]
        public string DescricaoBanco { get; set; }
        
        [Column(Name = "DS_TEXTO_BOLETO")]
        public string DescricaoTextoBoleto { get; set; }

        /// <summary>
        /// NumeroNossonumero is long?, so values beyond the int range fit, and a missing value
        /// reads as null rather than zero.
        /// </summary>
        [Column(Name = "NR_NOSSONUMERO")]
        public long? NumeroNossonumero { get; set; }

        [Column(Name = "CD_CONTA_CORRENTE")]
        public int CodigoContaCorrente { get; set; }

        [Column(Name = "NR_REMESSA")]
        public int NumeroRemessa { get; set; }

        [Column(Name = "NR_VARIACAO")]
        public int NumeroVariacao { get; set; }

        [Column(Name = "DS_INSTRUCOES")]
        public string DescricaoInstrucoes { get; set; }

        [Column(Name = "NR_DIAS_PROTESTO")]
        public int NumeroDiasProtesto { get; set; }

        [Column(Name = "NR_POSTO")]
        public int? NumeroPosto { get; set; }

        [Column(Name = "CD_OPERACAO")]
        public int? CodigoOperacao { get; set; }

        /// <summary>
        /// This string.Empty initializer, like those on the later string properties, only applies
        /// to instances created in code. When LINQ to SQL loads a row it assigns the column value,
        /// which can still be null.
        /// </summary>
        [Column(Name = "DS_ACEITE")]
        public string DescricaoAceite { get; set; } = string.Empty;

        [Column(Name = "NR_CONVENIO")]
        public string NumeroConvenio { get; set; } = string.Empty;

        [Column(Name = "DS_OPERACAO")]
        public string DescricaoOperacao { get; set; }

        [Column(Name = "DS_FILIAL")]
        public string DescricaoFilial { get; set; } = string.Empty;

        [Column(Name = "DS_PROTESTAR")]
        public string DescricaoProtestar { get; set; } = string.Empty;

        [Column(Name = "DS_ABREVIATURA")]
        public string DescricaoAbreviatura { get; set; }

        [Column(Name = "NR_CPFCNPJ_FILIAL")]
        public string NumeroCpfcnpjFilial { get; set; } = string.Empty;

        [Column(Name = "DS_CONVENIO")]
        public string DescricaoConvenio { get; set; } = string.Empty;

        [Column(Name = "DS_CARTEIRA_ABREVIACAO")]
        public string DescricaoCarteiraAbreviacao { get; set; }

        [Column(Name = "NR_PARTICIPANTE")]
        public int NumeroParticipante { get; set; }

        [Column(Name = "NR_TIPO_BOLETO")]
        public int NumeroTipoBoleto { get; set; }

        [Column(Name = "X_MOSTRAR_VALOR_MULTA")]
        public bool BoolMostrarValorMulta { get; set; }

        [Column(Name = "NR_VERSAO_LAYOUT")]
        public string NumeroVersaoLayout { get; set; } = string.Empty;

        [Column(Name = "NR_TIPO_DOCUMENTO")]
        public int? NumeroTipoDocumento { get; set; }

        /// <summary>
        /// The remessa table carries a column of the same name, X_GERANOSSONUMERO, mapped there as
        /// GerarNossoNumero.
        /// </summary>
        [Column(Name = "X_GERANOSSONUMERO")]
        public bool BoolGeranossonumero { get; set; }

        /// <summary>
        /// The correspondent-bank fields mirror the main bank, agency, account and convenio fields.
        /// They are strings plus an int? convenio, so rows without a correspondent bank load with
        /// nulls instead of failing.
        /// </summary>
        [Column(Name = "CD_BANCO_CORRESPONDENTE")]
        public string CodigoBancoCorrespondente { get; set; }

        [Column(Name = "NR_AGENCIA_BANCO_CORRESPONDENTE")]
        public string NumeroAgenciaBancoCorrespondente { get; set; }

        [Column(Name = "NR_CONTACORRENTE_BANCO_CORRESPONDENTE")]
        public string NumeroContacorrenteBancoCorrespondente { get; set; }

        [Column(Name = "NR_AGENCIA_DV_BANCO_CORRESPONDENTE")]
        public string NumeroAgenciaDvBancoCorrespondente { get; set; }

        [Column(Name = "NR_CONTACORRENTE_DV_BANCO_CORRESPONDENTE")]
        public string NumeroContacorrenteDvBancoCorrespondente { get; set; }

        [Column(Name = "NR_CONVENIO_BANCO_CORRESPONDENTE")]
        public int? NumeroConvenioBancoCorrespondente { get; set; }

        [Column(Name = "NR_BANCO_CORRESPONDENTE")]
        public string NumeroBancoCorrespondente { get; set; }

        [Column(Name = "DS_BANCO_CORRESPONDENTE")]
        public string DescricaoBancoCorrespondente { get; set; }

        [Column(Name = "NR_DIAS_DESCONTO_BOLETO")]
        public int NumeroDiasDescontoBoleto { get; set; }

        [Column(Name = "NR_IDENTIFICADOR")]
        public int NumeroIdentificador { get; set; }

        [Column(Name = "NR_CONVENIO_LIDER")]
        public int? NumeroConvenioLider { get; set; }

        [Column(Name = "NR_MODALIDADE_COBRANCA")]
        public int NumeroModalidadeCobranca { get; set; }

        [Column(Name = "DS_COOPERATIVA_BANCARIA")]
        public string DescricaoCooperativaBancaria { get; set; }

        [Column(Name = "CD_CARTEIRA_ESPECIAL")]
        public string CodigoCarteiraEspecial { get; set; }

        /// <summary>
        /// BoolCedenteAvalista is mapped as int rather than bool, so code reading it compares
        /// numbers. CodigoCedenteAvalista and DescricaoCedenteAvalista stay nullable whatever value
        /// it holds.
        /// </summary>
        [Column(Name = "X_CEDENTE_AVALISTA")]
        public int BoolCedenteAvalista { get; set; }

        [Column(Name = "NR_CODIGO_COMISSAO_PERMANENCIA")]
        public int NumeroCodigoComissaoPermanencia { get; set; }

        [Column(Name = "CD_CEDENTE_AVALISTA")]
        public int? CodigoCedenteAvalista { get; set; }

        [Column(Name = "DS_CEDENTE_AVALISTA")]
        public string DescricaoCedenteAvalista { get; set; }

        [Column(Name = "NR_PREFIXO_BANCO_CORRESPONDENTE")]
        public string NumeroPrefixoBancoCorrespondente { get; set; }

        [Column(Name = "X_PREFIXO_TITULO")]
        public bool BoolPrefixoTitulo { get; set; }

        /// <summary>
        /// The two SIGCB fields are both int? and can be null independently of each other.
        /// </summary>
        [Column(Name = "NR_BAIXA_PROTESTO_SIGCB")]
        public int? NumeroBaixaProtestoSigcb { get; set; }

        [Column(Name = "NR_DIAS_BAIXA_PROTESTO_SIGCB")]
        public int? NumeroDiasBaixaProtestoSigcb { get; set; }

        [Column(Name = "X_GERAR_CHAVE_NFE_ARQUIVO_REMESSA")]
        public bool BoolGerarChaveNfeArquivoRemessa { get; set; }

        [Column(Name = "DS_ESPECIAL")]
        public string DescricaoEspecial { get; set; }

        [Column(Name = "NR_CONTA_BENEFICIARIO")]
        public string NumeroContaBeneficiario { get; set; }

        [Column(Name = "X_BANCO_EMITE_BOLETO")]
        public bool BoolBancoEmiteBoleto { get; set; }

        [Column(Name = "NR_CONTRATO_CAUCAO")]
        public string NumeroContratoCaucao { get; set; }

        [Column(Name = "NR_DIAS_NAO_RECEBER")]
        public int? NumeroDiasNaoReceber { get; set; }

        [Column(Name = "DS_PRACA")]
        public string DescricaoPraca { get; set; }

        [Column(Name = "NR_BYTE_NOSSO_NUMERO")]
        public int NumeroByteNossoNumero { get; set; }

        [Column(Name = "DS_PARAM_MOVIMENTO")]
        public string DescricaoParamMovimento { get; set; }

        [Column(Name = "NR_DIAS_COBRAR_MULTA_APOS_VENCIMENTO")]
        public int NumeroDiasCobrarMultaAposVencimento { get; set; }

        /// <summary>
        /// CodigoComandoBaixa and CodigoComandoAlteracaoVencimento are int? here but plain int in
        /// DadosFinanceiroBoletoRemessa. Copying a null from this class into that one therefore
        /// needs an explicit default value.
        /// </summary>
        [Column(Name = "CD_COMANDO_BAIXA")]
        public int? CodigoComandoBaixa { get; set; }

        [Column(Name = "CD_COMANDO_ALTERACAO_VENCIMENTO")]
        public int? CodigoComandoAlteracaoVencimento { get; set; }

        [Column(Name = "X_POSTAR_TITULO")]
        public bool BoolPostarTitulo { get; set; }

        [Column(Name = "DS_OBS")]
        public string DescricaoObs { get; set; }
    }
}
