/*
 * File access through an interface: check whether a file exists, delete it, read all its lines, or
 * create it. Creating returns an IGravadorArquivo that the caller must dispose.
 */
using System.Collections.Generic;

namespace Mivorio.Empresarial.Utilitarios.Recursos
{
	public interface ILeitorArquivo
	{
        bool VerificarExistencia(string caminhoArquivo);
        void Excluir(string caminhoArquivo);
		IGravadorArquivo CriarArquivo(string caminhoArquivo);
		List<string> LerLinhas(string caminhoArquivo);
	}
}
