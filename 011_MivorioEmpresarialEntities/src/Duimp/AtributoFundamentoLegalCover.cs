/*
 * Codigo/Valor string pair; neither property is validated or converted here.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class AtributoFundamentoLegalCover
    {
        public string Codigo { get; set; }
        public string Valor { get; set; }
    }
}
