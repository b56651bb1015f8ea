/*
 * Pairs the two arithmetic operations with their sign characters through Description attributes.
 */
using System.ComponentModel;

namespace Mivorio.Empresarial.Repositorio.Faturamentos.OutrasNotas.Enum
{
    public enum OperadoresEnum
    {
        [Description("-")] Subtracao,
        [Description("+")] Adicao
    }
}
