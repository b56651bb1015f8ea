namespace Mivorio.Empresarial.Utilitarios.Enums
{
    /// <summary>
    /// Enum que determina se a data da entrada será a data de emissão ou a data atual que está no computador
    /// </summary>
    public enum ETipoDataEntrada
    {
        /// <summary>
        /// The numeric values are part of the contract; changing them reinterprets stored values.
        /// </summary>
        DataEmissao = 0,
        DataCompetencia = 1,
        DataAtual = 2
    }
}
