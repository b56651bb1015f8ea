/*
 * Maps each row of the SRE_TMP_FINANCEIRO_BOLETOS_REMESSA table to one flat object through LINQ to
 * SQL Table and Column attributes, so a DataContext query over this type fills each property from
 * the column named in its attribute. The class holds no logic. It gathers per-entry billing data:
 * payer and company documents, due and issue dates, balance and instalment amounts, and fine,
 * interest and discount settings at entry and entity level. It also holds a main address and a
 * separate _COBRANCA address, correspondent-bank account numbers, guarantor data and invoice
 * details. Nothing in these types copies a row into the Uniprime record classes.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Exportacoes.Boletos
{
    /// <summary>
    /// Every int, long, decimal, bool and DateTime property here is non-nullable, so a NULL in any
    /// of those columns makes LINQ to SQL fail while materializing the row instead of yielding a
    /// default.
    /// </summary>
    [Table(Name = "SRE_TMP_FINANCEIRO_BOLETOS_REMESSA")]
    public class DadosFinanceiroBoletosRemessa
    {
        /// <summary>
        /// This is the only primary key. Within one DataContext, rows with the same CD_LANCAMENTO
        /// resolve to the same cached instance, and inserts, updates and deletes are keyed on it;
        /// without a key, LINQ to SQL refuses those operations on the type.
        /// </summary>
        [Column(Name = "CD_LANCAMENTO", IsPrimaryKey = true)]
        public int CodigoLancamento { get; set; }

        /// <summary>
        /// Kept as a string so that a leading zero survives, as in an 11-digit CPF starting with 0;
        /// an int would drop it.
        /// </summary>
        [Column(Name = "NR_CPFCNPJ_CLIENTE")]
        public string CpfCnpjCliente { get; set; }

        [Column(Name = "NR_CPFCNPJ_EMPRESA")]
        public string CpfCnpjEmpresa { get; set; }
        
        [Column(Name = "DS_ENTIDADE")]
        public string DescricaoEntidade { get; set; }

        /// <summary>
        /// An int, so leading zeros in the stored number are lost and the value is capped at
        /// 2,147,483,647.
        /// </summary>
        [Column(Name = "NR_DOCUMENTO")]
        public int NumeroDocumento { get; set; }

        /// <summary>
        /// If an instance is built without loading, this holds DateTime.MinValue, not an empty
        /// date.
        /// </summary>
        [Column(Name = "DT_VENCIMENTO")]
        public DateTime DataVencimento { get; set; }

        /// <summary>
        /// Mapped independently of VL_PARCELA below; nothing in this class derives the balance from
        /// the instalment value or the reverse.
        /// </summary>
        [Column(Name = "VL_SALDO")]
        public decimal ValorSaldo { get; set; }

        [Column(Name = "DS_ENDERECO")]
        public string Endereco { get; set; }

        [Column(Name = "DS_BAIRRO")]
        public string Bairro { get; set; }
        
        [Column(Name = "DS_LETRA")]
        public string EnderecoLetra { get; set; }
        
        /// <summary>
        /// A string here, while CepCobranca below is an int: a CEP such as 01310100 loads there as
        /// 1310100 and needs left zero-padding to get back to 8 digits.
        /// </summary>
        [Column(Name = "NR_CEP")]
        public string Cep { get; set; }

        [Column(Name = "NR_NUMERO")]
        public int EnderecoNumero { get; set; }
        
        [Column(Name = "DS_COMPLEMENTO")]
        public string EnderecoComplemento { get; set; }

        [Column(Name = "DS_CIDADE")]
        public string Cidade { get; set; }
        
        [Column(Name = "DS_UF")]
        public string Uf { get; set; }

        /// <summary>
        /// Entry-level interest percentage. PR_JUROS_BOLETO_ENTIDADE is mapped separately further
        /// down, and this class does not choose between them; the fine percentages follow the same
        /// split.
        /// </summary>
        [Column(Name = "PR_JUROS_BOLETO")]
        public decimal PorcentagemJurosBoleto { get; set; }

        [Column(Name = "X_BAIXAR")]
        public bool Baixar { get; set; }

        /// <summary>
        /// A long holds up to 19 digits. The check digit is a separate column (NossoNumeroDv), and
        /// GeraNossoNumero only carries a stored flag; no number is produced by this class.
        /// </summary>
        [Column(Name = "NR_NOSSO_NUMERO")]
        public long NossoNumero { get; set; }

        [Column(Name = "DT_EMISSAO")]
        public DateTime DataEmissao { get; set; }

        /// <summary>
        /// Together with QuantidadeParcelas this gives a position such as 2 of 6; nothing here
        /// checks that NumeroParcela stays between 1 and QuantidadeParcelas.
        /// </summary>
        [Column(Name = "NR_PARCELA")]
        public int NumeroParcela { get; set; }

        [Column(Name = "NR_PARCELAS")]
        public int QuantidadeParcelas { get; set; }

        [Column(Name = "NR_POSTO")]
        public int NumeroPosto { get; set; }

        [Column(Name = "PR_MULTA_BOLETO")]
        public decimal PorcentagemMultaBoleto { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public int Carteira { get; set; }

        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }

        [Column(Name = "NR_CONVENIO")]
        public int NumeroConvenio { get; set; }

        [Column(Name = "NR_AGENCIA")]
        public int NumeroAgencia { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
       
        [Column(Name = "VL_PARCELA")]
        public decimal ValorParcela { get; set; }
        
        [Column(Name = "DS_CARTEIRA")]
        public string DescricaoCarteira { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }

        [Column(Name = "NR_DIAS_AVENCER")]
        public int NumeroDiasAVencer { get; set; }
        
        [Column(Name = "DS_CONVENIO")]
        public string NomeConvenio { get; set; }

        /// <summary>
        /// Entity-level fine and interest percentages sit beside the entry-level ones above. Both
        /// sets load on every row.
        /// </summary>
        [Column(Name = "PR_MULTA_BOLETO_ENTIDADE")]
        public decimal PorcentagemMultaBoletoEntidade { get; set; }

        [Column(Name = "PR_JUROS_BOLETO_ENTIDADE")]
        public decimal PorcentagemJurosBoletoEntidade { get; set; }

        [Column(Name = "PR_DESC_BOLETO")]
        public decimal PorcentagemDescontoBoleto { get; set; }

        [Column(Name = "VL_ACREC_BOLETO")]
        public decimal ValorAcrescidoBoleto { get; set; }

        /// <summary>
        /// Start of the billing address set, which mirrors the main address fields. Both sets are
        /// loaded, and neither replaces the other here.
        /// </summary>
        [Column(Name = "DS_ENDERECO_COBRANCA")]
        public string EnderecoCobranca { get; set; }

        [Column(Name = "DS_BAIRRO_COBRANCA")]
        public string BairroCobranca { get; set; }

        [Column(Name = "DS_LETRA_COBRANCA")]
        public string LetraCobranca { get; set; }

        [Column(Name = "NR_CEP_COBRANCA")]
        public int CepCobranca { get; set; }

        [Column(Name = "NR_NUMERO_COBRANCA")]
        public int NumeroCobranca { get; set; }

        [Column(Name = "DS_COMPLEMENTO_COBRANCA")]
        public string ComplementoEnderecoCobranca { get; set; }

        [Column(Name = "DS_CIDADE_COBRANCA")]
        public string CidadeCobranca { get; set; }

        [Column(Name = "DS_UF_COBRANCA")]
        public string UfCobranca { get; set; }

        [Column(Name = "X_MOSTRAR_VALOR_MULTA")]
        public bool MostrarMulta { get; set; }

        [Column(Name = "X_GERANOSSONUMERO")]
        public bool GeraNossoNumero { get; set; }

        [Column(Name = "NR_DIAS_PROTESTO_ENTIDADE")]
        public int NumeroDiasProtestoEntidade { get; set; }

        /// <summary>
        /// Start of the correspondent-bank block: bank code, agency, account and their check digits
        /// are each a separate int column.
        /// </summary>
        [Column(Name = "CD_BANCO_CORRESPONDENTE")]
        public int CodigoBancoCorrespondente { get; set; }

        [Column(Name = "NR_AGENCIA_BANCO_CORRESPONDENTE")]
        public int AgenciaBancoCorrespondente { get; set; }

        [Column(Name = "NR_CONTACORRENTE_BANCO_CORRESPONDENTE")]
        public int NumeroContaCorrenteBancoCorrespondente { get; set; }

        [Column(Name = "NR_AGENCIA_DV_BANCO_CORRESPONDENTE")]
        public int NumeroAgenciaDvBancoCorrespondente { get; set; }

        [Column(Name = "NR_CONTACORRENTE_DV_BANCO_CORRESPONDENTE")]
        public int NumeroContaCorrenteDvBancoCorrespondente { get; set; }

        [Column(Name = "NR_CONVENIO_BANCO_CORRESPONDENTE")]
        public int NumeroConveioBancoCorrespondente { get; set; }
       
        [Column(Name = "NR_BANCO_CORRESPONDENTE")]
        public int NumeroBancoCorrespondente { get; set; }
        
        /// <summary>
        /// Guarantor fields. CedenteAvalista and NumeroCpfCnpjAvalista are strings, so they keep
        /// their text as stored.
        /// </summary>
        [Column(Name = "CD_AVALISTA")]
        public int CodigoAvalista { get; set; }

        [Column(Name = "DS_AVALISTA")]
        public int DescricaoAvalista { get; set; }

        [Column(Name = "NR_CPFCNPJ_AVALISTA")]
        public string NumeroCpfCnpjAvalista { get; set; }

        [Column(Name = "X_POSTAR_TITULO")]
        public bool PostarTitulo { get; set; }

        [Column(Name = "NR_TIPO_DOCUMENTO")]
        public int TipoDocumento { get; set; }

        [Column(Name = "X_BANCO_EMITE_BOLETO")]
        public bool BancoEmiteBoleto { get; set; }

        [Column(Name = "DS_PRACA")]
        public string DescricaoPraca { get; set; }

        [Column(Name = "NR_MODALIDADE_COBRANCA")]
        public int NumeroModalidadeCobranca { get; set; }

        [Column(Name = "DS_COOPERATIVA_BANCARIA")]
        public string CooperativaBancaria { get; set; }

        [Column(Name = "NR_DIAS_COBRAR_MULTA_APOS_VENCIMENTO")]
        public int NumeroDiasCobrarMultaAposVencimento { get; set; }

        [Column(Name = "DS_CEDENTE_AVALISTA")]
        public string CedenteAvalista { get; set; }
        
        [Column(Name = "NR_CPFCNPJ_EMPRESA_CONTA_CORRENTE")]
        public int CpfCnpjEmpresaContaCorrente { get; set; }

        /// <summary>
        /// DDD and phone number are separate strings, so any joining or formatting of the two
        /// happens outside this class.
        /// </summary>
        [Column(Name = "NR_DDD")]
        public string NumeroDdd { get; set; }

        [Column(Name = "NR_TELEFONE")]
        public string NumeroTelefone { get; set; }

        [Column(Name = "NR_BAIXA_PROTESTO_SIGCB")]
        public int NumeroBaixaProtestoSigcb { get; set; }

        [Column(Name = "NR_DIAS_BAIXA_PROTESTO_SIGCB")]
        public int NumeroDiasbaixaProtestoSigcb { get; set; }

        [Column(Name = "X_REGISTRO_IDENTIFICADOR_IGUAL_NRODOCUMENTO")]
        public bool RegistroIdentificadorIgualNumeroDocumento { get; set; }

        [Column(Name = "NR_NOSSONUMERO_DV")]
        public int NossoNumeroDv { get; set; }

        [Column(Name = "PR_DESC_BOLETO_ENTIDADE")]
        public decimal PorcentagemDescontoBoletoEntidade { get; set; }

        /// <summary>
        /// Three discount-day counts are mapped side by side: the _OLD column, the entry-level one
        /// and the entity-level one. Which one applies is not decided in this class.
        /// </summary>
        [Column(Name = "NR_DIAS_DESCONTO_BOLETO_OLD")]
        public int NumeroDiasDescontoBoletoOld { get; set; }

        [Column(Name = "NR_DIAS_DESCONTO_BOLETO")]
        public int NumeroDiasDescontoBoleto { get; set; }

        [Column(Name = "NR_DIAS_DESCONTO_BOLETO_ENTIDADE")]
        public int NumeroDiasDescontoBoletoEntidade { get; set; }
        
        [Column(Name = "NR_CHAVE_NFE")]
        public string ChaveNfe { get; set; }

        [Column(Name = "DS_EMAIL")]
        public string Email { get; set; }

        [Column(Name = "NR_AGENCIA_DV")]
        public string AgenciaDv { get; set; }
        
        [Column(Name = "PR_DESC_BOLETO_CONTA_CORRENTE")]
        public decimal PorcentagemDescontoBoletoContaCorrente { get; set; }

        /// <summary>
        /// Each occurrence flag pairs with a command code below (CD_COMANDO_BAIXA,
        /// CD_COMANDO_ALTERACAO_VENCIMENTO). The class stores both but does not require a code when
        /// its flag is true.
        /// </summary>
        [Column(Name = "X_GERAR_OCORRENCIA_ALTERACAO_VENCIMENTO")]
        public bool GerarOcorrenciaAlteracaoVencimento { get; set; }

        [Column(Name = "X_GERAR_OCORRENCIA_BAIXA")]
        public bool GerarOcorrenciaBaixa { get; set; }

        [Column(Name = "CD_COMANDO_BAIXA")]
        public int CodigoComandoBaixa { get; set; }
        
        [Column(Name = "CD_COMANDO_ALTERACAO_VENCIMENTO")]
        public int CodigoComandoAlteracaoVencimento { get; set; }

        [Column(Name = "NR_DIAS_NAO_RECEBER")]
        public int NumeroDiasNaoReceber { get; set; }
        
        /// <summary>
        /// Invoice data for the entry. DataEmissaoNota is a non-nullable DateTime, so an entry with
        /// no invoice date in the table fails to load.
        /// </summary>
        [Column(Name = "NUMERO_NOTA")]
        public int NumeroNota { get; set; }

        [Column(Name = "VL_NOTA")]
        public decimal ValorNota { get; set; }

        [Column(Name = "DT_EMISSAO_NOTA")]
        public DateTime DataEmissaoNota { get; set; }

        [Column(Name = "NR_BYTE_NOSSO_NUMERO")]
        public int ByteNossoNumero { get; set; }
        
        /// <summary>
        /// CodigoComando, DescricaoAceite and DescricaoProtestar load as raw values; no conversion
        /// to remittance codes happens here.
        /// </summary>
        [Column(Name = "CD_COMANDO")]
        public int CodigoComando { get; set; }
        
        [Column(Name = "DS_ACEITE")]
        public string DescricaoAceite { get; set; }
        
        [Column(Name = "DS_PROTESTAR")]
        public string DescricaoProtestar { get; set; }
    }
}
