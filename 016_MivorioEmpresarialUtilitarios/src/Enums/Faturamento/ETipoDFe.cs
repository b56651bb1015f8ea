/*
 * Identifies the kind of electronic fiscal document, numbered one by one from NFe at zero to NFCom
 * at fifteen. An uninitialized field therefore reads as NFe.
 */
namespace Mivorio.Empresarial.Utilitarios.Enums.Faturamento
{
    public enum ETipoDFe
    {
        NFe = 0,
        NFCe = 1,
        CTe = 2,
        CTeOS = 3,
        MDFe = 4,
        NFSe = 5,
        SAT = 6,
        CFe = 7,
        GNRe = 8,
        SNCM = 9,
        CCG = 10,
        EFDReinf = 11,
        ESocial = 12,
        DARE = 13,
        NF3e = 14,
        NFCom = 15
    }
}
