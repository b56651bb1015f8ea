/*
 * Fiscal payment that links an IPagamento to its tax posting code.
 */
namespace Mivorio.Empresarial.Entities.Faturamento
{
    public interface IPagamentoFiscal : IPagamento, IEntidadeBase
    {
        int CodigoLancamentoTributario { get; set; }
    }
}
