namespace Mivorio.Empresarial.IntegracaoEcommerce
{
    /// <summary>
    /// Where a logged failure arose (LogErro.Origem, NR_ORIGEM); the services that write 0 mean
    /// the same.
    /// </summary>
    public enum LogOrigem
    {
        Sistema = 0,
        Repositorio = 1
    }
}
