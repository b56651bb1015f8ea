using System.Collections.Generic;

namespace Mivorio.Empresarial.IntegracaoNfse.Entidades.Emissao
{
    /// <summary>
    /// A payment of the billing entry, with its instalments.
    /// </summary>
    public class PagamentoNfse
    {
        public int CodigoPagamento { get; set; }
        public string TipoCondicaoPagamento { get; set; }
        public List<ParcelaNfse> Parcelas { get; set; }
    }
}
