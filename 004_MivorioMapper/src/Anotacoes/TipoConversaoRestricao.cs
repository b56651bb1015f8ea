namespace Mivorio.Mapper.Anotacoes
{
    /// <summary>
    /// Conversion kinds that take a restriction kind and a restriction string.
    /// </summary>
    public enum TipoConversaoRestricao
    {
        StringParaInt,
        ListaStringParaListaInt,
        StringParaString,
        IntParaString,
        ListaIntParaListaString,
        ConcatenarString,
        StringParaLong,
        LongParaString
    }
}
