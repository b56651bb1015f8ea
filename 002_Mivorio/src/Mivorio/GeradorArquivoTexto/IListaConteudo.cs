/*
 * Declares an enumerable collection of IConteudo items that renders itself to text, adding a
 * line-break option to the item options.
 */
using System.Collections.Generic;

namespace Mivorio.GeradorArquivoTexto
{
    public interface IListaConteudo<T> : IEnumerable<T>
        where T : IConteudo
    {
        string Gerar(
            string marcador = "",
            string separador = null,
            bool? quebrarLinha = null,
            bool? usarSeparadorInicio = null,
            bool? usarSeparadorFim = null
        );
    }
}
