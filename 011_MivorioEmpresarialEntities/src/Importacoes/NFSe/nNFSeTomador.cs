/*
 * Carries the service invoice taker's identification, address and contact as strings, with the
 * address flattened into this object rather than nested.
 */
namespace Mivorio.Empresarial.Entities.Importacoes.NFSe
{
    /// <summary>
    /// Service invoice taker, as text.
    /// </summary>
    public class nNFSeTomador
    {
        /// <summary>
        /// Cnpj and Cpf are alternative identifiers, so one is usually null.
        /// </summary>
        public string Cnpj { get; set; }
        public string Cpf { get; set; }
        public string RazaoSocial { get; set; }
        public string Endereco { get; set; }
        public string Numero { get; set; }
        public string Bairro { get; set; }
        public string CodigoMunicipio { get; set; }
        public string Uf { get; set; }
        public string Cep { get; set; }
        public string Telefone { get; set; }
        public string Email { get; set; }
    }
}
