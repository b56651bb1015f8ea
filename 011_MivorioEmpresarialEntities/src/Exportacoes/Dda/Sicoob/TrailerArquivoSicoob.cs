/*
 * Lays out the 240-column line that closes the whole file. It starts with a constant bank code,
 * lot and record type. Then come the lot, record and account counts, which the caller sets before
 * writing, and the line ends with blank filler.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicoob
{
    public class TrailerArquivoSicoob : ConteudoLinha
    {
        public TrailerArquivoSicoob() : base(string.Empty, false, false)
        {
        }

        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "756";
        
        /// <summary>
        /// Lot and record type pad with '9', so the value 9 fills the four lot columns as 9999 and
        /// the one-column record type stays 9.
        /// </summary>
        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, CaracterPad = '9', LadoPad = LadoPad.ESQUERDO)]
        public int LoteServico { get; } = 9;

        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, CaracterPad = '9', LadoPad = LadoPad.ESQUERDO)]
        public int TipoRegistro { get; } = 9;

        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 18, CaracterPad = ' ', LadoPad = LadoPad.DIREITO)]
        public string UsoExclusivoFebraban { get; } = new string(' ', 1);

        /// <summary>
        /// Each count has six zero-padded columns, so it can hold up to 999999; a count of 12
        /// appears as 000012.
        /// </summary>
        [ValorNumerico(Indice = 5, PosicaoInicial = 18, PosicaoFinal = 24, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public int QuantidadeLotes { get; set; }

        [ValorNumerico(Indice = 6, PosicaoInicial = 24, PosicaoFinal = 30, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public int QuantidadeRegistroArquivo { get; set; }

        [ValorNumerico(Indice = 7, PosicaoInicial = 30, PosicaoFinal = 36, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public int QuantidadeContas { get; set; }

        [ValorTexto(Indice = 8, PosicaoInicial = 36, PosicaoFinal = 241, CaracterPad = ' ', LadoPad = LadoPad.DIREITO)]
        public string UsoExclusivoFebraban2 { get; } = new string(' ', 1);
    }
}
