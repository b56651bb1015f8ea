/*
 * Lays out an O segment line with the same 1–18 header layout as SegmentoN but the letter "O",
 * followed by its own fields instead of an embedded tax block: a barcode, a right-padded Nome, due
 * date, a fixed Moeda "REA", amounts, payment date, NotaFiscal and SeuNumero, separated by three
 * get-only fillers. Spans run contiguously to 241 with Indice 1 to 21 in declaration order, and
 * NossoNumero and Ocorrencias occupy 216–241 as in SegmentoN.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Itau.Segmentos
{
    public class SegmentoO : ConteudoLinha
    {
        /// <summary>
        /// Fixed and get-only, like TipoRegistro and Segmento, so every O line carries the same
        /// values in 1–4, 8–9 and 14–15.
        /// </summary>
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public int CodigoBanco { get; } = 341;

        [ValorTexto(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerdo, CaracterPad = '0')]
        public int LoteServico
        {
            get;
            set;
        }

        [ValorTexto(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9)]
        public int TipoRegistro { get; } = 3;

        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerdo, CaracterPad = '0')]
        public int NumeroRegistro
        {
            get;
            set;
        }

        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15)]
        public string Segmento { get; } = "O";

        [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 18, LadoPad = LadoPad.Esquerdo, CaracterPad = '0')]
        public int TipoMovimento
        {
            get;
            set;
        }

        /// <summary>
        /// Zero-padded on the left over 18–66, 48 positions, the same width as the barcode span in
        /// DadosTributoFgtsGrfGrrfGrde.
        /// </summary>
        [ValorTexto(Indice = 7, PosicaoInicial = 18, PosicaoFinal = 66, LadoPad = LadoPad.Esquerdo, CaracterPad = '0')]
        public string CodigoBarras
        {
            get;
            set;
        }

        [ValorTexto(Indice = 8, PosicaoInicial = 66, PosicaoFinal = 96, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Nome
        {
            get;
            set;
        }

        [ValorTexto(Indice = 9, PosicaoInicial = 96, PosicaoFinal = 104)]
        public string DataVencimento
        {
            get;
            set;
        }

        /// <summary>
        /// Get-only and exactly three characters, so it fills 104–107 with nothing left to pad.
        /// </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 104, PosicaoFinal = 107)]
        public string Moeda { get; } = "REA";

        /// <summary>
        /// QuantidadeMoeda, ValorPagar and ValorPago use 15-position zero-padded spans, one wider
        /// than the amounts in the tax blocks.
        /// </summary>
        [ValorTexto(Indice = 11, PosicaoInicial = 107, PosicaoFinal = 122, LadoPad = LadoPad.Esquerdo, CaracterPad = '0')]
        public string QuantidadeMoeda
        {
            get;
            set;
        }

        [ValorTexto(Indice = 12, PosicaoInicial = 122, PosicaoFinal = 137, LadoPad = LadoPad.Esquerdo, CaracterPad = '0')]
        public string ValorPagar
        {
            get;
            set;
        }

        [ValorTexto(Indice = 13, PosicaoInicial = 137, PosicaoFinal = 145)]
        public string DataPagamento
        {
            get;
            set;
        }

        [ValorTexto(Indice = 14, PosicaoInicial = 145, PosicaoFinal = 160, LadoPad = LadoPad.Esquerdo, CaracterPad = '0')]
        public string ValorPago
        {
            get;
            set;
        }

        /// <summary>
        /// Filler, Filler2 and Filler3 each hold one space and are left-padded with spaces over
        /// 160–163, 172–175 and 195–216.
        /// </summary>
        [ValorTexto(Indice = 15, PosicaoInicial = 160, PosicaoFinal = 163, LadoPad = LadoPad.Esquerdo, CaracterPad = ' ')]
        public string Filler { get; } = new string(' ', 1);

        [ValorTexto(Indice = 16, PosicaoInicial = 163, PosicaoFinal = 172, LadoPad = LadoPad.Esquerdo, CaracterPad = '0')]
        public string NotaFiscal
        {
            get;
            set;
        }

        [ValorTexto(Indice = 17, PosicaoInicial = 172, PosicaoFinal = 175, LadoPad = LadoPad.Esquerdo, CaracterPad = ' ')]
        public string Filler2 { get; } = new string(' ', 1);

        /// <summary>
        /// Ends at 195, before SegmentoN's SeuNumero span of 196–216; Filler3 then runs to 216 so
        /// NossoNumero starts at 216 in both segments.
        /// </summary>
        [ValorTexto(Indice = 18, PosicaoInicial = 175, PosicaoFinal = 195, LadoPad = LadoPad.Esquerdo, CaracterPad = '0')]
        public string SeuNumero
        {
            get;
            set;
        }

        [ValorTexto(Indice = 19, PosicaoInicial = 195, PosicaoFinal = 216, LadoPad = LadoPad.Esquerdo, CaracterPad = ' ')]
        public string Filler3 { get; } = new string(' ', 1);

        [ValorTexto(Indice = 20, PosicaoInicial = 216, PosicaoFinal = 231, LadoPad = LadoPad.Esquerdo, CaracterPad = ' ')]
        public string NossoNumero
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike in SegmentoN, Ocorrencias starts as a single space, so an unset value is still a
        /// non-null string.
        /// </summary>
        [ValorTexto(Indice = 21, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Esquerdo, CaracterPad = ' ')]
        public string Ocorrencias
        {
            get;
            set;
        } = new string(' ', 1);

        /// <summary>
        /// Makes the same base call as SegmentoN and the tax blocks.
        /// </summary>
        public SegmentoO() : base("", false, false)
        {
        }
    }
}
