/*
 * Plain status and description pair of strings, with no serialization attributes.
 */
namespace Mivorio.Empresarial.Entities.Integracoes.Agco
{
    public class LogAgco
    {
        public string Status { get; set; }

        public string Descricao { get; set; }
    }
}
