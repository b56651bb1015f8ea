/*
 * Builds the payload for sending a stored digital certificate to the TecnoSpeed certificate API.
 * The constructor loads the branch's NFS-e configuration once and creates the certificate
 * requester for the chosen environment, and later calls read that snapshot.
 * PopularCadastroCertificadoDTo combines three things: the decrypted certificate password, the
 * branch's e-mail, and the PFX bytes from GerarCertificado. ValidarConsultaCertificado compares a
 * query result's expiry with the clock.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Bibliotecas.Criptografias;
using Mivorio.Empresarial.Entities.Configuracoes;
using Mivorio.Empresarial.Negocios.Cadastros;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using System.Security.Cryptography.X509Certificates;
using System;
using IMetodos = IntegradorTerceiroDocFiscal.Entidades.Interfaces.IMetodosCertificado;
using IntegradorTerceiroDocFiscal.Enums;
using IntegradorTerceiroDocFiscal.Entidades.DTos.Certificado;
using System.IO;
using Mivorio.Empresarial.DBO;
using IntegradorTerceiroDocFiscal;

namespace Mivorio.Empresarial.Negocios.Integracoes.TecnoSpeed.Ceritificado
{
    public class CertificadoTecnoSpeedRequisicoesBase
    {
        protected readonly IMetodos _requisicoesCertificado;
        protected readonly int _codigoEmpresa;
        protected readonly int _codigoFilial;
        protected readonly NfseRepositorio _repositorioNfse;
        protected readonly ConfiguracaoNfse _configuracaoNfse;
        protected readonly BuscaEntidadeServico _buscaEntidadeServico;
        public CertificadoTecnoSpeedRequisicoesBase(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial, BancoContexto contexto, AmbienteEnum ambienteEnum)
        {
            this._codigoEmpresa = codigoEmpresa;
            this._codigoFilial = codigoFilial;
            this._repositorioNfse = new NfseRepositorio(repositorioBase);
            // Requires _repositorioNfse to be set first. The configuration read here supplies the
            // encrypted certificate password that both methods below decrypt.
            this._configuracaoNfse = _repositorioNfse.BuscarConfiguracao(_codigoEmpresa, _codigoFilial);
            this._requisicoesCertificado = (new IntegradorDocFiscal().CriarTecnoSpeedCertificadoRequisicao(ambienteEnum, "TECNOSPEED_TOKEN_PLACEHOLDER"));
            this._buscaEntidadeServico = new BuscaEntidadeServico(contexto);
        }

        /// <summary>
        /// The same decrypted password is sent as senha and also protects the exported PFX in
        /// arquivo, so the two always match. The branch entity is looked up again on every call
        /// just for its e-mail.
        /// </summary>
        protected CadastroCertificadoDTo PopularCadastroCertificadoDTo(X509Certificate2 certificado)
            => new()
            {
                senha = new CriptografiaServico().
                Decifra(_configuracaoNfse.SenhaCertificado),
                email = _buscaEntidadeServico.
                    BuscarEntidadeFilial(_codigoFilial, _codigoEmpresa).Email,
                arquivo = GerarCertificado(certificado)
            };

        /// <summary>
        /// Exports to a file name unique to each call in the working directory and reads it back.
        /// </summary>
        protected Byte[] GerarCertificado(X509Certificate2 certificado)
        {
            // The N format gives 32 hex digits without hyphens, so concurrent calls write to
            // different files.
            string arquivoCertificado = $"Certificado_{Guid.NewGuid():N}.PFX";
            File.WriteAllBytes(arquivoCertificado,
                    certificado.Export(X509ContentType.Pfx,
                    new CriptografiaServico().
                    Decifra(_configuracaoNfse.SenhaCertificado)));

            Byte[] byteCertificado = File.ReadAllBytes(arquivoCertificado);

            // The temporary file is removed before returning, so only the in-memory bytes leave
            // the method.
            File.Delete(arquivoCertificado);

            return byteCertificado;
        }

        /// <summary>
        /// Returns true once the current local time is later than Vencimento, that is, when the
        /// queried certificate has already expired. Convert.ToDateTime parses the text with the
        /// current culture.
        /// </summary>
        protected bool ValidarConsultaCertificado(RetornoConsultaCertificadoDTo retornoConsultaCertificadoDTo)
        {
            return DateTime.Now > Convert.ToDateTime(retornoConsultaCertificadoDTo.Vencimento);
        }
    }
}
