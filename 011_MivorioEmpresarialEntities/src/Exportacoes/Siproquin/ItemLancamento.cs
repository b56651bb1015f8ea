/*
 * Carries three integer codes and a storage location text for one entry, with no logic.
 */
namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin
{
    public class ItemLancamento
    {
        public int CodigoLancamento { get; set; }
        public int CodigoControlado { get; set; }
        public int CodigoOperacao { get; set; }
        public string LocalArmazenamento { get; set; }
    }
}
