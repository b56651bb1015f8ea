/*
 * Holds one result row as five settable properties, with no logic or validation.
 */
namespace Mivorio.Empresarial.Design.ViewModels.ConsultaDadosLgpd
{
    public class Resultado
    {
        public string Dado { get; set; }
        public string Tipo { get; set; }
        public string Detalhe { get; set; }
        /// <summary>
        /// Defaults to false unless set.
        /// </summary>
        public bool Obrigatorio { get; set; }
        public string Terceiros { get; set; }
    }
}
