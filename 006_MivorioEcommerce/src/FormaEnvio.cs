/*
 * Describes a shipping method as plain settable properties: codes, name, image, type text and its
 * availability settings.
 */
using Mivorio.Ecommerce.Entidades;

namespace Mivorio.Ecommerce
{
    public class FormaEnvio
    {
        public string Caminho { get; set; }
        public string Codigo { get; set; }
        public int CodigoExterno { get; set; }
        public ConfiguracaoDisponibilidade Configuracoes { get; set; }
        public string Nome { get; set; }
        public string Imagem { get; set; }
        public string Tipo { get; set; }
    }
}
