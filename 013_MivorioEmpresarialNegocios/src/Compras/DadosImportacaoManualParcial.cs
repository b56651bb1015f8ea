/*
 * Pairs an item code with a quantity still to be consumed, with no logic.
 */
namespace Mivorio.Empresarial.Negocios.Compras
{
    class DadosImportacaoManualParcial
    {
        internal int CodigoId;
        internal decimal QuantidadeParaConsumir;
    }

}
