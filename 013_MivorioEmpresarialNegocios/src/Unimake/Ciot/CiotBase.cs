/*
 * Base for the CIOT operation wrappers. The constructor keeps the branch settings DTO and loads
 * the digital certificate, and CriarConfiguracaoCIOT turns both into a Unimake Configuracao for
 * one CIOT call. Each derived operation calls it once per Executar, so every request gets a fresh
 * configuration built from the same stored state.
 */
using Mivorio.Empresarial.Negocios.CIOT.Dtos;
using Mivorio.Empresarial.Utilitarios.Enums.CIOT;
using Mivorio.Empresarial.Utilitarios.Seguranca;
using Unimake.Business.DFe.Servicos;
using Unimake.Business.DFe.Servicos.CIOT;

namespace Mivorio.Empresarial.Negocios.Unimake.Ciot
{
    public abstract class CiotBase
    {
        protected readonly int _codigoFilial;
        protected readonly CiotConfiguracoesDto _configuracoes;
        protected readonly System.Security.Cryptography.X509Certificates.X509Certificate2 _certificadoDigital;

        protected CiotBase(CiotConfiguracoesDto configuracoes)
        {
            _configuracoes = configuracoes;

            // Loaded once when the object is built, so every configuration this instance creates
            // carries this same certificate.
            _certificadoDigital = UtilitarioCertificadoDigital.ObterCertificado(false);
        }

        /// <summary>
        /// Cria e retorna uma nova configuração para o serviço CIOT.
        /// </summary>
        /// <returns>Um objeto de configuração preenchido para o CIOT.</returns>
        protected Configuracao CriarConfiguracaoCIOT()
        {
            var config = new Configuracao
            {
                TipoDFe = TipoDFe.CIOT,
                TipoEmissao = TipoEmissao.Normal,
                TipoAmbiente = _configuracoes.NumeroAmbiente == ECiotAmbiente.Producao ? TipoAmbiente.Producao : TipoAmbiente.Homologacao,
                CodigoUF = 91,
                CertificadoDigital = _certificadoDigital
            };

            return config;
        }
    }
}
