/*
 * Lays out the file's closing line over columns 1 to 241. It holds fixed bank, lot and record-type
 * values, blank fillers, and three counts set by the caller.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicredi
{
    public class TrailerArquivo : ConteudoLinha
    {
        #region Campos

        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "748";

        /// <summary>
        /// Padded on the left with '9', so the value 9 over the four columns 4 to 8 comes out as
        /// 9999.
        /// </summary>
        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '9')]
        public int LoteServico { get; } = 9;

        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = '9')]
        public int TipoRegistro { get; } = 9;

        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 18, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Filler { get; } = new string(' ', 1);

        /// <summary>
        /// The counts are zero-padded over six columns, so 3 lots is written as 000003.
        /// </summary>
        [ValorNumerico(Indice = 5, PosicaoInicial = 18, PosicaoFinal = 24, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int QuantidadeLotes { get; set; }

        [ValorNumerico(Indice = 6, PosicaoInicial = 24, PosicaoFinal = 30, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int QuantidadeRegistroArquivo { get; set; }

        [ValorNumerico(Indice = 7, PosicaoInicial = 30, PosicaoFinal = 36, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int QuantidadeContas { get; set; }

        [ValorTexto(Indice = 8, PosicaoInicial = 36, PosicaoFinal = 241, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Filler2 { get; } = new string(' ', 1);

        #endregion

        #region Construtores

        /// <summary>
        /// Only forwards an empty string and two false flags to ConteudoLinha.
        /// </summary>
        public TrailerArquivo() : base("", false, false)
        {
        }

        #endregion
    }
}
