/*
 * Holds a decimal PorcentagemFCP and ValorBaseIcms for one item.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.Faturamento
{
    public class CalculoFCPNotaEntradaItem
    {
        public decimal PorcentagemFCP { get; set; }

        public decimal ValorBaseIcms { get; set; }
    }
}
