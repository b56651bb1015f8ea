/*
 * Exception carrying a message; GerarQRCode throws it when the QR code data is blank.
 */
using System;

namespace Mivorio.Empresarial.Utilitarios.Excecoes;

public class UtilitarioImagemExcecao : Exception
{
    public UtilitarioImagemExcecao(string message) : base(message) { }
}
