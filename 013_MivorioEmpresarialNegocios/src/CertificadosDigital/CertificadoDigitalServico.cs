/*
 * Keeps one digital certificate for the whole process and accepts it only after checking its
 * expiry against the database server's date. AdicionarCertificado runs ValidarCertificado first
 * and stores the certificate only if no CertificadoInvalidoExcecao is thrown. Each rejection
 * message lists the expiry date and the server date.
 */
using Mivorio.Empresarial.DBO;
using System.Security.Cryptography.X509Certificates;

namespace Mivorio.Empresarial.Negocios.CertificadosDigital
{
    public class CertificadoDigitalServico
    {
        /// <summary>
        /// Created once at type initialization; every caller of ObterInstancia shares this instance
        /// and its Certificado.
        /// </summary>
        private static readonly CertificadoDigitalServico _instancia = new CertificadoDigitalServico();

        public static CertificadoDigitalServico ObterInstancia => _instancia ?? new CertificadoDigitalServico();

        public X509Certificate2 Certificado { get; private set; }

        public void AdicionarCertificado(X509Certificate2 certificado)
        {
            ValidarCertificado(certificado);

            // Reached only when validation passes, so a rejected certificate leaves any previously
            // stored one in place.
            Certificado = certificado;
        }

        private void ValidarCertificado(X509Certificate2 certificado)
        {
            // The reference date is the database server's GETDATE(), not the local machine clock.
            var dataSistema = RepositorioBaseEmpresarial.ObterInstancia.BuscarPorQuery<System.DateTime>("SELECT GETDATE() As DT_SERVIDOR");
            var dataValidadeCertificado = certificado.NotAfter;
            var mensagemErroPadrao = new System.Text.StringBuilder();

            #region Valida Se o Certificado está vencido

            // Compares calendar dates only, so a certificate expiring later today passes here, but
            // the next check still rejects it because Days is 0.
            if (dataSistema.Date > dataValidadeCertificado.Date)
            {
                mensagemErroPadrao.AppendLine("O Certificado Digital Atual Encontra-se Vencido!");
                mensagemErroPadrao.AppendLine("A Licença do Certificado Digital deve ser Renovada com o Agente Autorizado.");
                mensagemErroPadrao.AppendLine(string.Format("Data Validade do Certificado: {0}", dataValidadeCertificado));
                mensagemErroPadrao.AppendLine(string.Format("Data Atual:{0}", dataSistema));
                throw new Utilitarios.Excecoes.CertificadoInvalidoExcecao(mensagemErroPadrao.ToString());
            }

            #endregion

            #region Valida Se o certificado expira em menos de 30 dias

            // TimeSpan.Days truncates toward zero, so an expiry 29 days and 23 hours away gives 29
            // and is rejected.
            if ((dataValidadeCertificado - dataSistema).Days < 30)
            {
                mensagemErroPadrao.AppendLine("A Validade do Certificado Digital Expira em Menos de 30 Dias!");
                mensagemErroPadrao.AppendLine("Renove a Licença do Certificado Digital com o Agente Autorizado.");
                mensagemErroPadrao.AppendLine(string.Format("Data Validade do Certificado:{0}", dataValidadeCertificado));
                mensagemErroPadrao.AppendLine(string.Format("Data Atual:{0}", dataSistema));
                throw new Utilitarios.Excecoes.CertificadoInvalidoExcecao(mensagemErroPadrao.ToString());
            }

            #endregion

            #region Valida se o certificado expirá nos próximos 30 dias

            // Together with the previous check, any whole-day gap up to 30 is rejected; 30 days
            // and 5 hours gives 30 and throws here, while 31 days passes.
            if ((dataValidadeCertificado - dataSistema).Days == 30)
            {
                mensagemErroPadrao.AppendLine("A Validade do Certificado Digital Expira em 30 Dias!");
                mensagemErroPadrao.AppendLine("Renove a Licença do Certificado Digital com o Agente Autorizado.");
                mensagemErroPadrao.AppendLine(string.Format("Data Validade do Certificado: {0}", dataValidadeCertificado));
                mensagemErroPadrao.AppendLine(string.Format("Data Atual: {0}", dataSistema));
                throw new Utilitarios.Excecoes.CertificadoInvalidoExcecao(mensagemErroPadrao.ToString());
            }
            #endregion
        }
    }
}
