/*
 * Lays out the closing record of the whole file: fixed markers in columns 1 to 9, then the
 * caller-set lot and record counts, then constant zero and blank fill up to column 241.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Banrisul
{
    public class TrailerArquivo : ConteudoLinha
    {
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "041";

        /// <summary>
        /// Lot and type are constant strings here, not the ints used in the detail and lot-trailer
        /// records.
        /// </summary>
        [ValorTexto(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8)]
        public string LoteServico { get; } = "9999";

        [ValorTexto(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9)]
        public string TipoRegistro { get; } = "9";

        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 18)]
        public string FEBRABAN { get; } = new string(' ', 9);

        /// <summary>
        /// The counts are strings zero-padded to six columns, so the caller converts them to text;
        /// 3 lots would appear as 000003.
        /// </summary>
        [ValorTexto(Indice = 5, PosicaoInicial = 18, PosicaoFinal = 24, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string QuantidadeLotes { get; set; }

        [ValorTexto(Indice = 6, PosicaoInicial = 24, PosicaoFinal = 30, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string QuantidadeRegistros { get; set; }

        [ValorTexto(Indice = 7, PosicaoInicial = 30, PosicaoFinal = 36)]
        public string Filler { get; } = new string('0', 6);

        [ValorTexto(Indice = 8, PosicaoInicial = 36, PosicaoFinal = 241)]
        public string Febranban { get; } = new string(' ', 205);


        public TrailerArquivo()
            : base("", false, false)
        {

        }
    }
}
