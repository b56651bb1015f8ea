/*
 * Tipo, Numero and Quantidade are all strings, so Quantidade must be parsed before any arithmetic.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class CertificadoMercosulCover
    {
        public string Tipo { get; set; }
        public string Numero { get; set; }
        public string Quantidade { get; set; }
    }
}
