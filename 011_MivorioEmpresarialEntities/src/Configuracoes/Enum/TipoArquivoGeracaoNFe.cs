namespace Mivorio.Empresarial.Entities.Configuracoes.Enum
{
    /// <summary>
    /// Which files are produced when an NF-e is generated; 0 produces both.
    /// </summary>
    public enum TipoArquivoGeracaoNfe
    {
        /// <summary>
        /// Gera xml e pdf
        /// </summary>
        XmlPdf = 0,
        /// <summary>
        /// Gera somente o xml
        /// </summary>
        Xml = 1,
        /// <summary>
        /// Gera somente o pdf
        /// </summary>
        Pdf = 2
    }
}
