using System.Configuration;

namespace Mivorio.Empresarial.Negocios.Integracoes.MicrosoftGraph
{
    /// <summary>
    /// O aplicativo registrado no Azure (Microsoft Entra) pelo qual o envio de e-mails entra na
    /// conta do remetente. Os valores da instalação ficam nas configurações do aplicativo.
    /// </summary>
    public static class AzureEnviroments
    {
        public static string clientIdAppAzure => ConfigurationManager.AppSettings["AzureClientId"];

        /// <summary>
        /// O locatário do Azure; sem configuração, "common" aceita contas de qualquer organização.
        /// </summary>
        public static string tenant => ConfigurationManager.AppSettings["AzureTenant"] ?? "common";
    }
}
