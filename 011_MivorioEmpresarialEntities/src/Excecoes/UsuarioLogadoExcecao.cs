namespace Mivorio.Empresarial.Entities.Excecoes
{
    /// <summary>
    /// Exceção indicando que já existe um usuário logado na aplicação
    /// </summary>
    public class UsuarioLogadoExcecao : UsuarioLoginExcecao
    {
        /// <summary>
        /// Login error for a user who is already logged in; the caller supplies the message.
        /// </summary>
        public UsuarioLogadoExcecao(string message) :
            base(message)
        {

        }
    }
}
