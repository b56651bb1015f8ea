/*
 * Pairs an item code with its integrated item code and a decimal quantity, as used in
 * DadosPedidoIntegrado.Itens.
 */
namespace Mivorio.Empresarial.Entities.Faturamento.Pedidos
{
    public class DadosPedidoItemIntegrado
    {

        public int CodigoItem { get; set; }
        public int CodigoItemIntegrado { get; set; }
        public decimal Quantidade { get; set; }

    }
}
