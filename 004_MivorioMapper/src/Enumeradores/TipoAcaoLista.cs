/*
 * Plain enum whose three members take the implicit values 0, 1 and 2.
 */
namespace Mivorio.Mapper.Enumeradores
{
    public enum TipoAcaoLista
    {
        Comparar,
        Ignorar,
        Incluir
    }
}
