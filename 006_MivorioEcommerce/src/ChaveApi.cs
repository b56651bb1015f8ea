/*
 * Holds one API key string alongside its key type.
 */
using Mivorio.Ecommerce.Entidades.EstruturaBase;

namespace Mivorio.Ecommerce
{
    public class ChaveApi
    {
        public string Chave { get; set; }
        public TipoChave Tipo { get; set; }
    }
}
