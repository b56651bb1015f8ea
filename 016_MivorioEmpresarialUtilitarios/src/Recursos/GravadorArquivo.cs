/*
 * Text writer over a file path or an existing stream that adds GravarLinha, which writes one line
 * per call.
 */
using System.IO;

namespace Mivorio.Empresarial.Utilitarios.Recursos;

public class GravadorArquivo : StreamWriter, IGravadorArquivo
{
    public GravadorArquivo(Stream stream)
        : base(stream)
    {
    }

    public GravadorArquivo(string path)
        : base(path)
    {
    }

    public void GravarLinha(string linha)
    {
        WriteLine(linha);
    }
}
