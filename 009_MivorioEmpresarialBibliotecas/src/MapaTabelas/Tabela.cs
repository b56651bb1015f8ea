/*
 * Holds the table name and key field registered for one map entry.
 */
namespace Mivorio.Empresarial.Bibliotecas.MapaTabelas
{
    public class Tabela
    {
        public string Nome { get; set; }
        public string CampoChave { get; set; }
    }
}
