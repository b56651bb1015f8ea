/*
 * Holds one supplier material setting: the material, its conversion unit and its CME, each as an
 * int code paired with a text description.
 */
namespace Mivorio.Empresarial.Entities.Importacoes.NFe
{
    public class ConfiguracaoMateriaisFornecedor
    {
        public int CodigoMaterial { get; set; }
        public string DescricaoMaterial { get; set; }
        public int CodigoUnidadeConversao { get; set; }
        public string DescricaoUnidadeConversao { get; set; }
        public int CodigoCme { get; set; }
        public string DescricaoCme { get; set; }
    }
}
