/*
 * Exception type that carries only a message, for errors about cards.
 */
using System;

namespace Mivorio.Empresarial.Utilitarios.Excecoes;

public class CartaoUtilitarioExcecao : Exception
{
    public CartaoUtilitarioExcecao(string message) : base(message) { }
}
