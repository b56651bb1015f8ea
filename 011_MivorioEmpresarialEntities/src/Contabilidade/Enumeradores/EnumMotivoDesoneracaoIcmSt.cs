/*
 * Reasons for ICMS-ST relief, with codes 3, 9 and 12, and 0 for none.
 */
namespace Mivorio.Empresarial.Entities.Contabilidade.Enumeradores
{
    public enum EnumMotivoDesoneracaoIcmSt
    {
        Nenhum = 0,
        UsoAgropecuaria = 3,
        Outras = 9,
        OrgaoFomentoDesenvolvimentoAgropecuario = 12
    }
}
