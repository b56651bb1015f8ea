/*
 * Flattens the NFCom issuer and its address into one object; CRT is the one number among strings,
 * so the XML text must be converted before it is set.
 */
namespace Mivorio.Empresarial.Entities.Importacoes.NFCom
{
    /// <summary>
    /// Issuer of an imported NFCom (emit and enderEmit).
    /// </summary>
    public class NFComEmitente
    {
        public string CNPJ { get; set; }
        public string Nome { get; set; }
        public string Fantasia { get; set; }
        public string InscricaoEstadual { get; set; }
        /// <summary>
        /// A non-nullable int reads 0 when never set, which cannot be told apart from a parsed 0.
        /// </summary>
        public int CRT { get; set; }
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
