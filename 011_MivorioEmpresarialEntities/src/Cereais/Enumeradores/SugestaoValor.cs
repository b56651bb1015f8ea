/*
 * Which price is suggested: none (0), sale value (1) or replacement value (2).
 */
namespace Mivorio.Empresarial.Entities.Cereais.Enumeradores
{
    public enum SugestaoValor
    {
        Nenhum = 0,
        ValorVenda = 1,
        ValorReposicao = 2,
    }
}
