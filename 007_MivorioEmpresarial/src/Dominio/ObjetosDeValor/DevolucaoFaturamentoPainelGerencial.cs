/*
 * One return record for the management panel, keyed by entity, material, state, city, payment type
 * and payment form, with an issue date, a returned value and a quantity.
 */
using System;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor
{
    public sealed class DevolucaoFaturamentoPainelGerencial
    {
        public int cdEntidade { get; set; }
        public int cdMaterial { get; set; }
        public int cdEstado { get; set; }
        public int cdCidade { get; set; }
        public int cdTipoPagamento { get; set; }
        public int cdFormaPagamento { get; set; }
        public DateTime dtEmissao { get; set; }
        public decimal vlDevolucao { get; set; }
        public decimal quantidade { get; set; }
    }
}
