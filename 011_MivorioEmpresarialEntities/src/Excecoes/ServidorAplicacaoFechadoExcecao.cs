/*
 * Exception type whose only constructor forwards the caller's error message to Exception.
 */
using System;

namespace Mivorio.Empresarial.Entities.Excecoes
{
    public class ServidorAplicacaoFechadoExcecao : Exception
    {
        public ServidorAplicacaoFechadoExcecao(string mensagemErro) : base(mensagemErro)
        {
        }
    }
}
