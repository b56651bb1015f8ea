/*
 * Kinds of integration run. IntegracaoLancamentoQ100 receives one in its constructor and hands it
 * to IntegracaoModel; Nenhuma is -1.
 */
namespace Mivorio.Empresarial.IntegracaoTributario
{
    public enum TipoIntegracao
    {
        Nenhuma = -1,
        Administrador = 0,
        TributosDebito = 1,
        TributosCredito = 2,
        DuplicatasPagar = 3,
        DuplicatasReceber = 4,
        DuplicatasPagarBaixas = 5,
        DuplicatasReceberBaixas = 6,
        DuplicatasAgrupadasContasAReceber = 7,
        DuplicatasAgrupadasContasAPagar = 8,
        ExportacaoDuplicataSaida = 9,
    }
}
