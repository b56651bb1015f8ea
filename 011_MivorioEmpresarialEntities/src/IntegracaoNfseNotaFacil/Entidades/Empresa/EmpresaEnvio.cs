/*
 * Groups the company data sent to the NFS-e service, with address, phone and tax settings as
 * nested objects that stay null until assigned.
 */
namespace Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades.Empresa
{
    /// <summary>
    /// The issuing company registered at the NFS-e service.
    /// </summary>
    public class EmpresaEnvio
    {
        /// <summary>
        /// Text, separate from the numeric Endereco.Id, so the two city identifiers are set
        /// independently.
        /// </summary>
        public string CodigoMunicipio { get; set; }
        public string NomeRazaoSocial { get; set; }
        public string NomeFantasia { get; set; }
        public string CnpjCpf { get; set; }
        public string matriz_filial { get; set; }
        public string InscricaoEstadual { get; set; }
        public string InscricaoMunicipal { get; set; }
        public string CnaePrimario { get; set; }
        public string Email { get; set; }
        public Endereco Endereco { get; set; }
        public Telefone Telefone { get; set; }
        public Configuracoes Configuracoes { get; set; }
    }
}
