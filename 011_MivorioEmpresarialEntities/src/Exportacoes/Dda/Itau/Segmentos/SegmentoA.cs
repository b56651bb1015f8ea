/*
 * Lays out a segment "A" detail line as flat properties, each tagged with its order (Indice), its
 * span and its padding. The spans are contiguous from position 1 to 241, giving 240 characters,
 * and each width is PosicaoFinal minus PosicaoInicial. Widening or moving one field means shifting
 * every field after it. Get-only properties hold fixed content such as the segment letter, the
 * currency text and the fillers. Settable ones carry the payment data that callers assign.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Itau.Segmentos
{
    public class SegmentoA : ConteudoLinha
    {
        /// <summary>
        /// CodigoBanco, LoteServico, TipoRegistro, NumeroRegistro and Segmento take the same spans,
        /// 1 to 15, in SegmentoB, SegmentoJ and SegmentoJ52. Only the letter written by Segmento
        /// differs between them.
        /// </summary>
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public int CodigoBanco { get; } = 341;

        /// <summary>
        /// Four zero-filled digits, so lot 1 is declared as "0001".
        /// </summary>
        [ValorTexto(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int LoteServico { get; set; }

        [ValorTexto(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9)]
        public int TipoRegistro { get; } = 3;

        /// <summary>
        /// Five zero-filled digits, so register 12 is declared as "00012". A number above 99999 has
        /// more digits than the span holds.
        /// </summary>
        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroRegistro { get; set; }

        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15)]
        public string Segmento { get; } = "A";

        [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 18, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoMovimento { get; set; }

        /// <summary>
        /// The clearing code is zero-padded to three digits, so 18 is written as "018".
        /// </summary>
        [ValorTexto(Indice = 7, PosicaoInicial = 18, PosicaoFinal = 21, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int Camara { get; set; } = 700;

        [ValorTexto(Indice = 8, PosicaoInicial = 21, PosicaoFinal = 24, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string BancoFavorecido { get; set; }

        /// <summary>
        /// Twenty positions, 24 to 44: the same span that ContaOutrosBancos splits into agency,
        /// separator, account and DAC.
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 24, PosicaoFinal = 44, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string AgenciaConta { get; set; }

        /// <summary>
        /// The payee name is padded with spaces on the right, so short names stay left-aligned in
        /// the 30 positions.
        /// </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 44, PosicaoFinal = 74, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeFavorecido { get; set; }

        /// <summary>
        /// Zero-filled on the left, like the field of the same name in SegmentoJ, N and O.
        /// </summary>
        [ValorTexto(Indice = 11, PosicaoInicial = 74, PosicaoFinal = 94, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string SeuNumero { get; set; }

        [ValorTexto(Indice = 12, PosicaoInicial = 94, PosicaoFinal = 102)]
        public string DataPagamento { get; set; }

        [ValorTexto(Indice = 13, PosicaoInicial = 102, PosicaoFinal = 105)]
        public string TipoMoeda { get; } = "REA";

        /// <summary>
        /// Eight positions, zero-filled on the left, so "60701" is declared as "00060701".
        /// </summary>
        [ValorTexto(Indice = 14, PosicaoInicial = 105, PosicaoFinal = 113, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoIspb { get; set; }

        /// <summary>
        /// Two zero-filled positions, so "1" is declared as "01".
        /// </summary>
        [ValorTexto(Indice = 15, PosicaoInicial = 113, PosicaoFinal = 115, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ContaPagamento { get; set; }

        [ValorTexto(Indice = 16, PosicaoInicial = 115, PosicaoFinal = 120, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Zeros { get; } = new string('0', 1);

        /// <summary>
        /// Fifteen zero-filled positions, so "12345" is declared as "000000000012345".
        /// </summary>
        [ValorTexto(Indice = 17, PosicaoInicial = 120, PosicaoFinal = 135, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorPagamento { get; set; }

        [ValorTexto(Indice = 18, PosicaoInicial = 135, PosicaoFinal = 149, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string NossoNumero { get; set; }

        [ValorTexto(Indice = 19, PosicaoInicial = 149, PosicaoFinal = 155, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler { get; } = new string(' ', 1);

        [ValorTexto(Indice = 20, PosicaoInicial = 155, PosicaoFinal = 163, LadoPad = LadoPad.Direita, CaracterPad = '0')]
        public string DataEfetiva { get; set; }

        /// <summary>
        /// Same fifteen-position, zero-filled form as ValorPagamento.
        /// </summary>
        [ValorTexto(Indice = 21, PosicaoInicial = 163, PosicaoFinal = 178, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorEfetivo { get; set; }

        [ValorTexto(Indice = 22, PosicaoInicial = 178, PosicaoFinal = 198, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string FinalidadeDetalhe { get; set; }

        [ValorTexto(Indice = 23, PosicaoInicial = 198, PosicaoFinal = 204, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroDocumento { get; set; }

        /// <summary>
        /// Fourteen positions, zero-filled on the left.
        /// </summary>
        [ValorTexto(Indice = 24, PosicaoInicial = 204, PosicaoFinal = 218, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroInstricao { get; set; }

        [ValorTexto(Indice = 25, PosicaoInicial = 218, PosicaoFinal = 220)]
        public string FinalidadeDoc { get; set; }

        [ValorTexto(Indice = 26, PosicaoInicial = 220, PosicaoFinal = 225, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string FinalidadeTed { get; set; }

        [ValorTexto(Indice = 27, PosicaoInicial = 225, PosicaoFinal = 230)]
        public string Filler2 { get; } = new string(' ', 5);

        [ValorTexto(Indice = 28, PosicaoInicial = 230, PosicaoFinal = 231)]
        public string Aviso { get; set; }

        /// <summary>
        /// The last ten positions, 231 to 241, close the line at 240 characters. SegmentoJ,
        /// SegmentoBComum and SegmentoBPix end with the same span.
        /// </summary>
        [ValorTexto(Indice = 29, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Ocorrencias { get; set; } = new string(' ', 1);

        public SegmentoA()
            : base("", false, false)
        {
        }
    }
}
