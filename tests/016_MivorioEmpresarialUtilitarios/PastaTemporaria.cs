using System;
using System.IO;

namespace Mivorio.Empresarial.Tests.Utilitarios
{
    /// <summary>
    /// A folder of its own for each test. The utilities join folder and file with "\\" as on
    /// Windows, so a file of theirs is named by the same join (on Linux, without MONO_IOMAP, it lands beside the folder).
    /// </summary>
    internal sealed class PastaTemporaria : IDisposable
    {
        public string Caminho { get; } = Path.Combine(Path.GetTempPath(), "mivorio016_" + Guid.NewGuid().ToString("N"));

        public PastaTemporaria() => Directory.CreateDirectory(Caminho);

        public string Arquivo(string nome) => Caminho + "\\" + nome;

        public void Dispose()
        {
            foreach (var arquivo in Directory.GetFiles(Path.GetDirectoryName(Caminho), Path.GetFileName(Caminho) + "*"))
                File.Delete(arquivo);
            foreach (var pasta in Directory.GetDirectories(Path.GetDirectoryName(Caminho), Path.GetFileName(Caminho) + "*"))
                Directory.Delete(pasta, true);
        }
    }
}
