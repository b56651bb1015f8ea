/*
 * Lays out a lot's closing line over columns 1 to 241. It holds a fixed bank number and record
 * type 5, a caller-set lot number and totals, and blank fillers. The occurrence code starts as ten
 * spaces but can be replaced.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicredi
{
    public class TrailerLote : ConteudoLinha
    {
        #region Campos

        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "748";

        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int LoteServico { get; set; }

        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoRegistro { get; } = 5;

        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 18, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler { get; } = new string(' ', 1);

        [ValorNumerico(Indice = 5, PosicaoInicial = 18, PosicaoFinal = 24, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int QuantidadeRegitrosLote { get; set; }

        /// <summary>
        /// The sum of values is a string zero-padded on the left over 18 columns, so the caller
        /// formats the total; "250000" becomes twelve zeros followed by 250000.
        /// </summary>
        [ValorTexto(Indice = 6, PosicaoInicial = 24, PosicaoFinal = 42, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string SomatoriaValores { get; set; }

        [ValorNumerico(Indice = 7, PosicaoInicial = 42, PosicaoFinal = 60, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int SomatorioQuantidadeMoeda { get; set; }

        [ValorNumerico(Indice = 8, PosicaoInicial = 60, PosicaoFinal = 66, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroAvisoDebito { get; set; }

        /// <summary>
        /// A single space padded on the left with spaces blanks columns 66 to 231.
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 66, PosicaoFinal = 231, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler2 { get; } = new string(' ', 1);

        [ValorTexto(Indice = 10, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoOcorrencia { get; set; } = new string(' ', 10);

        #endregion

        #region Construtores

        /// <summary>
        /// Hands ConteudoLinha an empty string and two false flags.
        /// </summary>
        public TrailerLote() : base("", false, false)
        {
        }

        #endregion
    }
}
