/*
 * Posting direction where exit is 1 and entry is 2, the reverse of OperacaoEstoque.
 */
namespace Mivorio.Empresarial.Entities.Faturamento.Enumeradores
{
    public enum OperacaoLancamento
    {
        Saida = 1,
        Entrada = 2
    }
}
