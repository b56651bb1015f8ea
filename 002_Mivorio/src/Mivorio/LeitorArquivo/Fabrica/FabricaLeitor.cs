using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.LeitorArquivo.Fabrica
{
    /// <summary>
    /// Makes a Leitor from a file's whole text, as the return services receive it.
    /// </summary>
    public static class FabricaLeitor
    {
        public static IEnumerable<string> SepararLinhas(string texto)
        {
            return (texto ?? string.Empty).Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None).Where(x => x.Length > 0);
        }

        public static Leitor CriarLeitor(IEnumerable<string> linhas)
        {
            return new Leitor(linhas);
        }
    }
}
