/*
 * Three control kinds; an unset value of 0 reads as Nao.
 */
namespace Mivorio.Empresarial.Entities.Materiais
{
    public enum TipoControleArmamento
    {
        Nao = 0,
        Arma = 1,
        Municao = 2
    }
}
