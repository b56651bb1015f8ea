/*
 * Base exception for login errors; CampoVazioExcecao, SenhaInvalidaExcecao and other login
 * exceptions derive from it.
 */
using System;

namespace Mivorio.Empresarial.Entities.Excecoes
{
    public class UsuarioLoginExcecao : Exception
    {
        public UsuarioLoginExcecao(string message) :
            base(message)
        {

        }
    }
}
