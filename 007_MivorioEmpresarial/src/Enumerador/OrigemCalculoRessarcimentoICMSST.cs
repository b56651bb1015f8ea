/*
 * Two origins numbered 1 and 2; 0 has no name.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum OrigemCalculoRessarcimentoICMSST
    {
        NotasVenda = 1,
        OutraNotas = 2
    }
}
