/*
 * Lays out the first 132 positions of a segment J line. It uses the same 15-position prefix and
 * TipoMovimento as SegmentoJ, then writes a fixed "52" where SegmentoJ starts BancoFavorecido. It
 * carries inscription type, number and name for the sacado and the cedente. SegmentoJ52Comum and
 * SegmentoJ52Pix inherit it and fill positions 132 to 241.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Itau.Segmentos
{
    public class SegmentoJ52 : ConteudoLinha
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

        [ValorTexto(Indice = 7, PosicaoInicial = 18, PosicaoFinal = 20)]
        public string CodigoRegistro { get; } = "52";

        /// <summary>
        /// Each party is declared as a one-position inscription type, a fifteen-position
        /// zero-filled number and a forty-position name. SegmentoJ52Comum repeats the pattern for
        /// the sacador.
        /// </summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 20, PosicaoFinal = 21, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string TipoInscricaoSacado { get; set; }

        /// <summary>
        /// Fifteen positions here, against fourteen for NumeroInscricao in SegmentoBComum, so "123"
        /// is declared as "000000000000123".
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 21, PosicaoFinal = 36, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroInscricaoSacado { get; set; }

        /// <summary>
        /// Names here take 40 positions, padded with spaces on the right.
        /// </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 36, PosicaoFinal = 76, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeSacado { get; set; }

        [ValorTexto(Indice = 11, PosicaoInicial = 76, PosicaoFinal = 77, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string TipoInscricaoCedente { get; set; }

        [ValorTexto(Indice = 12, PosicaoInicial = 77, PosicaoFinal = 92, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroInscricaoCedente { get; set; }

        [ValorTexto(Indice = 13, PosicaoInicial = 92, PosicaoFinal = 132, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeCedente { get; set; }

        /// <summary>
        /// Both subclasses run this constructor through their implicit base() call.
        /// </summary>
        public SegmentoJ52()
            : base("", false, false)
        {
        }
    }
}
