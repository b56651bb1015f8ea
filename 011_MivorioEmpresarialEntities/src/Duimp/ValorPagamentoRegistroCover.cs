namespace Mivorio.Empresarial.Entities.Duimp
{
    /// <summary>
    /// Pairs a tax reference with a paid value and interest, both held as doubles.
    /// </summary>
    public class ValorPagamentoRegistroCover
    {
        public TributoPagamentoRegistroCover Tributo { get; set; }
        public double Valor { get; set; }
        public double Juros { get; set; }
    }
}
