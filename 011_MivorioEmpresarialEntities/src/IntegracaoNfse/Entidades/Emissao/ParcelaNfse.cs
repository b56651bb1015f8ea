using System;

namespace Mivorio.Empresarial.IntegracaoNfse.Entidades.Emissao
{
    /// <summary>
    /// An instalment of an NFS-e payment.
    /// </summary>
    public class ParcelaNfse
    {
        public int CodigoPagamento { get; set; }
        public int NumeroParcela { get; set; }
        public DateTime DataVencimento { get; set; }
        public decimal Valor { get; set; }
    }
}
