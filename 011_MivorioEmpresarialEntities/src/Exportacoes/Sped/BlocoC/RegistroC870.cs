using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Sped.BlocoC
{
    /// <summary>
    /// SPED record C870, one item of a day's SAT/NFC-e receipts, written as a delimited line
    /// (|C870|COD_ITEM|QTD|UNID|CST_ICMS|CFOP|). The property names are the column aliases of
    /// SpedRepositorio's query. The quantity uses a comma and no thousands separator, as the
    /// generator formats it under the program's pt-BR culture.
    /// </summary>
    public class RegistroC870 : ConteudoLinha
    {
        public RegistroC870()
            : base("")
        { }

        [ValorTexto(Indice = 1)]
        public string Registro { get; } = "C870";

        [ValorNumerico(Indice = 2)]
        public int CodigoItem { get; set; }

        [ValorDecimal(Indice = 3, Precisao = 3, UsarCaracterCentena = false)]
        public decimal QuantidadeItem { get; set; }

        [ValorTexto(Indice = 4)]
        public string UnidadeItem { get; set; }

        [ValorTexto(Indice = 5)]
        public string CodigoSituaçãoTributariaICMS { get; set; }

        [ValorTexto(Indice = 6)]
        public string CodigoFiscalOperacaoPrestacao { get; set; }
    }
}
