/*
 * Restricted conversion kinds take values 0 to 8 in declaration order. Every alias reuses one of
 * those values, so code comparing values cannot tell an alias from the member it equals.
 */
namespace Mivorio.Mapper.Anotacoes
{
    public enum TipoConversaoRestricao
    {
        StringParaInt,
        ListaStringParaListaInt,
        StringParaString,
        IntParaString,
        ListaIntParaListaString,
        ConcatenarString,
        StringParaLong,
        LongParaString,
        Nenhuma,

        // Nomes da outra versão do mapeador
        Substituir = StringParaInt,
        ECompararCaminho = StringParaInt,
        SubstituirLista = ListaStringParaListaInt,
        Regex = StringParaString,
        Concatenar = IntParaString,
        /// <summary>
        /// Concatenar, ConverterRestricao and PrefixoConversao all equal IntParaString (3), not
        /// ConcatenarString (5).
        /// </summary>
        ConverterRestricao = IntParaString,
        PrefixoConversao = IntParaString,
        ConcatenarLista = ListaIntParaListaString,
        ExpressaoRegularConversao = StringParaLong,
        PrefixoPosfixoConversao = LongParaString
    }
}
