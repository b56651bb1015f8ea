/*
 * Describes the closing trailer line of the same fixed-width layout: constant identification
 * fields, then three counts that the caller sets. Numeric fields use ValorNumerico, and each count
 * zero-fills six columns.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Bradesco
{
    public class TrailerArquivo : ConteudoLinha
    {
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "237";

        /// <summary>
        /// The constant 9 is left-padded with '9' across four columns, which gives "9999".
        /// </summary>
        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '9')]
        public int LoteServico { get; } = 9;

        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = '9')]
        public int TipoRegistro { get; } = 9;

        /// <summary>
        /// A single space with right space-padding fills columns 9 to 18, and Filler2 does the same
        /// for columns 36 to 241.
        /// </summary>
        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 18, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Filler { get; } = new string(' ', 1);

        [ValorNumerico(Indice = 5, PosicaoInicial = 18, PosicaoFinal = 24, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int QuantidadeLotes { get; set; }

        [ValorNumerico(Indice = 6, PosicaoInicial = 24, PosicaoFinal = 30, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int QuantidadeRegistroArquivo { get; set; }

        [ValorNumerico(Indice = 7, PosicaoInicial = 30, PosicaoFinal = 36, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int QuantidadeContas { get; set; }

        [ValorTexto(Indice = 8, PosicaoInicial = 36, PosicaoFinal = 241, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Filler2 { get; } = new string(' ', 1);
    }
}
