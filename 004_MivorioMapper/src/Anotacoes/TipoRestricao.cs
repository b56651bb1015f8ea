namespace Mivorio.Mapper.Anotacoes
{
    /// <summary>
    /// Tells how the restriction string of a conversion is read.
    /// </summary>
    public enum TipoRestricao
    {
        Regular,
        Normal
    }
}
