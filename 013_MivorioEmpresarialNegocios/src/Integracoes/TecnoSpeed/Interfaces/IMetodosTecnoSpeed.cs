/*
 * Declares one factory method for each request area of the provider: certificate, company, service
 * invoice, service taker and service.
 */
using Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed.Certificado;
using Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed.Empresa;
using Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed.Nfse;
using Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed.Servico;

namespace Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed.Interfaces
{
    /// <summary>
    /// The request helpers of the service-invoice provider that TecnoSpeedServico makes.
    /// </summary>
    public interface IMetodosTecnoSpeed
    {
        CertificadoTecnoSpeedRequisicoes CriarTecnoSpeedCertificadoRequisicao();
        EmpresaTecnoSpeedRequisicoes CriarTecnoSpeedEmpresaRequisicao();
        NfseTecnoSpeedRequisicoes CriarTecnoSpeedNfseRequisicoes();
        /// <summary>
        /// The taker helper's type is written with its full namespace from
        /// IntegradorTerceiroDocFiscal.
        /// </summary>
        IntegradorTerceiroDocFiscal.Requisicoes.Tomador.TomadorTecnoSpeedRequisicoes CriarTecnoSpeedTomadorRequisicoes();
        ServicoTecnoSpeedRequisicoes CriarTecnoSpeedServicoRequisicoes();
    }
}
