namespace Mivorio.Empresarial.Entities.Excecoes
{
    /// <summary>
    /// Exceção indicando que o Usuário informado não existe no sistema
    /// </summary>
    public class UsuarioInvalidoExcecao : UsuarioLoginExcecao
    {
        /// <summary>
        /// Login error with a fixed message for an unknown user; it is handled through
        /// UsuarioLoginExcecao.
        /// </summary>
        public UsuarioInvalidoExcecao() :
            base("Usuário não identificado!")
        {

        }
    }
}
