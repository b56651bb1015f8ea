/*
 * Registers or replaces a company certificate with the TecnoSpeed service and saves the identifier
 * the service returns into the NFS-e configuration, using the repository, configuration and
 * request objects held by the base class. ValidaCadastroCertificado reports whether no identifier
 * is stored yet, and AlterarCertificado needs a stored identifier because it sends that value back
 * to the service.
 */
using IntegradorTerceiroDocFiscal;
using IntegradorTerceiroDocFiscal.Entidades.DTos;
using IntegradorTerceiroDocFiscal.Entidades.DTos.Certificado;
using IntegradorTerceiroDocFiscal.Enums;
using Newtonsoft.Json;

namespace Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed.Certificado
{
    public class CertificadoTecnoSpeedRequisicoes : Ceritificado.CertificadoTecnoSpeedRequisicoesBase
    {
        public CertificadoTecnoSpeedRequisicoes(DBO.IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial, BD.BancoContexto contexto, AmbienteEnum ambienteEnum) :
            base(repositorioBase, codigoEmpresa,codigoFilial,contexto,ambienteEnum)
        {

        }

        /// <summary>
        /// Builds the DTO from the certificate and sends it. It then parses the response's Dados as
        /// RetornoDadosDTo and stores Data.Id as the configuration's certificate identifier.
        /// </summary>
        public void CadastrarCertificado(System.Security.Cryptography.X509Certificates.X509Certificate2 certificado)
        {
            //ENVIANDO CERTIFICADO
            _repositorioNfse.AtualizarCertificadoInstaladoConfiguracaoEmpresa(_configuracaoNfse.Codigo, false
            , (JsonConvert.DeserializeObject<RetornoDadosDTo>(_requisicoesCertificado.CadastrarCertificado(PopularCadastroCertificadoDTo(certificado)).Dados.ToString())).Data.Id
            , true);
        }

        /// <summary>
        /// Follows the same flow as CadastrarCertificado but addresses the identifier already
        /// stored, which the identifier in the reply then overwrites.
        /// </summary>
        public void AlterarCertificado(System.Security.Cryptography.X509Certificates.X509Certificate2 certificado)
        {
            //ENVIANDO CERTIFICADO

            _repositorioNfse.AtualizarCertificadoInstaladoConfiguracaoEmpresa(_configuracaoNfse.Codigo, false
                , (JsonConvert.DeserializeObject<RetornoDadosDTo>(_requisicoesCertificado.AlterarCertificado(PopularCadastroCertificadoDTo(certificado)
                , _configuracaoNfse.CodigoCertificadoTecnoSpeed).Dados.ToString())).Data.Id
                , true);
        }

        public bool ValidaCadastroCertificado()
        {
            // Returns true for both a null and an empty identifier, meaning no certificate has
            // been registered.
            return (_configuracaoNfse.CodigoCertificadoTecnoSpeed == "" || _configuracaoNfse.CodigoCertificadoTecnoSpeed == null) ? true : false;
        }

        public bool ValidarConsultaCertificado()
        {
            IntegradorTerceiroDocFiscal.DTos.RetornoDTo consulta = _requisicoesCertificado.ConsultarCertificadoEspecifico(_configuracaoNfse.CodigoCertificadoTecnoSpeed);

            // A failed query returns true without reading any data. On success the query is sent
            // again, and its Dados are deserialized for the overload that takes the consultation
            // DTO.
            return !consulta.Sucesso ? true : ValidarConsultaCertificado(JsonConvert.DeserializeObject<RetornoConsultaCertificadoDTo>((_requisicoesCertificado.ConsultarCertificadoEspecifico(_configuracaoNfse.CodigoCertificadoTecnoSpeed)).Dados.ToString()) ?? null);
        }
    }
}
