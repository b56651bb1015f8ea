/*
 * Card brands numbered 1 to 27 plus OUTROS at 99; 0 is not a member, so a default-initialised
 * value names no brand.
 */
namespace Mivorio.Empresarial.Utilitarios.Enums
{
    public enum EBandeiraCartao
    {
        VISA = 1,

        MASTERCARD = 2,

        AMEX = 3,

        SOROCRED = 4,

        DINERS = 5,

        ELO = 6,

        HIPERCARD = 7,

        AURA = 8,

        CABAL = 9,

        ALELO = 10,

        BANESCARD = 11,

        CalCard = 12,

        Credz = 13,

        DISCOVERY = 14,

        GoodCard = 15,

        GreenCard = 16,

        Hiper = 17,

        JCB = 18,

        Mais = 19,

        MaxVan = 20,

        POLICARD = 21,

        RedeCompras = 22,

        SODEXHO = 23,

        ValeCard = 24,

        VeroCheque = 25,

        VR = 26,

        TICKET = 27,

        /// <summary>
        /// The jump to 99 leaves 28 to 98 unused.
        /// </summary>
        OUTROS = 99
    }
}
