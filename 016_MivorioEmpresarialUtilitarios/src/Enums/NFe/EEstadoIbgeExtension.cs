using System.ComponentModel;
using System.Reflection;

namespace Mivorio.Empresarial.Utilitarios.Enums.NFe
{
    /// <summary>
    /// Maps a state abbreviation to EEstadoIBGE through each member's Description.
    /// </summary>
    public static class EEstadoIbgeExtension
    {
        /// <summary>
        /// Obtém o <see cref="EEstadoIBGE"/> pela sigla do estado.
        /// </summary>
        /// <param name="siglaEstado">Sigla do estado (ex: "SP", "RJ").</param>
        /// <returns>O enum correspondente ao estado informado.</returns>
        public static EEstadoIBGE ObterEnumSiglaEstadoIbge(this string siglaEstado)
        {
            // Uses reflection on every call, so each lookup scans all members of the enum.
            var campo = typeof(EEstadoIBGE)
                .GetFields(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(x =>
                {
                    var atributo = x.GetCustomAttribute<DescriptionAttribute>();
                    // The comparison ignores case. A null abbreviation is compared as an empty
                    // string, so it can match a member whose Description is empty.
                    return atributo?.Description?.ToUpper().Equals(siglaEstado?.ToUpper() ?? "") == true;
                });

            // When nothing matches, the result is Nenhum and no exception is thrown.
            return campo != null
                ? (EEstadoIBGE)campo.GetValue(null)!
                : EEstadoIBGE.Nenhum;
        }
    }
}
