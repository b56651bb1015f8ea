/*
 * Maps rows of TMP_FINANCEIRO_DDA_REMESSA for LinqToDB. Each row flattens one installment into a
 * single record: company and supplier bank and address data side by side, the title's barcode and
 * typeable line, the due, payment and issue dates, and computed interest, fine and discount. No
 * property is marked as key, so CD_ID is mapped as a plain column. LINQ queries use the property
 * names, which in several places differ from the column names.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Exportacoes
{
    [Table(Name = "TMP_FINANCEIRO_DDA_REMESSA")]
    public class DadosFinanceiroDdaRemessa
    {
        [Column(Name = "DS_NOME_EMPRESA")] public string NomeEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")] public int CodigoFilial { get; set; }
        [Column(Name = "CD_ID")] public int Codigo { get; set; }
        [Column(Name = "CD_LANCAMENTO")] public int CodigoLancamento { get; set; }
        /// <summary>
        /// Company and supplier columns come in pairs with EMPRESA or FORNECEDOR suffixes. Bank
        /// codes, agencies, accounts, document numbers and postal codes are strings, so leading
        /// zeros are kept as stored.
        /// </summary>
        [Column(Name = "NR_AGENCIA_EMPRESA")] public string NumeroAgenciaEmpresa { get; set; }
        [Column(Name = "NR_AGENCIA_FORNECEDOR")] public string NumeroAgenciaFornecedor { get; set; }
        [Column(Name = "NR_AGENCIA_DV_EMPRESA")] public string NumeroAgenciaDigitoVerificadorEmpresa { get; set; }
        [Column(Name = "NR_CONTACORRENTE_EMPRESA")] public string NumeroContaCorrenteEmpresa { get; set; }
        /// <summary>
        /// Property and column names differ here: NR_CONTA_FORNECEDOR maps to
        /// NumeroContaCorrenteFornecedor, so filtering on this property in LINQ still produces this
        /// column in SQL.
        /// </summary>
        [Column(Name = "NR_CONTA_FORNECEDOR")] public string NumeroContaCorrenteFornecedor { get; set; }
        [Column(Name = "NR_CONTACORRENTE_DV_EMPRESA")] public string NumeroContaCorrenteDigitoVerificadorEmpresa { get; set; }
        [Column(Name = "NR_CPFCNPJ_EMPRESA")] public string NumeroCpfCnpjEmpresa { get; set; }
        [Column(Name = "NR_CPFCNPJ_FORNECEDOR")] public string NumeroCpfCnpjFornecedor { get; set; }
        [Column(Name = "NR_NUMERO_EMPRESA")] public string NumeroEmpresa { get; set; }
        [Column(Name = "NR_NUMERO_FORNECEDOR")] public string NumeroFornecedor { get; set; }
        [Column(Name = "DS_CIDADE_EMPRESA")] public string CidadeEmpresa { get; set; }
        [Column(Name = "DS_CIDADE_FORNECEDOR")] public string CidadeFornecedor { get; set; }
        [Column(Name = "NR_CEP_EMPRESA")] public string CepEmpresa { get; set; }
        [Column(Name = "NR_CEP_FORNECEDOR")] public string CepFornecedor { get; set; }
        [Column(Name = "DS_UF_EMPRESA")] public string UfEmpresa { get; set; }
        [Column(Name = "DS_UF_FORNECEDOR")] public string UfFornecedor { get; set; }
        [Column(Name = "DS_COMPLEMENTO_EMPRESA")] public string ComplementoEmpresa { get; set; }
        [Column(Name = "DS_COMPLEMENTO_FORNECEDOR")] public string ComplementoFornecedor { get; set; }
        [Column(Name = "DS_ENDERECO_EMPRESA")] public string EnderecoEmpresa { get; set; }
        [Column(Name = "DS_ENDERECO_FORNECEDOR")] public string EnderecoFornecedor { get; set; }
        [Column(Name = "DS_CODIGO_BARRA")] public string CodigoBarras { get; set; }
        [Column(Name = "DS_LINHA_DIGITAVEL")] public string LinhaDigitavel { get; set; }
        [Column(Name = "CD_MOEDA")] public int CodigoMoeda { get; set; }
        /// <summary>
        /// Payment, due and issue dates are non-nullable DateTime, unlike CD_ENTIDADE_FAVORECIDO,
        /// which is the only nullable value type in this class.
        /// </summary>
        [Column(Name = "DT_PAGAMENTO")] public DateTime DataPagamento { get; set; }
        [Column(Name = "DT_VENCIMENTO")] public DateTime DataVencimento { get; set; }
        [Column(Name = "NR_DOCUMENTO")] public string NumeroDocumento { get; set; }
        [Column(Name = "VL_PARCELA")] public decimal ValorParcela { get; set; }
        [Column(Name = "VL_TITULO")] public decimal ValorTitulo { get; set; }
        [Column(Name = "DS_FORNECEDOR")] public string NomeFornecedor { get; set; }
        /// <summary>
        /// Interest, fine and discount arrive already computed in the row, and nothing here derives
        /// them from ValorTitulo or the dates.
        /// </summary>
        [Column(Name = "VL_JUROS_CALCULADO")] public decimal ValorJurosCalculado { get; set; }
        [Column(Name = "VL_MULTA_CALCULADO")] public decimal ValorMultaCalculado { get; set; }
        [Column(Name = "VL_DESCONTO_CALCULADO")] public decimal ValorDescontoCalculado { get; set; }
        [Column(Name = "CD_CARTEIRA")] public int CodigoCarteira { get; set; }
        [Column(Name = "CD_CONTA_CORRENTE_DDA")] public int CodigoContaCorrenteDda { get; set; }
        [Column(Name = "NR_CONVENIO_DDA")] public string NumeroConvenioDda { get; set; }
        [Column(Name = "DS_FORMA_PAGAMENTO_DDA")] public string DescricaoFormaPagamentoDda { get; set; }
        [Column(Name = "NR_BANCO_EMPRESA")] public string NumeroBancoEmpresa { get; set; }
        [Column(Name = "NR_BANCO_FORNECEDOR")] public string NumeroBancoFornecedor { get; set; }
        [Column(Name = "DS_BAIRRO_FORNECEDOR")] public string DescricaoBairroFornecedor { get; set; }
        [Column(Name = "DT_EMISSAO")] public DateTime DataEmissao { get; set; }
        [Column(Name = "VL_VALOR_INSS")] public decimal ValorInss { get; set; }
        /// <summary>
        /// NR_DV is read into DigitoVerificadorFornecedor and NR_AGENCIA_DV below into
        /// DigitoVerificadorAgencia, while the company's agency check digit has its own column
        /// above.
        /// </summary>
        [Column(Name = "NR_DV")] public string DigitoVerificadorFornecedor { get; set; }
        [Column(Name = "VL_VALOR_OUTRAS_ENTIDADES")] public decimal ValorOutrasEntidades { get; set; }
        [Column(Name = "DS_BAIRRO_EMPRESA")] public string BairroEmpresa { get; set; }
        [Column(Name = "NR_AGENCIA_DV")] public string DigitoVerificadorAgencia { get; set; }
        [Column(Name = "NR_PARCELA")] public int NumeroParcela { get; set; }
        [Column(Name = "DS_CHAVE_PIX")] public string ChavePix { get; set; }
        [Column(Name = "NR_CODIGO_MOVIMENTO")] public int CodigoMovimento { get; set; }
        [Column(Name = "CD_ENTIDADE_FAVORECIDO")] public int? CodigoEntidadeFavorecido { get; set; }
        /// <summary>
        /// With no Name, the column is TipoSegmento itself. SkipOnEntityFetch keeps it out of
        /// whole-entity selects, so after a plain query it stays null unless it is set in code or
        /// projected explicitly.
        /// </summary>
        [Column(SkipOnEntityFetch = true)] public string TipoSegmento { get; set; }
        /// <summary>
        /// DS_ABREVIACAO is exposed as TipoPagamento, so code reading the payment type gets this
        /// column's text.
        /// </summary>
        [Column(Name = "DS_ABREVIACAO")] public string TipoPagamento { get; set; }
    }
}
