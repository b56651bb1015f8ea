/*
 * An unmapped row keyed by DescricaoCarteira. ValorCarteira is a String, while the five adjustment
 * amounts are Decimal, so any sum that includes ValorCarteira must parse it first.
 */
using System;

namespace Mivorio.Empresarial.Entities.Financeiro
{
    public class EntradasSaidasItem
    {
        #region Propriedades
        public String DescricaoCarteira { get; set; }

        public String ValorCarteira { get; set; }

        public Decimal ValorJuro { get; set; }

        public Decimal ValorMulta { get; set; }

        public Decimal ValorDesconto { get; set; }

        public Decimal ValorAcrescimo { get; set; }

        public Decimal ValorDeducoes { get; set; }
        #endregion
    }
}
