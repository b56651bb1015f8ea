namespace Mivorio.Empresarial.Servico
{
    /// <summary>
    /// Base dos serviços do núcleo (Financeiro, TimeSheet, NFSe, Cidasc, ...).
    /// </summary>
    public abstract class ServicoBase
    {
    }
}
