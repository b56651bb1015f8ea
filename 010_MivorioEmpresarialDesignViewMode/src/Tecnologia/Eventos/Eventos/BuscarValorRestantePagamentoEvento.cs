using Mivorio.Empresarial.Design.Tecnologia.Entidades;

namespace Mivorio.Empresarial.Design.Tecnologia.Eventos.Eventos
{
    /// <summary>
    /// Asks the payment screen for the amount still left to pay.
    /// </summary>
    public delegate void BuscarValorRestantePagamentoEvento(BuscarValorArgumentoEvento<decimal> valor);
}
