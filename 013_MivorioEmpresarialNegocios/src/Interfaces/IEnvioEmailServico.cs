using Mivorio.Empresarial.Negocios.Dtos;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Mivorio.Empresarial.Negocios.Interfaces
{
    /// <summary>
    /// Sends an e-mail, by SMTP or by Microsoft Graph as the sender's settings say.
    /// </summary>
    public interface IEnvioEmailServico : IAutoInjecao
    {
        Task<ServicoResposta> EnviarEmailAsync(EnviarEmailDto dto);

        List<string> CopiasEmail(string destinatariosCopias, bool ignorarPrimeiro = false);
    }
}
