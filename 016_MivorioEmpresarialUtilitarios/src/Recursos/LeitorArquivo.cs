/*
 * Maps each ILeitorArquivo operation directly onto a System.IO.File call and holds no state, so
 * every call goes straight to the file system.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Utilitarios.Recursos
{
    public class LeitorArquivo : ILeitorArquivo
    {
        public IGravadorArquivo CriarArquivo(string caminhoArquivo)
        {
            // CreateText creates the file or overwrites an existing one; only the writer's
            // underlying stream is passed to GravadorArquivo, and the StreamWriter itself is not
            // kept.
            return new GravadorArquivo(File.CreateText(caminhoArquivo).BaseStream);
        }

        public void Excluir(string caminhoArquivo)
        {
            File.Delete(caminhoArquivo);
        }

        public List<string> LerLinhas(string caminhoArquivo)
        {
            return File.ReadAllLines(caminhoArquivo).ToList();
        }

        public bool VerificarExistencia(string caminhoArquivo)
        {
            return File.Exists(caminhoArquivo);
        }
    }
}
