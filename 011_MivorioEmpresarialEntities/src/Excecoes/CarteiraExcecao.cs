using System;

namespace Mivorio.Empresarial.Entities.Excecoes
{
    /// <summary>
    /// Exceção para controle de Carteiras do sistema
    /// </summary>
    public class CarteiraExcecao : Exception
    {
        /// <summary>
        /// Base type for wallet errors; ValidarCarteiraExcecao derives from it.
        /// </summary>
        public CarteiraExcecao(string mensagemErro) :
            base(mensagemErro)
        {

        }
    }
}
