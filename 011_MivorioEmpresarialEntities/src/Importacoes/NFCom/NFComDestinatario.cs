/*
 * Gathers an imported NFCom recipient's identification and address into one flat object, each
 * value kept as a string with no parsing or validation.
 */
namespace Mivorio.Empresarial.Entities.Importacoes.NFCom
{
    /// <summary>
    /// Recipient of an imported NFCom (dest and enderDest).
    /// </summary>
    public class NFComDestinatario
    {
        public string Nome { get; set; }
        /// <summary>
        /// CPF and CNPJ are alternative identifiers for one recipient, so code reading them has to
        /// check both.
        /// </summary>
        public string CPF { get; set; }
        public string CNPJ { get; set; }
        public string IndicadorInscricaoEstadual { get; set; }
        public string InscricaoEstadual { get; set; }
        public string InscricaoMunicipal { get; set; }
        public string Logradouro { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string CodigoMunicipio { get; set; }
        public string Municipio { get; set; }
        public string UF { get; set; }
        public string CEP { get; set; }
        public string Fone { get; set; }
    }
}
