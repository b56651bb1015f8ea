/*
 * Declares a parameterless contract that returns generated text as a single string.
 */
namespace Mivorio.GeradorArquivoTexto
{
    public interface IGerador
    {
        string Gerar();
    }
}
