namespace Mivorio.Empresarial.Entities.Faturamento.Enumeradores
{
    /// <summary>
    /// SiTef is 0, so an unset value reads as SiTef.
    /// </summary>
    public enum TipoTef
    {
        SiTef = 0,
        DTef = 1
    }
}
