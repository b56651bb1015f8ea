/*
 * Reads the Description attribute text of an enum value through reflection.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Mivorio.Empresarial.Repositorio
{
    public static class Funcoes
    {
        #region "[-- ENUMERADORES --]"

        /// <summary>
        /// Metodo que retorna a descricao de um enumerador
        /// </summary>

        public static string ObterDescricaoEnum<T>(T enumerador) where T : Enum
        {
            Type enumType = typeof(T);

            // GetMember looks up the member by the value's name, and the DeclaringType filter
            // keeps only the member declared on the enum itself. Index [0] takes the first
            // DescriptionAttribute, so a member without one throws. A value with no named member
            // makes FirstOrDefault return null, which also throws.
            string description = ((DescriptionAttribute)enumType.GetMember(enumerador.ToString())
                .FirstOrDefault(m => m.DeclaringType == enumType)
                .GetCustomAttributes(typeof(DescriptionAttribute), false)[0])
                .Description;

            return description;
        }

        #endregion
    }
}
