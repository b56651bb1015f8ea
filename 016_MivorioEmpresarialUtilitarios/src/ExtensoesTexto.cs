namespace Mivorio.Empresarial.Utilitarios
{
    /// <summary>
    /// The punctuation clean-up of documents, in the extension form the bank remittance services call it in.
    /// </summary>
    public static class ExtensoesTexto
    {
        /// <summary>
        /// Drops the dots, dashes, parentheses and slashes of a document or phone number, e.g. "(48) 3333-4444" gives "48 33334444".
        /// </summary>
        public static string RemoverPontosTracosParentesesBarra(this string texto)
        {
            return texto.Replace(".", string.Empty).Replace("-", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty).Replace("/", string.Empty);
        }
    }
}
