/*
 * Plain data holder for two address values; the numeric one may be null.
 */
namespace Mivorio.Empresarial.Entities.Entidades
{
    public class Endereco
    {
        public string UF { get; set; }
        public int? CodigoBacenPais { get; set; }
    }
}
