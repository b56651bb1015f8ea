namespace Mivorio.Mapper.Anotacoes
{
    /// <summary>
    /// Chooses the mapping path; any value not listed in the switch is handled as a list.
    /// Ignorar is read by the Mapeador, which leaves the target member as it is.
    /// </summary>
    public enum TipoMapeamento
    {
        Individual,
        Lista,
        Enumerador,
        Ignorar,

        // Nomes da outra versão do mapeador
        Objeto = Individual,
        Enum = Enumerador,
        Padrao = Enumerador
    }
}
