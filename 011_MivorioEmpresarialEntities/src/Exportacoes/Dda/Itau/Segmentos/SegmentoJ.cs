/*
 * Lays out a segment J line of 240 characters. After the common 15-position prefix and
 * TipoMovimento, it spreads bank, currency, check digit, due-date factor, value and free field
 * over positions 18 to 62, then adds payee name, dates, amounts and references. Spans run
 * contiguously up to 241, each width being PosicaoFinal minus PosicaoInicial. Several settable
 * fields start as "0", so one never assigned is not null.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Itau.Segmentos
{
    public class SegmentoJ : ConteudoLinha
    {
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public int CodigoBanco { get; } = 341;

        [ValorTexto(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int LoteServico { get; set; }

        [ValorTexto(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9)]
        public int TipoRegistro { get; } = 3;

        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroRegistro { get; set; }

        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15)]
        public string Segmento { get; } = "J";

        [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 18, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoMovimento { get; set; }

        /// <summary>
        /// Three zero-filled positions, so the default "0" is declared to become "000".
        /// </summary>
        [ValorTexto(Indice = 7, PosicaoInicial = 18, PosicaoFinal = 21, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string BancoFavorecido { get; set; } = new string('0', 1);

        [ValorTexto(Indice = 8, PosicaoInicial = 21, PosicaoFinal = 22, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoMoeda { get; set; } = new string('0', 1);

        [ValorTexto(Indice = 9, PosicaoInicial = 22, PosicaoFinal = 23, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DigitoVerificador { get; set; } = new string('0', 1);

        /// <summary>
        /// Four zero-filled positions, so "123" is declared as "0123".
        /// </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 23, PosicaoFinal = 27, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string FatorVencimento { get; set; } = new string('0', 1);

        /// <summary>
        /// Only ten positions, 27 to 37, while ValorTitulo and ValorPagamento take fifteen.
        /// </summary>
        [ValorTexto(Indice = 11, PosicaoInicial = 27, PosicaoFinal = 37, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Valor { get; set; } = new string('0', 1);

        /// <summary>
        /// Twenty-five positions with no default, so it stays null until assigned.
        /// </summary>
        [ValorTexto(Indice = 12, PosicaoInicial = 37, PosicaoFinal = 62, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CampoLivre { get; set; }

        /// <summary>
        /// Thirty positions padded on the right, matching NomeFavorecido in SegmentoA, which sits
        /// at 44 to 74 there.
        /// </summary>
        [ValorTexto(Indice = 13, PosicaoInicial = 62, PosicaoFinal = 92, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeFavorecido { get; set; }

        /// <summary>
        /// Eight zero-filled positions.
        /// </summary>
        [ValorTexto(Indice = 14, PosicaoInicial = 92, PosicaoFinal = 100, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DataVencimento { get; set; }

        /// <summary>
        /// ValorTitulo, Descontos, Acrescimos and ValorPagamento each take fifteen zero-filled
        /// positions, so "1500" is declared as "000000000001500".
        /// </summary>
        [ValorTexto(Indice = 15, PosicaoInicial = 100, PosicaoFinal = 115, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorTitulo { get; set; }

        [ValorTexto(Indice = 16, PosicaoInicial = 115, PosicaoFinal = 130, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Descontos { get; set; }

        [ValorTexto(Indice = 17, PosicaoInicial = 130, PosicaoFinal = 145, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Acrescimos { get; set; }

        [ValorTexto(Indice = 18, PosicaoInicial = 145, PosicaoFinal = 153, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DataPagamento { get; set; }

        [ValorTexto(Indice = 19, PosicaoInicial = 153, PosicaoFinal = 168, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorPagamento { get; set; }

        /// <summary>
        /// The single "0" is declared to be left-filled with zeros across all fifteen positions,
        /// 168 to 183.
        /// </summary>
        [ValorTexto(Indice = 20, PosicaoInicial = 168, PosicaoFinal = 183, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Zeros { get; } = new string('0', 1);

        /// <summary>
        /// Zero-filled on the left, like the field of the same name in SegmentoA, N and O.
        /// </summary>
        [ValorTexto(Indice = 21, PosicaoInicial = 183, PosicaoFinal = 203, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string SeuNumero { get; set; }

        [ValorTexto(Indice = 22, PosicaoInicial = 203, PosicaoFinal = 216, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler { get; } = new string(' ', 1);

        [ValorTexto(Indice = 23, PosicaoInicial = 216, PosicaoFinal = 231, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string NossoNumero { get; } = new string(' ', 1);

        /// <summary>
        /// The last ten positions, 231 to 241, the same closing span as SegmentoA.
        /// </summary>
        [ValorTexto(Indice = 24, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Ocorrencias { get; set; } = new string(' ', 1);

        public SegmentoJ()
            : base("", false, false)
        {
        }
    }
}
