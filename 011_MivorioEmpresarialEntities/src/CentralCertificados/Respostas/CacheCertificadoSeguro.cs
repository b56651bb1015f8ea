using System;
using System.Security.Cryptography;
using System.Text;
using Mivorio.Empresarial.Entities.CentralCertificados.Respostas;

namespace Mivorio.Empresarial.Entities.CentralCertificados.Respostas
{
    /// <summary>
    /// Cache seguro em memória para certificados digitais com criptografia nativa do Windows.
    /// Usa System.Security.Cryptography.ProtectedData (DPAPI).
    /// </summary>
    public sealed class CacheCertificadoSeguro
    {
        /// <summary>
        /// The fixed entropy must match between Protect and Unprotect. Changing it makes previously
        /// stored data fail to decrypt, and TentarObter then returns Valido=false.
        /// </summary>
        private static readonly byte[] EntropiaSeguranca = Encoding.UTF8.GetBytes("Mivorio.CentralCertificados.v1");

        /// <summary>
        /// The instance holds only DPAPI-protected bytes for the certificate and password. CNPJ and
        /// expiry are kept in plain form.
        /// </summary>
        private byte[] _bytesCertificadoCriptografados;
        private string _cnpj;
        private DateTime? _dataVencimento;
        private byte[] _senhaCriptografada;

        /// <summary>
        /// CNPJ do certificado armazenado (apenas metadado, não secreto).
        /// </summary>
        public string Cnpj => _cnpj;

        /// <summary>
        /// Data de vencimento do certificado (apenas metadado, não secreto).
        /// </summary>
        public DateTime? DataVencimento => _dataVencimento;

        /// <summary>
        /// Armazena um certificado de forma segura criptografado com DPAPI.
        /// </summary>
        /// <param name="bytesCertificado">Bytes do certificado PFX</param>
        /// <param name="senha">Senha do certificado</param>
        /// <param name="cnpj">CNPJ do certificado (metadado)</param>
        /// <param name="dataVencimento">Data de vencimento do certificado (metadado)</param>
        /// <exception cref="ArgumentException">Se os dados são inválidos</exception>
        public void Armazenar(byte[] bytesCertificado, string senha, string cnpj, DateTime dataVencimento)
        {
            // Validation runs before any field is assigned, so invalid input throws and leaves the
            // previous cache contents intact.
            ValidarCredenciais(bytesCertificado, senha);

            // This check also happens before encryption, so a missing CNPJ does not replace the
            // stored certificate.
            if (string.IsNullOrWhiteSpace(cnpj))
            {
                throw new ArgumentException("CNPJ é obrigatório", nameof(cnpj));
            }

            // CurrentUser scope means only the same Windows user account can unprotect these
            // bytes.
            _bytesCertificadoCriptografados = ProtectedData.Protect(
                bytesCertificado,
                EntropiaSeguranca,
                DataProtectionScope.CurrentUser);

            _senhaCriptografada = ProtectedData.Protect(
                Encoding.UTF8.GetBytes(senha),
                EntropiaSeguranca,
                DataProtectionScope.CurrentUser);

            // Metadata is assigned only after both Protect calls succeed.
            _cnpj = cnpj;
            _dataVencimento = dataVencimento;
        }

        /// <summary>
        /// Armazena certificado com apenas bytes e senha (para reutilização após validação).
        /// Use este quando os metadados (CNPJ, vencimento) já foram obtidos.
        /// </summary>
        /// <param name="bytesCertificado">Bytes do certificado PFX</param>
        /// <param name="senha">Senha do certificado</param>
        public void ArmazenarCredenciais(byte[] bytesCertificado, string senha)
        {
            // The CNPJ and expiry are not touched. They keep whatever was stored before, or null
            // if nothing was.
            ValidarCredenciais(bytesCertificado, senha);

            _bytesCertificadoCriptografados = ProtectedData.Protect(
                bytesCertificado,
                EntropiaSeguranca,
                DataProtectionScope.CurrentUser);

            _senhaCriptografada = ProtectedData.Protect(
                Encoding.UTF8.GetBytes(senha),
                EntropiaSeguranca,
                DataProtectionScope.CurrentUser);
        }

        /// <summary>
        /// Atualiza apenas os metadados sem alterar os bytes.
        /// </summary>
        /// <param name="cnpj">Novo CNPJ</param>
        /// <param name="dataVencimento">Nova data de vencimento</param>
        public void AtualizarMetadados(string cnpj, DateTime dataVencimento)
        {
            // Whitespace-only or null CNPJ is rejected. The expiry date is accepted as given.
            if (string.IsNullOrWhiteSpace(cnpj))
                throw new ArgumentException("CNPJ é obrigatório", nameof(cnpj));

            _cnpj = cnpj;
            _dataVencimento = dataVencimento;
        }

        /// <summary>
        /// Limpa todos os dados do cache de forma segura sobrescrevendo com zeros.
        /// </summary>
        public void LimparCache()
        {
            // The encrypted buffers are zeroed before the references are dropped, and the null
            // fields make TentarObter return null afterwards.
            if (_bytesCertificadoCriptografados != null)
            {
                Array.Clear(_bytesCertificadoCriptografados, 0, _bytesCertificadoCriptografados.Length);
                _bytesCertificadoCriptografados = null;
            }

            if (_senhaCriptografada != null)
            {
                Array.Clear(_senhaCriptografada, 0, _senhaCriptografada.Length);
                _senhaCriptografada = null;
            }

            _cnpj = null;
            _dataVencimento = null;
        }

        /// <summary>
        /// Tenta descriptografar os dados armazenados.
        /// </summary>
        /// <returns>DTO com certificado em base64 e senha descriptografados, ou null se inválido</returns>
        public CertificadoCacheDto TentarObter()
        {
            // A null return means nothing is stored. A DTO with Valido=false means something is
            // stored but could not be decrypted.
            if (_bytesCertificadoCriptografados == null || _senhaCriptografada == null)
                return null;

            try
            {
                // Unprotect throws under another user account or with changed entropy. The catch
                // below turns that into Valido=false.
                byte[] bytesCertificado = ProtectedData.Unprotect(
                    _bytesCertificadoCriptografados,
                    EntropiaSeguranca,
                    DataProtectionScope.CurrentUser);

                byte[] bytesSenha = ProtectedData.Unprotect(
                    _senhaCriptografada,
                    EntropiaSeguranca,
                    DataProtectionScope.CurrentUser);

                // Each call decrypts again and returns new plaintext strings that the caller holds
                // from then on.
                return new CertificadoCacheDto
                {
                    CertificadoBase64 = Convert.ToBase64String(bytesCertificado),
                    Senha = Encoding.UTF8.GetString(bytesSenha),
                    Cnpj = _cnpj,
                    DataVencimento = _dataVencimento,
                    Valido = true
                };
            }
            catch
            {
                // On failure, every other field of the DTO is left null.
                return new CertificadoCacheDto { Valido = false };
            }
        }

        private void ValidarCredenciais(byte[] bytesCertificado, string senha)
        {
            // Null and zero-length arrays are both rejected.
            if (bytesCertificado == null || bytesCertificado.Length == 0)
                throw new ArgumentException("Bytes do certificado são obrigatórios", nameof(bytesCertificado));

            // A password made only of whitespace is rejected.
            if (string.IsNullOrWhiteSpace(senha))
                throw new ArgumentException("Senha do certificado é obrigatória", nameof(senha));
        }
    }

    /// <summary>
    /// DTO para retorno do cache de certificado com dados descriptografados.
    /// </summary>
    public class CertificadoCacheDto
    {
        /// <summary>
        /// CertificadoBase64 is the Base64 text of the decrypted bytes, for example 3 bytes become
        /// 4 characters.
        /// </summary>
        public string CertificadoBase64 { get; set; }
        public string Senha { get; set; }
        public string Cnpj { get; set; }
        public DateTime? DataVencimento { get; set; }
        public bool Valido { get; set; }
    }
}
