/*
 * Holds the lookup data for querying a service invoice: protocol, document and invoice numbers,
 * municipal registration, city IBGE code and certificate password.
 */
namespace Mivorio.Empresarial.Entities.Faturamento
{
    public class DadosConsultaNfse
    {
        public int Codigo { get; set; }
        public string Protocolo { get; set; }
        public string Documento { get; set; }
        public string NumeroNfse { get; set; }
        public string NumeroDocumento { get; set; }
        public string InscricaoMunicipal { get; set; }
        /// <summary>
        /// A plain int, so an unset city code reads as zero.
        /// </summary>
        public int CodigoIbgeCidade { get; set; }
        public string SenhaCertificado { get; set; }
    }
}
