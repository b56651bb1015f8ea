/*
 * Pairs an accounting account code with a decimal total and has no table mapping.
 */
namespace Mivorio.Empresarial.Entities.Contabilidade
{
    public class DadosTotalItensContaContabil
    {
        public int CodigoContaContabil { get; set; }
        public decimal ValorTotal { get; set; }
    }

}
