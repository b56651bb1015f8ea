/*
 * Combines three identifying strings with nested Seguro and Frete objects; each nested object is
 * null until assigned, so check it before use.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class CargaCover
    {
        public string TipoIdentificacaoCarga { get; set; }
        public string Identificacao { get; set; }
        public string MotivoSituacaoEspecial { get; set; }
        public SeguroCover Seguro { get; set; }
        public FreteCover Frete { get; set; }
    }
}
