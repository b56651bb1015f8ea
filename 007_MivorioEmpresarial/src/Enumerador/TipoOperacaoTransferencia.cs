/*
 * Nine operations numbered 0 to 8 without gaps, with DadosAnterioresTransferencias at 0 as the
 * default. DevolucaoAdiantamentoFuncionarios takes 8 and is declared after TransferenciaCredito.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum TipoOperacaoTransferencia
    {
        DadosAnterioresTransferencias = 0,
        TransferenciaEntreContasCorrentes = 1,
        AdiantamentoFornecedores = 2,
        AdiantamentoClientes = 3,
        AdiantamentoFuncionarios = 4,
        DevolucaoAdiantamentoClientes = 5,
        DevolucaoAdiantamentoFornecedores = 6,
        TransferenciaCredito = 7,
        DevolucaoAdiantamentoFuncionarios = 8
    }
}
