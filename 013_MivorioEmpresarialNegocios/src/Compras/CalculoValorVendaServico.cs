namespace Mivorio.Empresarial.Negocios.Compras
{
    public class CalculoValorVendaServico
    {
        #region Atributos

        /// <summary>
        /// Holds the divisor from the last CalcularValorVenda call.
        /// </summary>
        private decimal _fator;

        #endregion




        #region Propriedades

        public decimal Soma { get; set; }
        public decimal PercentualIcmsVenda { get; set; }
        public decimal PercentualReducaoIcms { get; set; }
        public decimal PercentualPisVenda { get; set; }
        public decimal PercentualCofinsVenda { get; set; }
        public decimal PercentualDespesasFixas { get; set; }
        public decimal PercentualLucroEstimado { get; set; }
        public decimal ValorCusto { get; set; }

        #endregion

        #region Inicialização

        /// <summary>
        /// Grosses up the cost so that the tax, fixed-expense and margin percentages, taken
        /// together as a share of the final price, leave exactly the cost. For example, cost 100
        /// with a total of 30 gives factor 0.70 and a sale price of about 142.86.
        /// </summary>
        public decimal CalcularValorVenda()
        {
            // This must run before Soma is built, because it lowers PercentualIcmsVenda in place.
            // A second call on the same instance would reduce ICMS again.
            CalcularPercentualReducaoIcms();
            Soma = PercentualIcmsVenda + PercentualPisVenda + PercentualCofinsVenda + PercentualDespesasFixas +
                   PercentualLucroEstimado;

            // All percentages are on a 0–100 scale, so the factor is the share of the price left
            // for cost. For example, a total of 25 gives 0.75. A total of 100 or more leaves no
            // share for cost, so no price is given (0), as CompraServico does when a rule gives none.
            if (Soma >= 100)
                return 0;
            _fator = (100 - Soma) / 100;

            return ValorCusto / _fator;
        }

        #endregion

        #region Metodos Privados

        /// <summary>
        /// Applies the reduction as a percentage of the ICMS rate itself, not of the price. For
        /// example, ICMS 18 with a 50 reduction becomes 9. A zero rate or zero reduction leaves
        /// ICMS unchanged.
        /// </summary>
        private void CalcularPercentualReducaoIcms()
        {
          if(PercentualIcmsVenda>0&&PercentualReducaoIcms>0)
          {
              PercentualIcmsVenda -= PercentualIcmsVenda * (PercentualReducaoIcms / 100);
          }
        }

        #endregion



    }
}
