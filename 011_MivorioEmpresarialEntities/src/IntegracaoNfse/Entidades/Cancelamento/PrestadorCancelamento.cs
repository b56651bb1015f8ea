/*
 * Names the provider in a cancellation request, with identifiers as text and entity and city codes
 * as ints that read 0 when unset.
 */
namespace Mivorio.Empresarial.IntegracaoNfse.Entidades.Cancelamento
{
    /// <summary>
    /// The provider as a cancellation request names it.
    /// </summary>
    public class PrestadorCancelamento
    {
        public int CodigoEntidade { get; set; }
        public string RazaoSocial { get; set; }
        public string CpfCnpj { get; set; }
        public string IM { get; set; }
        public int CodigoMunicipio { get; set; }
        public int? CodigoPais { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// The area code is kept apart from the number in Telefone.
        /// </summary>
        public string TelefoneDdd { get; set; }
        public string Telefone { get; set; }
    }
}
