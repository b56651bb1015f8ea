/*
 * MDFe cargo types with implicit values from zero to eleven. Each Description starts with a
 * two-digit code from 01 to 12, so the numeric value is always one less than that code. Adding or
 * reordering members shifts every later value.
 */
using System.ComponentModel;

namespace Mivorio.Empresarial.Utilitarios.Enums.MDFe
{
    public enum ETipoCarga
    {
        [Description("01 - Granel sólido")]
        GranelSolido,
        [Description("02 - Granel líquido")]
        GranelLiquido,
        [Description("03 - Frigorificada")]
        Frigorificada,
        [Description("04 - Conteinerizada")]
        Conteinerizada,
        /// <summary>
        /// Geral is 4 while its Description code reads 05.
        /// </summary>
        [Description("05 - Carga Geral")]
        Geral,
        [Description("06 - Neogranel")]
        Neogranel,
        [Description("07 - Perigosa (granel sólido)")]
        PerigosaGranelSolido,
        [Description("08 - Perigosa (granel líquido)")]
        PerigosaGranelLiquido,
        [Description("09 - Perigosa (carga frigorificada)")]
        PerigosaFrigorificada,
        [Description("10 - Perigosa (conteinerizada)")]
        PerigosaConteinerizada,
        [Description("11 - Perigosa (carga geral)")]
        PerigosaGeral,
        [Description("12 - Granel Pressurizada")]
        GranelPressurizada,
    }
}
