/*
 * Holds an item's withheld taxes and derives the values that are not given. ValorUnitario minus
 * ValorDeducoes is the default base. The ISS and PIS/COFINS bases and the PIS and COFINS rates
 * each use a nullable backing field: an explicitly set value wins, even 0, while an unset one is
 * computed.
 */
namespace Mivorio.Empresarial.Dominio.Entidades.ImportacaoNfseFaturamento
{
    public class NfseImportacaoRetidos
    {
        private double? _valorBaseCalculoISS;
        private double? _valorBaseCalculoPisCofins;
        private double? _aliquotaPIS;
        private double? _aliquotaCOFINS;

        public double ValorUnitario { get; set; }
        public double ValorDeducoes { get; set; }
        public double ValorPIS { get; set; }
        public double ValorCOFINS { get; set; }
        public double ValorCSLL { get; set; }
        public double ValorIRRF { get; set; }
        public double ValorInss { get; set; }
        public double ValorISS { get; set; }
        public string ISSRetido { get; set; }
        public double ValorBaseCalculoPadrao => ValorUnitario - ValorDeducoes;

        public virtual double ValorBaseCalculoISS
        {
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
            // Example: ValorUnitario 1000, deductions 100 and ValorPIS 5.85 give a base of 900 and
            // a rate of 5.85 / 900 * 100 = 0.65.
            get => _aliquotaPIS ?? CalcularAliquota(ValorPIS, ValorBaseCalculoPisCofins);
            set => _aliquotaPIS = value;
        }

        public virtual double AliquotaCOFINS
        {
            get => _aliquotaCOFINS ?? CalcularAliquota(ValorCOFINS, ValorBaseCalculoPisCofins);
            set => _aliquotaCOFINS = value;
        }

        /// <summary>
        /// CSLL, IRRF and INSS rates cannot be assigned and are always computed from the default
        /// base, ignoring any set PIS/COFINS base.
        /// </summary>
        public virtual double AliquotaCSLL => CalcularAliquota(ValorCSLL, ValorBaseCalculoPadrao);
        public virtual double AliquotaIRRF => CalcularAliquota(ValorIRRF, ValorBaseCalculoPadrao);
        public virtual double AliquotaINSS => CalcularAliquota(ValorInss, ValorBaseCalculoPadrao);
        public double AliquotaISS { get; set; }
        
        private double CalcularAliquota(double valor, double valorBaseCalculo)
        {
            // A base of zero or below gives 0 instead of dividing.
            return valorBaseCalculo > 0 ? valor / valorBaseCalculo * 100 : 0;
        }
    }
}
