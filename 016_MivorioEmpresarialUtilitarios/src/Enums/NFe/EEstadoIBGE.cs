/*
 * Brazilian states keyed by their two-digit IBGE code. The first digit groups the region, from 1
 * for the North to 5 for the Center-West. Each Description holds the state abbreviation, for
 * example SP is 35 with text "SP". The numbers have gaps, so a cast such as 30 yields a value that
 * names no state.
 */
using System.ComponentModel;

namespace Mivorio.Empresarial.Utilitarios.Enums.NFe
{
    public enum EEstadoIBGE
    {
        /// <summary>
        /// Zero, the default, stands for no state and has empty text.
        /// </summary>
        [Description("")]
        Nenhum = 0,
        [Description("RO")]
        RO = 11,
        [Description("AC")]
        AC = 12,
        [Description("AM")]
        AM = 13,
        [Description("RR")]
        RR = 14,
        [Description("PA")]
        PA = 15,
        [Description("AP")]
        AP = 16,
        [Description("TO")]
        TO = 17,
        [Description("MA")]
        MA = 21,
        [Description("PI")]
        PI = 22,
        [Description("CE")]
        CE = 23,
        [Description("RN")]
        RN = 24,
        [Description("PB")]
        PB = 25,
        [Description("PE")]
        PE = 26,
        [Description("AL")]
        AL = 27,
        [Description("SE")]
        SE = 28,
        [Description("BA")]
        BA = 29,
        [Description("MG")]
        MG = 31,
        [Description("ES")]
        ES = 32,
        [Description("RJ")]
        RJ = 33,
        [Description("SP")]
        SP = 35,
        [Description("PR")]
        PR = 41,
        [Description("SC")]
        SC = 42,
        [Description("RS")]
        RS = 43,
        [Description("MS")]
        MS = 50,
        [Description("MT")]
        MT = 51,
        [Description("GO")]
        GO = 52,
        [Description("DF")]
        DF = 53
    }
}
