/*
 * Describes the provider's address for a cancellation request, mixing text with numeric codes that
 * read zero or null when not set.
 */
namespace Mivorio.Empresarial.IntegracaoNfse.Entidades.Cancelamento
{
    /// <summary>
    /// The provider's address in a cancellation request.
    /// </summary>
    public class EnderecoCancelamento
    {
        public string Logradouro { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public int CodigoMunicipio { get; set; }
        /// <summary>
        /// Nullable, unlike CodigoMunicipio, so a missing country stays null while a missing city
        /// reads 0.
        /// </summary>
        public int? CodigoPais { get; set; }
        public string DescricaoMunicipio { get; set; }
        public string Uf { get; set; }
        public string Cep { get; set; }
        public string Cidade { get; set; }
    }
}
