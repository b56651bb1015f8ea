/*
 * Two financing modes; Lojista is 0, the default for an unset value.
 */
namespace Mivorio.Empresarial.Entities.Faturamento.Enumeradores
{
    public enum TipoFinanciamentoTEF
    {
        Lojista = 0,
        Admisnitradora = 1
    }
}
