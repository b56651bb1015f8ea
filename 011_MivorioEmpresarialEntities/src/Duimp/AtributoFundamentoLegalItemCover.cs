/*
 * Codigo/Valor string pair with the same shape as AtributoFundamentoLegalCover.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class AtributoFundamentoLegalItemCover
    {
        public string Codigo { get; set; }
        public string Valor { get; set; }
    }
}
