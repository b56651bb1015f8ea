/*
 * Analitico is 0 and Sintetico is 1, and their accented labels sit in Description attributes.
 */
using System.ComponentModel;

namespace Mivorio.Empresarial.BD.Tabelas.Contabilidade.Enums;

public enum TipoCentroCustoEnum
{
    [Description("Analítico")]    
    Analitico,
    [Description("Sintético")]    
    Sintetico
}
