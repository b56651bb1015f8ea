/*
 * Extends the "B" line with the fields of a Pix variant covering positions 15 to 241, continuing
 * from Indice 6. It shares the registration fields at 18 to 33 with SegmentoBComum. The rest of
 * the line goes to free-text information, the key and identification, most of which default to a
 * single space that padding widens to blanks.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Santander.Segmentos
{
    public class SegmentoBPix : SegmentoB
    {
        #region Constructors

        public SegmentoBPix() { }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Two digits, zero-padded: 5 becomes "05".
        /// </summary>
        [ValorNumerico(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 17, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int FormaIniciacao { get; set; }

        [ValorTexto(Indice = 7, PosicaoInicial = 17, PosicaoFinal = 18, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string UsoReservadoDoBanco { get; } = new string(' ', 1);

        [ValorNumerico(Indice = 8, PosicaoInicial = 18, PosicaoFinal = 19, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoInscricao { get; set; }

        [ValorTexto(Indice = 9, PosicaoInicial = 19, PosicaoFinal = 33, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroInscricao { get; set; }

        /// <summary>
        /// The one-space default becomes 35 blanks when left unset.
        /// </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 33, PosicaoFinal = 68, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Informacao10 { get; set; } = new string(' ', 1);

        [ValorTexto(Indice = 11, PosicaoInicial = 68, PosicaoFinal = 128, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Informacao11 { get; set; } = new string(' ', 1);

        /// <summary>
        /// Right-padded with spaces across 99 characters, so a key is written from position 128 and
        /// followed by blanks up to 227.
        /// </summary>
        [ValorTexto(Indice = 12, PosicaoInicial = 128, PosicaoFinal = 227, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string ChavePix { get; set; } = new string(' ', 1);

        [ValorTexto(Indice = 13, PosicaoInicial = 227, PosicaoFinal = 233, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string UsoReservadoDoBanco2 { get; } = new string(' ', 1);

        [ValorTexto(Indice = 14, PosicaoInicial = 233, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string IdentificacaoSPB { get; set; } = new string(' ', 1);

        #endregion Properties
    }
}
