namespace Mivorio.Empresarial.Entities.Excecoes
{
    /// <summary>
    /// Exceção indicando que a senha do usuário é inválida
    /// </summary>
    public class SenhaInvalidaExcecao : UsuarioLoginExcecao
    {
        /// <summary>
        /// Login error with the fixed invalid-password message; catching UsuarioLoginExcecao covers
        /// it.
        /// </summary>
        public SenhaInvalidaExcecao() :
            base("Senha inválida!")
        {

        }
    }
}
