/*
 * Composes one item from Identificacao, Produto, Fabricante, Exportador and DadosCambiais; every
 * part is a reference left null until assigned.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class ItemCover
    {
        public IdentificacaoItemCover Identificacao { get; set; }
        public ProdutoCover Produto { get; set; }
        public FabricanteCover Fabricante { get; set; }
        public ExportadorCover Exportador { get; set; }
        public DadosCambiaisCover DadosCambiais { get; set; }
    }
}
