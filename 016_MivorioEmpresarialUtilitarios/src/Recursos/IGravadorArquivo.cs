/*
 * Writes a file line by line. The caller owns the writer and must dispose it.
 */
using System;

namespace Mivorio.Empresarial.Utilitarios.Recursos
{
	public interface IGravadorArquivo : IDisposable
	{
		void GravarLinha(string linha);
	}
}
