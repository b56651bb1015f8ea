/*
 * Declares the contract for an item that renders itself as text, given marker, separator and
 * quoting options.
 */
namespace Mivorio.GeradorArquivoTexto
{
    public interface IConteudo
    {
        string Gerar(
            string marcador = "",
            string separador = null,
            bool? usarSeparadorInicio = null,
            bool? usarSeparadorFim = null,
            bool gerarAspas = false
        );
    }
}
