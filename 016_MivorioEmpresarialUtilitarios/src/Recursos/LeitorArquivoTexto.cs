/*
 * File helper that works directly on paths, so every call goes to the file system and path or IO
 * errors surface from the System.IO calls.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Mivorio.Empresarial.Utilitarios.Recursos;

public class LeitorArquivoTexto : ILeitorArquivo
{
    public IGravadorArquivo CriarArquivo(string caminhoArquivo)
    {
        // CreateText creates or truncates the file; the caller must dispose the returned writer,
        // since that is what flushes its buffered text.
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
