/*
 * Maps rows of the TMP_FINANCEIRO_DDA_REMESSA table to objects through LINQ to SQL attributes,
 * with one property for each column named in its Column attribute. Each row pairs the paying
 * company's bank, agency, account, tax id and address with the same data for the supplier. It also
 * carries the bill's bar code and typeable line, its issue, due and payment dates, its amounts,
 * and the DDA account and agreement.
 */
namespace Mivorio.Empresarial.Entities.Exportacoes.Dda
{
    using System;
    using System.Data.Linq.Mapping;

    /// <summary>
    /// No member is marked IsPrimaryKey, so LINQ to SQL can read rows of this type but cannot track
    /// them for updates or deletes through a DataContext.
    /// </summary>
    [Table(Name = "TMP_FINANCEIRO_DDA_REMESSA")]
    public class DadosFinanceiroDdaRemessa
    {
        #region Propriedades

        [Column(Name = "DS_NOME_EMPRESA")]
        public string NomeEmpresa { get; set; }

        [Column(Name = "CD_FILIAL")]
        public Int32 CodigoFilial { get; set; }

        [Column(Name = "CD_ID")]
        public Int32 Codigo { get; set; }

        [Column(Name = "CD_LANCAMENTO")]
        public Int32 CodigoLancamento { get; set; }

        /// <summary>
        /// Bank codes, agencies, accounts, tax ids, postal codes and street numbers are strings.
        /// Leading zeros read from the table are therefore kept, and no numeric conversion happens
        /// here.
        /// </summary>
        [Column(Name = "NR_AGENCIA_EMPRESA")]
        public string NumeroAgenciaEmpresa { get; set; }

        [Column(Name = "NR_AGENCIA_FORNECEDOR")]
        public string NumeroAgenciaFornecedor { get; set; }

        [Column(Name = "NR_AGENCIA_DV_EMPRESA")]
        public string NumeroAgenciaDigitoVerificadorEmpresa { get; set; }

        [Column(Name = "NR_CONTACORRENTE_EMPRESA")]
        public string NumeroContaCorrenteEmpresa { get; set; }

        [Column(Name = "NR_CONTA_FORNECEDOR")]
        public string NumeroContaCorrenteFornecedor { get; set; }

        [Column(Name = "NR_CONTACORRENTE_DV_EMPRESA")]
        public string NumeroContaCorrenteDigitoVerificadorEmpresa { get; set; }

        [Column(Name = "NR_CPFCNPJ_EMPRESA")]
        public string NumeroCpfCnpjEmpresa { get; set; }

        [Column(Name = "NR_CPFCNPJ_FORNECEDOR")]
        public string NumeroCpfCnpjFornecedor { get; set; }

        [Column(Name = "NR_NUMERO_EMPRESA")]
        public string NumeroEmpresa { get; set; }

        [Column(Name = "NR_NUMERO_FORNECEDOR")]
        public string NumeroFornecedor { get; set; }

        [Column(Name = "DS_CIDADE_EMPRESA")]
        public string CidadeEmpresa { get; set; }

        [Column(Name = "DS_CIDADE_FORNECEDOR")]
        public string CidadeFornecedor { get; set; }

        [Column(Name = "NR_CEP_EMPRESA")]
        public string CepEmpresa { get; set; }

        [Column(Name = "NR_CEP_FORNECEDOR")]
        public string CepFornecedor { get; set; }

        [Column(Name = "DS_UF_EMPRESA")]
        public string UfEmpresa { get; set; }

        [Column(Name = "DS_UF_FORNECEDOR")]
        public string UfFornecedor { get; set; }

        [Column(Name = "DS_COMPLEMENTO_EMPRESA")]
        public string ComplementoEmpresa { get; set; }

        [Column(Name = "DS_COMPLEMENTO_FORNECEDOR")]
        public string ComplementoFornecedor { get; set; }

        [Column(Name = "DS_ENDERECO_EMPRESA")]
        public string EnderecoEmpresa { get; set; }

        [Column(Name = "DS_ENDERECO_FORNECEDOR")]
        public string EnderecoFornecedor { get; set; }

        [Column(Name = "DS_CODIGO_BARRA")]
        public string CodigoBarras { get; set; }

        [Column(Name = "DS_LINHA_DIGITAVEL")]
        public string LinhaDigitavel { get; set; }

        /// <summary>
        /// The Int32, DateTime and Decimal members are non-nullable, so each of their columns must
        /// hold a value in every row read, because a database NULL cannot be stored in them.
        /// </summary>
        [Column(Name = "CD_MOEDA")]
        public Int32 CodigoMoeda { get; set; }

        [Column(Name = "DT_PAGAMENTO")]
        public DateTime DataPagamento { get; set; }

        [Column(Name = "DT_VENCIMENTO")]
        public DateTime DataVencimento { get; set; }

        [Column(Name = "NR_DOCUMENTO")]
        public string NumeroDocumento { get; set; }

        /// <summary>
        /// Both the installment value and the full bill value are kept. Interest, fine and discount
        /// arrive already calculated in the VL_*_CALCULADO columns and are not computed in this
        /// class.
        /// </summary>
        [Column(Name = "VL_PARCELA")]
        public Decimal ValorParcela { get; set; }

        [Column(Name = "VL_TITULO")]
        public Decimal ValorTitulo { get; set; }

        [Column(Name = "DS_FORNECEDOR")]
        public string NomeFornecedor { get; set; }

        [Column(Name = "VL_JUROS_CALCULADO")]
        public Decimal ValorJurosCalculado { get; set; }

        [Column(Name = "VL_MULTA_CALCULADO")]
        public Decimal ValorMultaCalculado { get; set; }

        [Column(Name = "VL_DESCONTO_CALCULADO")]
        public Decimal ValorDescontoCalculado { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public Int32 CodigoCarteira { get; set; }

        /// <summary>
        /// The DDA current account is an integer code, while the agreement number next to it is
        /// text. Both are read from each row, not from a fixed setting.
        /// </summary>
        [Column(Name = "CD_CONTA_CORRENTE_DDA")]
        public Int32 CodigoContaCorrenteDda { get; set; }

        [Column(Name = "NR_CONVENIO_DDA")]
        public string NumeroConvenioDda { get; set; }

        [Column(Name = "DS_FORMA_PAGAMENTO_DDA")]
        public string DescricaoFormaPagamentoDda { get; set; }

        [Column(Name = "NR_BANCO_EMPRESA")]
        public string NumeroBancoEmpresa { get; set; }

        [Column(Name = "NR_BANCO_FORNECEDOR")]
        public string NumeroBancoFornecedor { get; set; }

        [Column(Name = "DS_BAIRRO_FORNECEDOR")]
        public string DescricaoBairroFornecedor { get; set; }

        [Column(Name = "DT_EMISSAO")]
        public DateTime DataEmissao { get; set; }

        [Column(Name = "VL_VALOR_INSS")]
        public Decimal ValorInss { get; set; }

        /// <summary>
        /// Column NR_DV maps to the supplier's check digit; the company's check digits have their
        /// own columns.
        /// </summary>
        [Column(Name = "NR_DV")]
        public string DigitoVerificadorFornecedor { get; set; }

        [Column(Name = "VL_VALOR_OUTRAS_ENTIDADES")]
        public Decimal ValorOutrasEntidades { get; set; }

        [Column(Name = "DS_BAIRRO_EMPRESA")]
        public string BairroEmpresa { get; set; }

        #endregion Propriedades
    }
}
