/*
 * Works with certificates in the Windows personal store. ObterCertificado opens the selection
 * dialog and then checks expiry, returning null when nothing is picked or the certificate has
 * expired. Other methods look certificates up by serial or thumbprint, add a certificate only when
 * its thumbprint is absent, and remove every match. Each method opens its own X509Store and closes
 * it when it returns, so no state is shared between calls.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Mivorio.Empresarial.Utilitarios.Excecoes;

namespace Mivorio.Empresarial.Utilitarios.Seguranca;

public static class UtilitarioCertificadoDigital
{
    /// <summary>
    /// Same result as the overload below, with the validation message thrown away.
    /// </summary>
    public static X509Certificate2 ObterCertificado(bool selecaoObrigatoria = false) => ObterCertificado(out _, selecaoObrigatoria);

    /// <summary>
    /// A valid certificate can still come back with a non-null mensagem when it expires within 30
    /// days, so callers should check the message on success too.
    /// </summary>
    public static X509Certificate2 ObterCertificado(out string mensagem, bool selecaoObrigatoria = false)
    {
        mensagem = null;

        var certificado = SelecionarCertificadoUsuario(selecaoObrigatoria);
        if (certificado == null)
        {
            return null;
        }

        if (!ValidarCertificado(certificado, out mensagem))
        {
            return null;
        }

        return certificado;
    }

    /// <summary>
    /// The X509Store(StoreName) constructor targets the current user; validOnly false means expired
    /// or untrusted matches are returned as well.
    /// </summary>
    public static X509Certificate2Collection AcharCertificado(string serial, StoreName local)
    {
        using (X509Store store = new X509Store(local))
        {
            // OpenExistingOnly without a read or write flag opens the store read-only and does not
            // create it.
            store.Open(OpenFlags.OpenExistingOnly);
            return store.Certificates.Find(X509FindType.FindBySerialNumber, serial, false);
        }
    }

    public static bool CertificadoExisteNoStore(string thumbprint)
    {
        if (string.IsNullOrWhiteSpace(thumbprint))
        {
            return false;
        }

        // StoreName.My with no location is the current user's personal store, the same one that
        // InstalarCertificadoSeNecessario writes to.
        using (X509Store store = new X509Store(StoreName.My))
        {
            store.Open(OpenFlags.OpenExistingOnly);

            var certificados = store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false);

            return certificados.Count > 0;
        }
    }

    public static void InstalarCertificadoSeNecessario(X509Certificate2 certificado)
    {
        if (certificado == null)
        {
            throw new ArgumentNullException(nameof(certificado));
        }

        // A thumbprint that is already present means no add is done, so calling this method twice
        // installs the certificate only once.
        if (CertificadoExisteNoStore(certificado.Thumbprint))
        {
            return;
        }

        using (X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
        {
            store.Open(OpenFlags.ReadWrite);
            store.Add(certificado);
        }
    }

    public static void RemoverCertificado(string thumbprint)
    {
        if (string.IsNullOrWhiteSpace(thumbprint))
        {
            return;
        }

        using (X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
        {
            store.Open(OpenFlags.ReadWrite);

            // Every certificate with this thumbprint is removed, and a blank thumbprint returns
            // earlier without opening the store.
            var certificados = store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false);

            foreach (var certificado in certificados)
            {
                store.Remove(certificado);
            }
        }
    }

    private static X509Certificate2 SelecionarCertificadoUsuario(bool selecaoObrigatoria)
    {
        using (X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
        {
            store.Open(OpenFlags.ReadOnly);
            // Shows the Windows certificate picker; SingleSelection means the collection holds
            // zero or one certificate.
            var collection = X509Certificate2UI.SelectFromCollection(store.Certificates, "Certificado(s) Digital(is) disponível(is)", "Selecione o Certificado Digital", X509SelectionFlag.SingleSelection);

            // Cancelling only throws when selection is required; otherwise the method returns
            // null.
            if (selecaoObrigatoria && collection.Count == 0)
            {
                throw new CertificadoInvalidoExcecao("Nenhum certificado selecionado.");
            }

            return collection.Count > 0 ? collection[0] : null;
        }
    }

    private static bool ValidarCertificado(X509Certificate2 certificado, out string mensagemValidacao)
    {
        mensagemValidacao = null;

        // Both values are truncated to dates, so the time of day does not matter; a certificate
        // expiring today gives 0 days.
        var dataAtual = DateTime.Now.Date;
        var dataExpiracao = certificado.NotAfter.Date;

        TimeSpan difencaData = dataExpiracao - dataAtual;
        var totalDiasComDiferenca = difencaData.Days;

        StringBuilder stringBuilder = new();

        // Negative days, for example expiry yesterday giving -1, fail validation with a message.
        if (totalDiasComDiferenca < 0)
        {
            stringBuilder.AppendLine("O Certificado Digital Atual Encontra-se Vencido!");
            stringBuilder.AppendLine("A Licença do Certificado Digital deve ser Renovada com o Agente Autorizado.");
            stringBuilder.AppendLine($"Data Validade do Certificado: {dataExpiracao}");
            stringBuilder.AppendLine($"Data Atual: {dataAtual}");

            mensagemValidacao = stringBuilder.ToString();

            return false;
        }

        // From 0 to 29 days, and at exactly 30, the certificate passes but gets a warning; at 31
        // days or more the message stays null.
        if (totalDiasComDiferenca < 30)
        {
            stringBuilder.AppendLine("A Validade do Certificado Digital Expira em Menos de 30 Dias!");
            stringBuilder.AppendLine("Renove a Licença do Certificado Digital com o Agente Autorizado.");
        }
        else if (totalDiasComDiferenca == 30)
        {
            stringBuilder.AppendLine("A Validade do Certificado Digital Expira em 30 Dias!");
            stringBuilder.AppendLine("Renove a Licença do Certificado Digital com o Agente Autorizado.");
        }

        // The dates are added only when a warning was written, so a clean result leaves
        // mensagemValidacao null.
        if (stringBuilder.Length > 0)
        {
            stringBuilder.AppendLine($"Data Validade do Certificado: {dataExpiracao}");
            stringBuilder.AppendLine($"Data Atual: {dataAtual}");

            mensagemValidacao = stringBuilder.ToString();
        }

        return true;
    }
}
