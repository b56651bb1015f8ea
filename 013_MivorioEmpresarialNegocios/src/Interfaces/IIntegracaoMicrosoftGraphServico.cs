using Mivorio.Empresarial.Negocios.Dtos;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System.Threading.Tasks;

namespace Mivorio.Empresarial.Negocios.Interfaces
{
    /// <summary>
    /// Sends an e-mail through Microsoft Graph with an OAuth2 token.
    /// </summary>
    public interface IIntegracaoMicrosoftGraphServico : IAutoInjecao
    {
        Task<bool> EnviarEmailOAuth2Async(EnviarEmailDto envioEmailModel);
    }
}
