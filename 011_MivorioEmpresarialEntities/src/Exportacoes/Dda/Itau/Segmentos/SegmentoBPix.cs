/*
 * Extends SegmentoB into the segment B variant for a Pix key, with Indice continuing at 6. It
 * fills positions 15 to 241 with key type, inscription, text between users and the key itself. The
 * spans meet end to end, as in SegmentoBComum.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Itau.Segmentos
{
    public class SegmentoBPix : SegmentoB
    {
        [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 17)]
        public int TipoChave { get; set; }

        [ValorTexto(Indice = 7, PosicaoInicial = 17, PosicaoFinal = 18, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler { get; } = new string(' ', 1);

        [ValorTexto(Indice = 8, PosicaoInicial = 18, PosicaoFinal = 19, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public int TipoInscricao { get; set; }

        /// <summary>
        /// Fourteen positions, padded with spaces rather than zeros, unlike NumeroInscricao in
        /// SegmentoBComum.
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 19, PosicaoFinal = 33, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string NumeroInscricao { get; set; }

        [ValorTexto(Indice = 10, PosicaoInicial = 33, PosicaoFinal = 63, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler2 { get; } = new string(' ', 1);

        /// <summary>
        /// Sixty-five positions, 63 to 128, padded with spaces on the left.
        /// </summary>
        [ValorTexto(Indice = 11, PosicaoInicial = 63, PosicaoFinal = 128, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string InformacoesEntreUsuario { get; set; }

        /// <summary>
        /// One hundred positions, 128 to 228, padded with spaces on the right so the key stays
        /// left-aligned. SegmentoBComum uses the same span for Email.
        /// </summary>
        [ValorTexto(Indice = 12, PosicaoInicial = 128, PosicaoFinal = 228, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string ChavePix { get; set; }

        [ValorTexto(Indice = 13, PosicaoInicial = 228, PosicaoFinal = 231, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler3 { get; } = new string(' ', 1);

        [ValorTexto(Indice = 14, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Ocorrencias { get; set; }

        /// <summary>
        /// Reaches ConteudoLinha through SegmentoB's constructor, like SegmentoBComum.
        /// </summary>
        public SegmentoBPix()
            : base()
        {
        }
    }
}
