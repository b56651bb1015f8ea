/*
 * Keeps the company registration and digital certificate on the remote _apiNotaFacil in sync with
 * the local NFSe configuration. Both remote operations take their company id from
 * _configuracaoNfse. Whatever codes the API returns are written back through _nfseRepositorio, so
 * the company has to be registered before a certificate can be sent.
 */
namespace Mivorio.Empresarial.Negocios.Integracoes.NotaFacil
{
    using Mivorio.Empresarial.DBO;
    using Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades.Empresa;
    using Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades.Certificado;
    using System.Security.Cryptography.X509Certificates;
    using Entidades = Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades;

    public class NotaFiscalEmpresaServico : NotaFacilServicoBase
    {
        public NotaFiscalEmpresaServico(IRepositorioBase repositorio, int codigoEmpresa, int codigoFilial) : base(repositorio, codigoEmpresa, codigoFilial)
        {
        }

        private EmpresaRetorno CadastrarEmpresaApi() => _apiNotaFacil.CadastrarEmpresa(MontarEmpresaEnvio());

        private EmpresaRetorno AtualizarEmpresaApi(int? codigoEmpresa) => _apiNotaFacil.AtualizarEmpresa(MontarEmpresaEnvio(), codigoEmpresa, _configuracaoNfse.IdEmpresaNotaFacil);

        /// <summary>
        /// Saves both the remote company code and the remote id into the configuration row
        /// identified by _configuracaoNfse.Codigo.
        /// </summary>
        private void AtualizarCodigoEmpresaConfiguracoes(EmpresaRetorno empresaRetorno) => _nfseRepositorio.AtualizarCodigoEmpresaConfiguracoes(_configuracaoNfse.Codigo, empresaRetorno.DadosRetorno.CodigoEmpresa, empresaRetorno.DadosRetorno.Id);

        /// <summary>
        /// Sets or clears the stored certificate code. The third argument is always false from this
        /// class.
        /// </summary>
        private void AtualizarCertificadoInstaladoConfiguracaoEmpresa(string codigoCertificado) => _nfseRepositorio.AtualizarCertificadoInstaladoConfiguracaoEmpresa(_configuracaoNfse.Codigo, codigoCertificado, false);

        /// <summary>
        /// An empty IdEmpresaNotaFacil means the company was never registered, so it is created;
        /// otherwise the existing remote company is updated.
        /// </summary>
        public void CadastrarAlterarConfiguracoesEmpresa()
        {
            if (string.IsNullOrEmpty(_configuracaoNfse.IdEmpresaNotaFacil))
            {
                var empresaRetorno = CadastrarEmpresaApi();

                if (!empresaRetorno.Sucesso)
                {
                    throw new Entidades.ApiNotaFacilExcecao(empresaRetorno.DadosRetorno.Mensagem);
                }
                AtualizarCodigoEmpresaConfiguracoes(empresaRetorno);
            }
            else
            {
                var empresaAtualizacaoRetorno = AtualizarEmpresaApi(_configuracaoNfse.CodigoEmpresaNotaFacil);

                if (!empresaAtualizacaoRetorno.Sucesso)
                {
                    throw new Entidades.ApiNotaFacilExcecao(empresaAtualizacaoRetorno.DadosRetorno.Mensagem);
                }
                // Stores the remote codes after an update only when no company code was saved
                // locally, filling in a configuration that has the id but not the code.
                if (_configuracaoNfse.CodigoEmpresaNotaFacil == null)
                    AtualizarCodigoEmpresaConfiguracoes(empresaAtualizacaoRetorno);
            }
        }

        /// <summary>
        /// Returns true when no certificate code is stored, meaning a certificate still has to be
        /// registered.
        /// </summary>
        public bool ValidaCadastroCertificado() => _configuracaoNfse.CodigoCertificado == null;

        public void CadastrarCertificado(X509Certificate2 certificado)
        {
            // The cached configuration may predate registration, so it is reloaded from the
            // database to pick up a newly stored company id.
            if (_configuracaoNfse.IdEmpresaNotaFacil == "" || _configuracaoNfse.IdEmpresaNotaFacil == null)
            {
                _configuracaoNfse = _nfseRepositorio.BuscarConfiguracao(_codigoEmpresa, _codigoFilial);
            }

            // Skips registration silently when the reloaded id is still null.
            if(_configuracaoNfse.IdEmpresaNotaFacil != null)
            {
                var certificadoRetorno = _apiNotaFacil.CadastrarCertificado(MontarCertificadoEnvio(certificado), _configuracaoNfse.IdEmpresaNotaFacil);

                if (!certificadoRetorno.Sucesso)
                {
                    throw new Entidades.ApiNotaFacilExcecao(certificadoRetorno.DadosRetorno.Mensagem);
                }
                // The certificate id returned by the API is stored as the configuration's
                // certificate code, and this is what ValidaCadastroCertificado checks.
                AtualizarCertificadoInstaladoConfiguracaoEmpresa(certificadoRetorno.DadosRetorno.Id.ToString());
            }

        }

        public string DeletarCertificado()
        {
            try
            {
                var deleteRetorno = _apiNotaFacil.DeletarCertificado((int)_configuracaoNfse.CodigoCertificado, _configuracaoNfse.IdEmpresaNotaFacil);
                // The API reports success as the string "true"; only then is the stored
                // certificate code cleared.
                if (deleteRetorno.Status == "true")
                {
                    AtualizarCertificadoInstaladoConfiguracaoEmpresa(null);
                }
                // Returns the top-level message, or the nested delete message when the top-level
                // one is null.
                return deleteRetorno.Mensagem ?? deleteRetorno.DadosRetornoDeletar.Mensagem;
            }
            catch (Entidades.ApiNotaFacilExcecao ex)
            {
                // Rethrows as a new exception of the same type, carrying over only the message.
                throw new Entidades.ApiNotaFacilExcecao(ex.Message);
            }
        }
    }
}
