/*
 * Groups three date values, a member and a value as settable strings, with no checks.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor
{
    public class Attributes
    {
        /// <summary>
        /// Dates are stored as plain text, so nothing here parses or validates their format.
        /// </summary>
        public string DateExpire { get; set; }
        public string DateCompetence { get; set; }
        public string DatePublication { get; set; }
        public string Member { get; set; }
        public string Value { get; set; }
    }
}
