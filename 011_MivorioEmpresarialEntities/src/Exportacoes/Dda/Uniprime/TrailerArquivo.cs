/*
 * Describes the file trailer line. It holds the bank "084" as text, fixed record markers 9 and 9,
 * and three caller-set counts of lotes, records and accounts. Each count is zero-padded on the
 * left in a six-position range, so 12 lotes would become "000012". The two fillers hold one space
 * and declare space padding over their ranges, and the second reaches position 241 like the other
 * Uniprime lines.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Uniprime
{
    /// <summary>
    /// LoteServico and TipoRegistro declare '9' as their pad character rather than '0', so padding
    /// fills their ranges with nines around the fixed value 9. All other values here come from the
    /// counts the caller sets after the parameterless constructor.
    /// </summary>
    public class TrailerArquivo : ConteudoLinha
    {
        /// <summary>
        /// Posição 001-004
        /// Tamanho 4
        /// </summary>
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "084";

        /// <summary>
        /// Posição 005-008
        /// Tamanho 4
        /// </summary>
        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '9')]
        public int LoteServico { get; } = 9;
        
        /// <summary>
        /// Posição 009-009
        /// Tamanho 1
        /// </summary>
        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '9')]
        public int TipoRegistro { get; } = 9;

        /// <summary>
        /// Posição 010-018
        /// Tamanho 9
        /// </summary>
        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 18, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Filler1 { get; } = new string(' ', 1);

        /// <summary>
        /// Posição 019-024
        /// Tamanho 6
        /// </summary>
        [ValorNumerico(Indice = 5, PosicaoInicial = 18, PosicaoFinal = 24, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int QuantidadeLotes { get; set; }

        /// <summary>
        /// Posição 025-030
        /// Tamanho 6
        /// </summary>
        [ValorNumerico(Indice = 6, PosicaoInicial = 24, PosicaoFinal = 30, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int QuantidadeRegistroArquivo { get; set; }

        /// <summary>
        /// Posição 031-036
        /// Tamanho 6
        /// </summary>
        [ValorNumerico(Indice = 7, PosicaoInicial = 30, PosicaoFinal = 36, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int QuantidadeContas { get; set; }

        /// <summary>
        /// Posição 37-241
        /// Tamanho 205
        /// </summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 36, PosicaoFinal = 241, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Filler2 { get; } = new string(' ', 1);

        public TrailerArquivo() : base("", false, false)
        {
        }
    }
}
