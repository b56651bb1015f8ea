/*
 * DDA operation type, credit or debit. DataContract serialization writes the EnumMember letters C
 * and D instead of the numbers 0 and 1.
 */
using System.Runtime.Serialization;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Bradesco.Enum
{
    public enum TipoOperacaoDDABradesco
    {
        /// <summary>
        /// Crédito
        /// </summary>
        [EnumMember(Value = "C")]
        Credito = 0, 
        /// <summary>
        /// Débito
        /// </summary>
        [EnumMember(Value = "D")]
        Debito = 1,
    }
}
