/*
 * Plain data holder with no table mapping, linking an item and material to a payment method code.
 */
namespace Mivorio.Empresarial.Entities.Financeiro
{
    public class DadosProdutosFormaPagamentoAutorizada
    {
        #region PROPRIEDADES

        public int CodigoItem { get; set; }
        public int CodigoMaterial { get; set; }
        public string DescricaoMaterial { get; set; }
        public int CodigoFormaPagamento { get; set; }
        #endregion
    }
}
