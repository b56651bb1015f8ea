/*
 * Contract that exposes only the Decifra operation for decrypting a text.
 */
namespace Mivorio.Empresarial.Bibliotecas.Interfaces
{
    public interface ICriptografiaServico
    {
        string Decifra(string texto);
    }
}
