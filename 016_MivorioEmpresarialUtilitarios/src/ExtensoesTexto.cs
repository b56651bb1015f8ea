namespace Mivorio.Empresarial.Utilitarios
{
    /// <summary>
    /// The text clean-ups of UtilitarioTexto (and the punctuation clean-up of documents) in the extension form the bank remittance and entity services call them in.
    /// </summary>
    public static class ExtensoesTexto
    {
        public static string RemoverAcentos(this string texto) => UtilitarioTexto.RemoverAcentos(texto);

        public static string RemoverFormatacaoCnpjCpf(this string cpfCnpj) => UtilitarioTexto.RemoverFormatacaoCnpjCpf(cpfCnpj);

        /// <summary>
        /// Drops the dots, dashes, parentheses and slashes of a document or phone number, e.g. "(48) 3333-4444" gives "48 33334444".
        /// </summary>
        public static string RemoverPontosTracosParentesesBarra(this string texto)
        {
            return texto.Replace(".", string.Empty).Replace("-", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty).Replace("/", string.Empty);
        }
    }
}
