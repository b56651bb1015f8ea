/*
 * Builds one string by appending the text of each item in list order. Every item gets the same
 * marker and separator options, and quoting is always turned off. A newline can be added after
 * each item.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mivorio.GeradorArquivoTexto
{
    public class ListaConteudo<T> : List<T>, IListaConteudo<T>
        where T : IConteudo
    {
        public string Gerar(
            string marcador = "",
            string separador = null,
            bool? quebrarLinha = null,
            bool? usarSeparadorInicio = null,
            bool? usarSeparadorFim = null
        )
        {
            var conteudo = new StringBuilder();
            // A null quebrarLinha counts as false, so no newline is added. An empty list yields an
            // empty string.
            this.ToList().ForEach(x => conteudo.Append(
                x.Gerar(
                    marcador,
                    separador,
                    usarSeparadorInicio,
                    usarSeparadorFim,
                    false
                ) + (quebrarLinha.HasValue && quebrarLinha.Value ? "\n" : "")
            ));

            return conteudo.ToString();
        }
    }
}
