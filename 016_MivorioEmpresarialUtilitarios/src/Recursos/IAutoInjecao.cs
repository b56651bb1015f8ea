namespace Mivorio.Empresarial.Utilitarios.Recursos
{
    /// <summary>
    /// Marks a service or repository that the IoC kernel (Negocios.IoC) hands out by its interface.
    /// </summary>
    public interface IAutoInjecao
    {
    }
}
