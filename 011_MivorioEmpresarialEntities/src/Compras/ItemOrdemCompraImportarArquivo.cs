/*
 * Carries one item read from an import file for a purchase order: a material code and its
 * quantity. A flag records whether the item was inserted into the order.
 */
using Mivorio.Empresarial.Utilitarios;

namespace Mivorio.Empresarial.Entities.Compras
{
    public class ItemOrdemCompraImportarArquivo : ValidacaoPropriedadeBase
    {
        public int CodigoMaterial { get; set; }

        public double Quantidade { get; set; }

        /// <summary>
        /// The only property marked IgnoreProperty, which sets it apart from the two values read
        /// from the file.
        /// </summary>
        [IgnoreProperty]
        public bool ItemInseridoOrdemCompra { get; set; }
    }
}
