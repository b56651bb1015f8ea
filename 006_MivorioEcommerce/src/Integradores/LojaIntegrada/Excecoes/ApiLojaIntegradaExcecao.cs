/*
 * Wraps a deserialized API error as an exception whose message is that error's "msg" text.
 */
using System;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Excecoes
{
    public class ApiLojaIntegradaExcecao : Exception
    {
        public ApiLojaIntegradaExcecao(ErroLojaIntegrada erroRequisicao) : base(erroRequisicao.Mensagem)
        {
        }
    }
}
