namespace Mivorio.Empresarial.Entities.Faturamento
{
    /// <summary>
    /// Número referente ao sql da coluna FL_BUSCAR_LOTE_AUTO
    /// </summary>
    public enum BuscarLoteAutomaticamente
    {
        /// <summary>
        /// Values match the FL_BUSCAR_LOTE_AUTO column; 0 means no automatic lot search.
        /// </summary>
        NaoInformado = 0,
        BuscarPorMenorDataEntrada = 1,
        BuscarPorMenorDataValidade = 2
    }
}
