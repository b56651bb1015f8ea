/*
 * CNPJ lookup sources: 1 is the state portal and 4 the federal one, and no member holds 2 or 3.
 */
using System.ComponentModel;

namespace Mivorio.Empresarial.Negocios.Faturamento.Enums;

public enum EReceitaGovImportacaoCnpj
{
    Nenhum = 0,
    [Description("Consulta portal estadual - Sintegra")]
    Estadual = 1,
    [Description("Consulta portal Receita Federal")]
    Federal = 4
}
