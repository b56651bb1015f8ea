/*
 * Two entity kinds at 1 and 2; 0 has no name.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum TipoEntidade
    {
        Cliente = 1,
        Fornecedor = 2
    }
}
