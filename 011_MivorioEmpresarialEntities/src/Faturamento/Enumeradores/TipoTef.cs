namespace Mivorio.Empresarial.Entities.Faturamento.Enumeradores
{
    /// <summary>
    /// Sitef is 0, so an unset value reads as Sitef.
    /// </summary>
    public enum TipoTef
    {
        Sitef = 0,
        Dtef = 1,
        DLL = 2,
        Pix = 3,
        InterPolo = 4
    }
}
