/*
 * Plain carrier for an invoice item's quantity, CME, material, lot and warehouse codes plus three
 * flags that start false, with no mapping or logic.
 */
namespace Mivorio.Empresarial.Entities.Faturamento.Nota_Fiscal
{
    public class DadosNotasFaturamentoItens
    {
        public decimal Quantidade { get; set; }

        public int CodigoCme { get; set; }

        public int CodigoMaterial { get; set; }

        public int CodigoLote { get; set; }

        public int CodigoAlmoxarifado { get; set; }

        public bool VendaOrdem { get; set; }

        public bool Exportacao { get; set; }

        public bool MovimentaLimiteCredito { get; set; }
    }
}
