/*
 * Two kinds, Produto at 0 (the default for an unset value) and Servico at 1.
 */
namespace Mivorio.Empresarial.Entities.Financeiro.Enumeradores
{
    public enum DiscriminacaoLancamentoDiario
    {
        Produto = 0,
        Servico = 1
    }
}
