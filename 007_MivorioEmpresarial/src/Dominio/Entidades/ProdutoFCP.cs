/*
 * Plain holder of an id and a decimal value, with no database mapping.
 */
namespace Mivorio.Empresarial.Dominio.Entidades
{
    public class ProdutoFCP
    {
        public int id;
        public decimal valorBaseIcms;
    }
}
