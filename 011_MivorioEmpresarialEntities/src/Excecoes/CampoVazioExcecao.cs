using System;

namespace Mivorio.Empresarial.Entities.Excecoes
{
    /// <summary>
    /// Exceção indicando que os dados informados para o usuário não pode ser vazios
    /// </summary>
    public class CampoVazioExcecao : UsuarioLoginExcecao
    {
        /// <summary>
        /// Exceção indicando que os dados informados para o usuário não pode ser vazios
        /// </summary>
        public CampoVazioExcecao(string campoNome) :
            base(String.Format("O campo \"{0}\" não pode ser vazio!", campoNome))
        {

        }
    }
}
