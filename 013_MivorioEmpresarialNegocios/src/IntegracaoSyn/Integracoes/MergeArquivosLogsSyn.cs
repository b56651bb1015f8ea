using System.IO;
using System.Linq;

namespace Mivorio.IntegracaoSyn.Integracoes
{
    /// <summary>
    /// Joins the text logs the Syn services leave in a folder (one file per source table) into one
    /// file of that folder, appending, and removes the joined files.
    /// </summary>
    public static class MergeArquivosLogsSyn
    {
        public static void Merge(string nomeArquivo, string pasta)
        {
            if (!Directory.Exists(pasta))
                return;

            var destino = Path.Combine(pasta, nomeArquivo);
            foreach (var arquivo in Directory.GetFiles(pasta, "*.txt").Where(x => Path.GetFileName(x) != nomeArquivo).OrderBy(x => x))
            {
                File.AppendAllText(destino, File.ReadAllText(arquivo));
                File.Delete(arquivo);
            }
        }
    }
}
