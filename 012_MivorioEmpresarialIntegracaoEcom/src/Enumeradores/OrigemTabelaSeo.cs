/*
 * Four origins, numbered 0 to 3 in declaration order.
 */
namespace Mivorio.Empresarial.IntegracaoEcommerce.Enumeradores
{
    public enum OrigemTabelaSeo
    {
        Grupo,
        SubGrupo,
        Marca,
        Produto
    }
}
