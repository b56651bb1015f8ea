/*
 * Keeps one shared X.509 certificate and refuses any certificate whose expiry is too close,
 * measured against the database server's clock. AdicionarCertificado validates first and assigns
 * only afterwards. A rejected certificate therefore throws CertificadoInvalidoExcecao and leaves
 * any previously stored certificate in place.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Utilitarios.Excecoes;

namespace Mivorio.Empresarial.Negocios.CertificadosDigital
{
    public class CertificadoDigital
    {
        /// <summary>
        /// Created by the static initializer, so every caller of ObterInstancia shares this one
        /// object and its Certificado.
        /// </summary>
        private static readonly CertificadoDigital _instancia = new CertificadoDigital();

        public X509Certificate2 Certificado { get; private set; }

        public static CertificadoDigital ObterInstancia => _instancia ?? new CertificadoDigital();

        public void AdicionarCertificado(X509Certificate2 certificado)
        {
            ValidarCertificado(certificado);
            Certificado = certificado;
        }

        private void ValidarCertificado(X509Certificate2 certificado)
        {
            // Today's date comes from the database server, so the local machine's clock does not
            // affect the expiry checks.
            var dataAtual = RepositorioBaseEmpresarial.ObterInstancia.BuscarPorQuery<DateTime>("SELECT GETDATE() As DT_SERVIDOR");
            var vencimento = certificado.NotAfter;
            var mensagem = new System.Text.StringBuilder();
            // Only calendar dates are compared here, so a certificate that expires later today
            // passes this check and is caught by the next one.
            if (dataAtual.Date > vencimento.Date)
            {
                mensagem.AppendLine("O Certificado Digital Atual Encontra-se Vencido!");
                mensagem.AppendLine("A Licença do Certificado Digital deve ser Renovada com o Agente Autorizado.");
                mensagem.AppendLine(string.Format("Data Validade do Certificado: {0}", vencimento));
                mensagem.AppendLine(string.Format("Data Atual:{0}", dataAtual));
                throw new CertificadoInvalidoExcecao(mensagem.ToString());
            }
            // TimeSpan.Days truncates toward zero. An expiry 29 days and 23 hours ahead gives 29
            // and is rejected.
            if ((vencimento - dataAtual).Days < 30)
            {
                mensagem.AppendLine("A Validade do Certificado Digital Expira em Menos de 30 Dias!");
                mensagem.AppendLine("Renove a Licença do Certificado Digital com o Agente Autorizado.");
                mensagem.AppendLine(string.Format("Data Validade do Certificado:{0}", vencimento));
                mensagem.AppendLine(string.Format("Data Atual:{0}", dataAtual));
                throw new CertificadoInvalidoExcecao(mensagem.ToString());
            }
            // Together with the previous check, any certificate with 30 or fewer whole days left
            // is refused; at least 31 are required.
            if ((vencimento - dataAtual).Days == 30)
            {
                mensagem.AppendLine("A Validade do Certificado Digital Expira em 30 Dias!");
                mensagem.AppendLine("Renove a Licença do Certificado Digital com o Agente Autorizado.");
                mensagem.AppendLine(string.Format("Data Validade do Certificado: {0}", vencimento));
                mensagem.AppendLine(string.Format("Data Atual: {0}", dataAtual));
                throw new CertificadoInvalidoExcecao(mensagem.ToString());
            }
        }
    }
}
