namespace Mivorio.Empresarial.Design.Tecnologia.Entidades
{
    /// <summary>
    /// Passed to an event that asks its subscriber for a value; the subscriber fills Valor.
    /// </summary>
    public class BuscarValorArgumentoEvento<T>
    {
        public T Valor { get; set; }
    }
}
