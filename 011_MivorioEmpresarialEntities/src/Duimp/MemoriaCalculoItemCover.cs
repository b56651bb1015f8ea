/*
 * Holds CodigoFundamentoLegalNormal, three base-calculation amounts, a TipoAliquota string beside
 * three rate values, three percentages, Normal and the Tribuado flag. No member computes anything,
 * so every double reads 0 and Tribuado false until assigned.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class MemoriaCalculoItemCover
    {
        public int CodigoFundamentoLegalNormal { get; set; }
        public double BaseCalculoBRL { get; set; }
        public double BaseCalculoEspecificaBRL { get; set; }
        public double BaseCalculoReduzidaBRL { get; set; }
        public double PercentualReducaoBaseCalculo { get; set; }
        public string TipoAliquota { get; set; }
        public double PercentualReducaoAliquotaReduzida { get; set; }
        public double ValorAliquota { get; set; }
        public double ValorAliquotaEspecifica { get; set; }
        public double ValorAliquotaReduzida { get; set; }
        public double Normal { get; set; }
        public bool Tribuado { get; set; }
        public double PercentualPagamento { get; set; }
    }
}
