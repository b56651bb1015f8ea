namespace Mivorio.Empresarial.Entities.Excecoes
{
    /// <summary>
    /// Exceção para controle de Carteiras validadas no sistema
    /// </summary>
    public class ValidarCarteiraExcecao : CarteiraExcecao
    {
        /// <summary>
        /// Wallet validation error; catching CarteiraExcecao handles it too.
        /// </summary>
        public ValidarCarteiraExcecao(string mensagem)
            : base(mensagem)
        {

        }
    }
}
