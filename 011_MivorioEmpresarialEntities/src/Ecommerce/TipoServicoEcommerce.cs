/*
 * Codes for ecommerce integration services: -1 for the integration administrator and 0 for SEO,
 * then brands, categories and products, followed by prices, stock and orders.
 */
using System;

namespace Mivorio.Empresarial.Entities.Ecommerce
{
    [Flags]
    public enum TipoServicoEcommerce
    {
        AdminstradorIntegracao = -1,
        SEO = 0,
        Marca = 1,
        Categoria = 2,
        Produto = 3,
        ImagemProduto = 4,
        PrecoProduto = 5,
        EstoqueProduto = 6,
        PedidoImportacao = 7,
        PedidoExportacao = 8,
        Pedido = 15
    }
}
