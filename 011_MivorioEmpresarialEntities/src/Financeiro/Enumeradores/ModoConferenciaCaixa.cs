/*
 * Three modes; an unset value of 0 reads as NaoConferir.
 */
namespace Mivorio.Empresarial.Entities.Financeiro.Enumeradores
{
    public enum ModoConferenciaCaixa
    {
        NaoConferir = 0,
        Padrao = 1,
        Cega = 2,
    }
}
