using Mivorio.Empresarial.Enumerador;

namespace Mivorio.Empresarial.Servico.Flex
{
    /// <summary>
    /// Situação do saldo flex conforme a origem do lançamento: o da nota de faturamento é faturado;
    /// o de orçamento, ordem de serviço, pedido e pré-venda fica reservado até ser transferido.
    /// </summary>
    public abstract class SaldoFlexStatus
    {
        public static SaldoFlexStatus Criar(OrigemSaldoFlex origem)
        {
            return origem == OrigemSaldoFlex.NotaFaturamento ? new SaldoFlexStatusFaturado() : new SaldoFlexStatusReservado();
        }

        public abstract StatusSaldoFlex ObterStatus(int codigoLancamento);

        private sealed class SaldoFlexStatusFaturado : SaldoFlexStatus
        {
            public override StatusSaldoFlex ObterStatus(int codigoLancamento) => StatusSaldoFlex.Faturado;
        }

        private sealed class SaldoFlexStatusReservado : SaldoFlexStatus
        {
            public override StatusSaldoFlex ObterStatus(int codigoLancamento) => StatusSaldoFlex.Reservado;
        }
    }
}
