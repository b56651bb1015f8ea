/*
 * Lets the user pick a certificate from the personal store in a Windows dialog while the object is
 * being built, then stores that certificate even if it has expired. The constructor calls
 * ObterCertificado, which calls AdicionarCertificado, and that calls ValidarCertificado before
 * Certificado is assigned. Expiry warnings go into Mensagem instead of being thrown.
 * AcharCertificado is a separate static lookup by serial number in a chosen store.
 */
using Mivorio.Empresarial.Utilitarios.Excecoes;
using System;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Mivorio.Empresarial.Utilitarios.CertificadosDigital
{
    /// <summary>
    /// Classe de Certificado Digital A1
    /// </summary>
    public class CertificadoDigitalBase
    {
        /// <summary>
        /// Stays null when the selection is optional and the user closes the dialog without
        /// choosing a certificate.
        /// </summary>
        public X509Certificate2 Certificado { get; private set; }
        /// <summary>
        /// Filled only when the certificate has expired or has 30 or fewer whole days left.
        /// Otherwise it keeps whatever value a caller set.
        /// </summary>
        public string Mensagem { get; set; }
        /// <summary>
        /// Construtor de Instância do Certificado Digital
        /// </summary>
        public CertificadoDigitalBase(bool selecaoObrigatoria = false)
        {
            ObterCertificado(selecaoObrigatoria);
        }
        /// <summary>
        /// Metodo para exibir o Certificado Digital A1
        /// </summary>
        private void ObterCertificado(bool selecaoObrigatoria)
        {
            try
            {
                // The store name alone opens the current user's store, because that is the default
                // location for this constructor.
                X509Store store = new X509Store("My");
                store.Open(OpenFlags.ReadOnly);
                X509Certificate2Collection certificados = X509Certificate2UI.SelectFromCollection(store.Certificates, "Certificado(s) Digital(is) disponível(is)",
                    "Selecione o Certificado Digital para uso no aplicativo", X509SelectionFlag.SingleSelection);
                // This exception is caught below and rebuilt with the same message.
                if (selecaoObrigatoria && certificados.Count == 0)
                {
                    throw new CertificadoInvalidoExcecao("Nenhum Certificado Selecionado!");
                }
                if (!selecaoObrigatoria && certificados.Count == 0)
                {
                    return;
                }
                // Single selection returns at most one certificate, so index 0 is the choice.
                AdicionarCertificado(certificados[0]);
            }
            catch (Exception ex)
            {
                // Every failure, including the empty mandatory selection, reaches the caller as
                // this type with only the original message. The caught exception is not attached
                // as the inner exception.
                throw new CertificadoInvalidoExcecao(ex.Message.ToString());
            }
        }

        public static X509Certificate2Collection AcharCertificado(string serial, StoreName local)
        {
            X509Store store = new X509Store(local);
            // This opens the store read-only and throws if the store does not already exist.
            store.Open(OpenFlags.OpenExistingOnly);
            //caso ache coleção diferente de 0, significa que o certificado foi encontrado (serial = N. de série do certificado)
            X509Certificate2Collection cers = store.Certificates.Find(X509FindType.FindBySerialNumber, serial, false);
            store.Close();

            // The collection is empty when no certificate matches. Passing false also returns
            // expired or untrusted certificates.
            return cers;
        }
        /// <summary>
        /// Método para obter os dados do Certificado Digital A1
        /// </summary>
        private void AdicionarCertificado(X509Certificate2 certificado)
        {
            ValidarCertificado(certificado);

            // Validation never throws, so an expired certificate is still assigned here.
            this.Certificado = certificado;
        }
        /// <summary>
        /// Método para Validar Certificado Digital
        /// </summary>
        private void ValidarCertificado(X509Certificate2 certificado)
        {
            DateTime hoje = DateTime.Now; //obtendo data corrente
            DateTime dataValidade = certificado.NotAfter; //data que o certificado expira
            StringBuilder sb = new StringBuilder();
            // Only the dates are compared, so a certificate that expires today does not count as
            // expired.
            if (hoje.Date > dataValidade.Date)
            {
                sb.AppendLine("O Certificado Digital Atual Encontra-se Vencido!");
                sb.AppendLine("A Licença do Certificado Digital deve ser Renovada com o Agente Autorizado.");
                sb.AppendLine(string.Format("Data Validade do Certificado: {0}", dataValidade));
                sb.AppendLine(string.Format("Data Atual:{0}", hoje));
                Mensagem = sb.ToString();
            }
            else if ((dataValidade - hoje).Days < 30)
            {
                // Days truncates the time difference, so 29.9 days counts as 29 and gives this
                // message.
                sb.AppendLine("A Validade do Certificado Digital Expira em Menos de 30 Dias!");
                sb.AppendLine("Renove a Licença do Certificado Digital com o Agente Autorizado.");
                sb.AppendLine(string.Format("Data Validade do Certificado:{0}", dataValidade));
                sb.AppendLine(string.Format("Data Atual:{0}", hoje));
                Mensagem = sb.ToString();
            }
            // This is a separate check. A gap of 30 days and 5 hours gives Days equal to 30. In
            // that case neither branch above wrote to the builder, so the message holds only this
            // text.
            if ((dataValidade - hoje).Days == 30)
            {
                sb.AppendLine("A Validade do Certificado Digital Expira em 30 Dias!");
                sb.AppendLine("Renove a Licença do Certificado Digital com o Agente Autorizado.");
                sb.AppendLine(string.Format("Data Validade do Certificado: {0}", dataValidade));
                sb.AppendLine(string.Format("Data Atual: {0}", hoje));
                Mensagem = sb.ToString();
            }
        }
    }
}
