/*
 * Tells whether an NFe status is a rejection by reading RejeicaoAttribute from the enum field
 * named by the value.
 */
using System.Reflection;
using Mivorio.Empresarial.Utilitarios.Atributos;

namespace Mivorio.Empresarial.Utilitarios.Enums.Faturamento
{
    public static class StatusNfeExtension
    {
        /// <summary>
        /// A value with no named field makes GetField return null, so the call throws.
        /// </summary>
        public static bool IsRejeicao(this EStatusNfe status) => status.GetType()
                .GetField(status.ToString())
                .GetCustomAttributes(typeof(RejeicaoAttribute), false).Any();
    }
}
