/*
 * Plain carrier for an invoice item's order number, complement, quantity, unit, volume, brand, and
 * the serial numbers of the item and its ammunition.
 */
namespace Mivorio.Empresarial.Entities.Faturamento.Nota_Fiscal
{
    public class NotaFiscalItemArmamento
    {
        public string NumeroOrdem { get; set; }

        public string Complemento { get; set; }

        public decimal Quantidade { get; set; }

        public string Unidade { get; set; }

        public decimal Volume { get; set; }

        public string Marca { get; set; }

        public string NumeroSerie { get; set; }

        public string NumeroSerieMunicao { get; set; }
    }
}
