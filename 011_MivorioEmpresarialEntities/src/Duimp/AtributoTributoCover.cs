/*
 * Codigo/Valor string pair; a numeric Valor stays text until a caller parses it.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class AtributoTributoCover
    {
        public string Codigo { get; set; }
        public string Valor { get; set; }
    }
}
