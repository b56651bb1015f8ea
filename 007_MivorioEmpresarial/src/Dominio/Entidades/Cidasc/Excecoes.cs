/*
 * Two exception types that pass an optional message and inner exception straight to
 * System.Exception, adding no state or behavior of their own.
 */
using System;

namespace Mivorio.Empresarial.Dominio.Entidades.Cidasc
{
    public class UsuarioNaoAutenticado : Exception
    {
        public UsuarioNaoAutenticado() { }
        public UsuarioNaoAutenticado(string message) : base(message) { }
        /// <summary>
        /// The inner exception is kept as InnerException, so the cause's stack trace survives
        /// wrapping.
        /// </summary>
        public UsuarioNaoAutenticado(string message, Exception inner) : base(message, inner) { }
    }

    public class LoginSenhaNaoCadastrado : Exception
    {
        public LoginSenhaNaoCadastrado() { }
        public LoginSenhaNaoCadastrado(string message) : base(message) { }
        public LoginSenhaNaoCadastrado(string message, Exception inner) : base(message, inner) { }
    }
}
