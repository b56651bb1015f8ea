using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.Interfaces
{
    /// <summary>
    /// Issues the token the AI assistant's service accepts for a user.
    /// </summary>
    public interface IIAMivorioTokenServico : IAutoInjecao
    {
        string GetToken(string codigoUsuario);
    }
}
