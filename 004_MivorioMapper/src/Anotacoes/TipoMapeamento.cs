namespace Mivorio.Mapper.Anotacoes
{
    /// <summary>
    /// Chooses the mapping path; any value not listed in the switch is handled as a list.
    /// </summary>
    public enum TipoMapeamento
    {
        Individual,
        Lista,
        Enumerador
    }
}
