/*
 * Thrown by the QR code helpers, carrying only a message text.
 */
namespace Mivorio.Empresarial.Utilitarios.Excecoes
{
    using System;

    public class ImagemUtilitarioExcecao : Exception
    {
        public ImagemUtilitarioExcecao(string message) : base(message)
        {
        }
    }
}
