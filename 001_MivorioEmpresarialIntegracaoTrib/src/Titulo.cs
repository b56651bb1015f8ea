using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.IntegracaoTributario
{
    /// <summary>
    /// Base payable record. Dates and amounts are non-nullable and default to DateTime.MinValue and
    /// 0 when left unset.
    /// </summary>
    public class Titulo
    {
        /// <summary>
        /// Código do lançamento
        /// </summary>
        public int? CodigoLancamento;
        /// <summary>
        /// Código da conta de débito
        /// </summary>
        public int CodigoCarteira;
        /// <summary>
        /// Código do documento fiscal
        /// </summary>
        public int CodigoDocumentoFiscal;
        /// <summary>
        /// Código da empresa - ENT.CODIGO
        /// </summary>
        public int CodigoEmpresa;
        /// <summary>
        /// Código da fílial - empr.codigoESTABELECIMENTO
        /// </summary>
        public int CodigoFilial;
        /// <summary>
        /// Código da forma de pagamento
        /// </summary>
        public int CodigoFormaPagamento;
        /// <summary>
        /// Código da entidade( fornecedor) - ent.codigo
        /// </summary>
        public int? CodigoEntidade;
        /// <summary>
        /// Código do usuário que atualizou o registro - usu_codigo
        /// </summary>
        public int CodigoUsuarioAtualizou;
        /// <summary>
        /// Código do usuário que fez a alteração - usu_codigo
        /// </summary>
        public int CodigoUsuarioCadastrou;
        /// <summary>
        /// Especie do titulo
        /// </summary>
        public string Especie;
        /// <summary>
        /// Data de vencimento
        /// </summary>
        public DateTime DataVencimento;
        /// <summary>
        /// Data de lançamento
        /// </summary>
        public DateTime DataLancamento;
        /// <summary>
        /// Data de emissão do documento fiscal
        /// </summary>
        public DateTime DataEmissao;
        /// <summary>
        /// Valor do titulo a ser baixado
        /// </summary>
        public decimal ValorTitulo;
        /// <summary>
        /// Referente
        /// </summary>
        public string Referente;
        /// <summary>
        /// Observação do lançamento
        /// </summary>
        public string Observacao;
        /// <summary>
        /// Código do imposto
        /// </summary>
        public string CodigoImposto;
    }

    /// <summary>
    /// Payable that comes from a tax debit. OrigemTributo selects the table, suffix and filter
    /// entries in IntegracaoTributosDebitosModel.
    /// </summary>
    public class TituloDebitoTributo : Titulo
    {
        /// <summary>
        /// Número de referência do tributo
        /// </summary>
        public string NumeroReferencia;
        /// <summary>
        /// Origem do tributo
        /// </summary>
        public OrigemTributos OrigemTributo;
    }

    /// <summary>
    /// OrigemFornecedor is nullable, so a tax payable may have no supplier origin.
    /// </summary>
    public class TituloDebitoFornecedorTributo : TituloDebitoTributo
    {
        /// <summary>
        /// CPF da entidade resposável pelo tributo
        /// </summary>
        public string CPFEntidade;
        /// <summary>
        /// Identificador da entidade
        /// </summary>
        public int IdentificadoEntidade;
        /// <summary>
        /// Origem do fornecedor
        /// </summary>
        public OrigemFornecedorTributo? OrigemFornecedor;
    }

    /// <summary>
    /// DataLancamento and DataEmissao hide the inherited Titulo fields of the same names. Through a
    /// Titulo reference, the base fields are read and written, not these. Keep both in sync, or
    /// always access them through the TituloDuplicata type.
    /// </summary>
    public class TituloDuplicata : Titulo
    {
        /// <summary>
        /// Data em que foi emitido
        /// </summary>
        public DateTime DataLancamento;
        /// <summary>
        /// Data de emissão do documento
        /// </summary>
        public DateTime DataEmissao;

        /// <summary>
        /// Inscrição Federal
        /// </summary>
        public string IncricaoFederalEntidade;
        /// <summary>
        /// Número da chave de NFE
        /// </summary>
        public string NumeroChaveNFE;

        /// <summary>
        /// Lista utilizada para buscar as informações de parcelas
        /// </summary>
        public List<TituloParcela> Parcelas = new List<TituloParcela>();
    }

    /// <summary>
    /// Duplicata that also records which OrigemDuplicata it was grouped from.
    /// </summary>
    public class TituloDuplicataAgrupada : TituloDuplicata
    {
        /// <summary>
        /// Origem da duplicata agrupada
        /// </summary>
        public OrigemDuplicata OrigemDuplicata;
    }

    /// <summary>
    /// Payment (settlement) record. It does not derive from Titulo and links to a duplicata only
    /// through the optional CodigoChaveDuplicata.
    /// </summary>
    public class TituloDuplicataBaixa
    {
        /// <summary>
        /// Chave de relacionamento com duplicatas
        /// </summary>
        public int? CodigoChaveDuplicata;
        /// <summary>
        /// Código principal do título quando a origem for duplicata
        /// </summary>
        public int CodigoLancamento;
        /// <summary>
        /// Código da pessoa
        /// </summary>
        public int CodigoPessoa;
        /// <summary>
        /// Código da tabela contabil
        /// </summary>
        public int? CodigoTabelaContabil;
        /// <summary>
        /// Data de lançamento
        /// </summary>
        public DateTime DataLancamento;
        /// <summary>
        /// Data de pagamento
        /// </summary>
        public DateTime DataPagamento;
        /// <summary>
        /// Número do documento
        /// </summary>
        public int NumeroDocumento;
        /// <summary>
        /// Número do item
        /// </summary>
        public int NumeroItem;
        /// <summary>
        /// Número da parcela
        /// </summary>
        public string NumeroParcela;
        /// <summary>
        /// Valor do desconto
        /// </summary>
        public decimal ValorDesconto;
        /// <summary>
        /// Valor de juros
        /// </summary>
        public decimal ValorJuros;
        /// <summary>
        /// Valor de multa
        /// </summary>
        public decimal ValorMulta;
        /// <summary>
        /// Valor pago
        /// </summary>
        public decimal ValorPago;
        /// <summary>
        /// Valor do saldo
        /// </summary>
        public decimal ValorSaldo;
        /// <summary>
        /// Código da entidade
        /// </summary>
        public string CodigoCPFCNPJ { get; set; }
        /// <summary>
        /// Observação da baixa
        /// </summary>
        public string Observacao;
        /// <summary>
        /// Origem
        /// </summary>
        public int? Origem;
        /// <summary>
        /// Código de integração
        /// </summary>
        public bool UtilizouIntegracaoNova;
        /// <summary>
        /// Código da entidade
        /// </summary>
        public int CodigoNotaVenda;
    }

    /// <summary>
    /// One instalment of a TituloDuplicata. CodigoFilialParcela allows an instalment to belong to a
    /// different branch than its parent record.
    /// </summary>
    public class TituloParcela
    {
        /// <summary>
        /// Código da carteira
        /// </summary>
        public int CodigoCarteira;
        /// <summary>
        /// Código da filial da parcela
        /// </summary>
        public int CodigoFilialParcela;
        /// <summary>
        /// Data de vencimento
        /// </summary>
        public DateTime DataVencimento;
        /// <summary>
        /// Número da parcela
        /// </summary>
        public string NumeroParcela;
        /// <summary>
        /// Valor da parcela
        /// </summary>
        public decimal Valor;
    }
}
