/*
 * Identifies an order for tax calculation by its order, company, branch and entity codes.
 */
namespace Mivorio.Empresarial.Negocios.Dtos
{
    public class ObterPedidosCalculoImpostoRetornoDto
    {
        public int CodigoPedido { get; set; }
        public int CodigoEmpresa { get; set; }
        public int CodigoFilial { get; set; }
        public int CodigoEntidade { get; set; }
    }
}
