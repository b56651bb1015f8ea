/*
 * Declares the certificate-center service: register a digital certificate from a file path and
 * password, bind it to a company and branch, disable the center, get the X509 certificate used for
 * signing, and read the usage setting as a nullable flag.
 */
using System.Security.Cryptography.X509Certificates;

namespace Mivorio.Empresarial.Entities.CentralCertificados
{
    public interface ICentralCertificadosServico
    {
        void CadastrarCertificadoDigital(bool ativarCentralCertificados, string caminhoArquivo = null, string senhaCertificado = null);
        void ConfigurarEmpresa(int codigoEmpresa, int codigoFilial);
        void DesabilitarCentralCertificados();
        X509Certificate2 ObterCertificadoParaAssinatura();
        bool? ObterUsoCentralCertificados();
    }
}
