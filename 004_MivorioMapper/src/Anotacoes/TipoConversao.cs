/*
 * Conversion kinds take values 0 to 7 in declaration order. The two aliases reuse values 0 and 5,
 * so they are not distinct members and cannot be separate switch cases.
 */
namespace Mivorio.Mapper.Anotacoes
{
    public enum TipoConversao
    {
        StringParaListaString,
        StringParaListaInt,
        EnumParaEnum,
        StringParaEnum,
        IntParaString,
        ListaStringParaString,
        StringParaInt,
        GerarUrlPeloCodigo,

        // Nomes da outra versão do mapeador
        SeparadorGet = StringParaListaString,
        SeparadorSet = ListaStringParaString
    }
}
