/*
 * Holds a single Principal reference, which is null until assigned.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class PagamentoRegistroCover
    {
        public ValorPagamentoRegistroCover Principal { get; set; }
    }
}
