/*
 * Holds the special tax regime codes 0 to 6, each with a Portuguese display text in its
 * Description attribute; the same regimes carry other numbers in ENFSeRegimeEspecialMivorio, so
 * values are mapped between the two by name, not cast.
 */
using System.ComponentModel;

namespace Mivorio.Empresarial.Utilitarios.Enums.Faturamento
{
    /// <summary>
    /// Regime especial de tributação nas APIs TecnoSpeed e Nacional (regEspTrib).
    /// </summary>
    public enum ENFSeRegimeEspecial
    {
        [Description("Nenhum")]
        Nenhum = 0,
        [Description("Ato cooperado (cooperativa)")]
        AtoCooperado = 1,
        [Description("Estimativa")]
        Estimativa = 2,
        [Description("Microempresa municipal")]
        MicroempresaMunicipal = 3,
        [Description("Notário ou registrador")]
        NotarioRegistrador = 4,
        [Description("Profissional autônomo")]
        ProfissionalAutonomo = 5,
        [Description("Sociedade de profissionais")]
        SociedadeProfissionais = 6
    }
}
