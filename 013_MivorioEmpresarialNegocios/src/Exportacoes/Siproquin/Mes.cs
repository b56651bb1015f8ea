/*
 * Months numbered 1 to 12 like the calendar, each tagged with a three-letter Portuguese
 * abbreviation in its Description attribute. Because of this numbering, default(Mes), which is 0,
 * matches no member.
 */
using System.ComponentModel;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Siproquin;

//Mini tabela auxiliar
public enum Mes
{
    [Description("JAN")]
    Janeiro = 1,
    [Description("FEV")]
    Fevereiro = 2,
    [Description("MAR")]
    Marco = 3,
    [Description("ABR")]
    Abril = 4,
    [Description("MAI")]
    Maio = 5,
    [Description("JUN")]
    Junho = 6,
    [Description("JUL")]
    Julho = 7,
    [Description("AGO")]
    Agosto = 8,
    [Description("SET")]
    Setembro = 9,
    [Description("OUT")]
    Outubro = 10,
    [Description("NOV")]
    Novembro = 11,
    [Description("DEZ")]
    Dezembro = 12
}
