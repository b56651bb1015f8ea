namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseNotaEntrada
{
    /// <summary>
    /// Withheld amounts for one service. A rate that is not set explicitly is derived from its
    /// value and its calculation base.
    /// </summary>
    public class NfseImportacaoRetidos
    {
        private double? _valorBaseCalculoISS;
        private double? _valorBaseCalculoPisCofins;
        private double? _aliquotaPIS;
        private double? _aliquotaCOFINS;

        #region Propriedades

        public double ValorUnitario { get; set; }
        public double ValorDeducoes { get; set; }
        public double ValorPIS { get; set; }
        public double ValorCOFINS { get; set; }
        public double ValorCSLL { get; set; }
        public double ValorIRRF { get; set; }
        public double ValorInss { get; set; }
        public double ValorISS { get; set; }
        public string ISSRetido { get; set; }

        /// <summary>
        /// Default base is the service value minus deductions, for example 1000 - 200 = 800.
        /// </summary>
        public double ValorBaseCalculoPadrao => ValorUnitario - ValorDeducoes;
        public virtual double ValorBaseCalculoISS
        {
            // An explicit base overrides the default. Once set, it can never go back to the
            // derived value.
            get => _valorBaseCalculoISS ?? ValorBaseCalculoPadrao;
            set => _valorBaseCalculoISS = value;
        }

        public virtual double ValorBaseCalculoPisCofins
        {
            get => _valorBaseCalculoPisCofins ?? ValorBaseCalculoPadrao;
            set => _valorBaseCalculoPisCofins = value;
        }

        public virtual double AliquotaPIS
        {
            // With a base of 800 and PIS of 5.20, the rate is 0.65 (percent).
            get => _aliquotaPIS ?? CalcularAliquota(ValorPIS, ValorBaseCalculoPisCofins);
            set => _aliquotaPIS = value;
        }

        public virtual double AliquotaCOFINS
        {
            get => _aliquotaCOFINS ?? CalcularAliquota(ValorCOFINS, ValorBaseCalculoPisCofins);
            set => _aliquotaCOFINS = value;
        }

        public virtual double AliquotaCSLL => CalcularAliquota(ValorCSLL, ValorBaseCalculoPadrao);
        public virtual double AliquotaIRRF => CalcularAliquota(ValorIRRF, ValorBaseCalculoPadrao);
        public virtual double AliquotaINSS => CalcularAliquota(ValorInss, ValorBaseCalculoPadrao);

        /// <summary>
        /// Stored as given and never derived, unlike the other rates.
        /// </summary>
        public double AliquotaISS { get; set; }
        #endregion Propriedades
        #region Métodos
        /// <summary>
        /// Calcula a aliquota da porcentagem passada no parametro.
        /// </summary>
        /// <param name="valor">
        /// Valor de desconto, imposto, retenção que sej ser convertido em porcentagem.
        /// </param>
        /// <param name="valorBaseCalculo">
        /// Valor base de calculo do servico ou do produto.
        /// </param>        
        /// <returns>
        /// Retorna a aliquota, a partir do valor e base de calculo informado.
        /// </returns>
        private double CalcularAliquota(double valor, double valorBaseCalculo)
        {
            // A zero or negative base gives a rate of 0 instead of dividing by zero or giving a
            // negative rate.
            return valorBaseCalculo > 0 ? ((valor / valorBaseCalculo) * 100) : 0;
        }

        #endregion Métodos
    }
}
