namespace Mivorio.Mapper.Anotacoes
{
    /// <summary>
    /// Tells how the restriction string of a conversion is read.
    /// </summary>
    public enum TipoRestricao
    {
        Regular,
        Normal,

        // Nomes da outra versão do mapeador: a restrição é uma expressão regular
        EhString = Regular,
        Nao = Regular,
        Nenhuma = Regular,

        // Nomes da outra versão do mapeador: a restrição é um texto (prefixo)
        EhNumero = Normal,
        Format = Normal,
        Prefixo = Normal
    }
}
