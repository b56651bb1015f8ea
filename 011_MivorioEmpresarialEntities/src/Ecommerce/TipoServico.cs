/*
 * Nine named kinds with implicit integer values from 0 to 8, in declaration order.
 */
namespace Mivorio.Empresarial.Entities.Ecommerce
{
    public enum TipoServico
    {
        SEO,
        Marca,
        Categoria,
        Produto,
        ImagemProduto,
        PrecoProduto,
        EstoqueProduto,
        PedidoImportacao,
        /// <summary>
        /// Adding or reordering members above this one changes the integer values after them.
        /// </summary>
        PedidoExportacao,
    }
}
