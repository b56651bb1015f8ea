/*
 * Purpose codes for Sicoob DDA transfers: account credit, rent, invoices, dividends, tuition,
 * salaries, suppliers, exchange, fees and more. Codes 14 and 15 have no member, and member 8
 * shares the type's name.
 */
namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicoob.Enum
{
    public enum OperacoesCambio
    {
        CreditoConta = 1,
        PagamentoAluguelCondominio = 2,
        PagamentoDuplicataTitulo = 3,
        PagamentoDividendos = 4,
        PagamentoMensalidadeEscolar = 5,
        PagamentosSalarios = 6,
        PagamentoFornecedores = 7,
        OperacoesCambio = 8,
        RepasseArrecadacao = 9,
        TransferenciaInternacionalReal = 10,
        DocParaPoupanca = 11,
        DocParaDepositoJudicial = 12,
        Outros = 13,
        PagamentoBolsaAuxilio = 16,
        RemuneracaoACooperado = 17,
        PagamentoHonorarios = 18,
        PagamentoPrebenda = 19
    }
}
