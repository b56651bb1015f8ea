/*
 * Exception carrying a message; the certificate selection code throws it when a selection is
 * required and none is made.
 */
using System;

namespace Mivorio.Empresarial.Utilitarios.Excecoes;

public class CertificadoInvalidoExcecao : Exception
{
    public CertificadoInvalidoExcecao(string mensagemErro) : base(mensagemErro)
    {
    }
}
