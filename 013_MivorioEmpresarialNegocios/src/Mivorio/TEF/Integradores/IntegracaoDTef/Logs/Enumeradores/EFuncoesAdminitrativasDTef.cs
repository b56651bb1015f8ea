namespace Mivorio.TEF.Integradores.IntegracaoDTef.Logs.Enumeradores
{
    /// <summary>
    /// Administrative functions of the D-TEF terminal library. That library (a device driver) is not
    /// here and no caller names a function, so the stand-in offers none.
    /// </summary>
    public enum EFuncoesAdminitrativasDTef
    {
    }
}
