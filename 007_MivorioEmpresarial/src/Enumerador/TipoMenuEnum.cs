/*
 * Three menu modes numbered 0 to 2; Novo is the default.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum TipoMenuEnum
    {
        Novo = 0,
        Edicao = 1,
        Pesquisa = 2
    }
}
