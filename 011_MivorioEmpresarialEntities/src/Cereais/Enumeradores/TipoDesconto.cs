/*
 * Discount mode: none (0), the standard discount (1) or a discount table (2).
 */
namespace Mivorio.Empresarial.Entities.Cereais.Enumeradores
{
    public enum TipoDesconto
    {
        Nenhum = 0,
        Padrao = 1,
        TabelaDesconto=2,
    }
}
