/*
 * Describes the lot trailer line, record type 5 for bank "084". The caller sets the lote number,
 * record count, check quantity and totals. Integer counts and ValorJuros pad on the left with '0'.
 * ValorChequesLote is text padded on the left with '0', so it takes an amount already formatted as
 * digits, 18 positions wide. The remaining fields pad with spaces, and the two fillers close the
 * line at position 241.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Uniprime
{
    /// <summary>
    /// ValorIof and ValorOutrosEncargos are settable strings that start as a single space and pad
    /// on the left with spaces, so they stay blank if left unset, and a value set into them gains
    /// leading spaces rather than zeros. ValorJuros is an int in an 18-position range, so its
    /// largest value, 2147483647, fills only 10 of those positions and the rest come from '0'
    /// padding.
    /// </summary>
    public class TrailerLote : ConteudoLinha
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
        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int LoteServico { get; set; }

        /// <summary>
        /// Posição 009-009
        /// Tamanho 1
        /// </summary>
        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoRegistro { get; } = 5;

        /// <summary>
        /// Posição 010-018
        /// Tamanho 9
        /// </summary>
        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 18, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler1 { get; } = new string(' ', 1);

        /// <summary>
        /// Posição 019-024
        /// Tamanho 6
        /// </summary>
        [ValorNumerico(Indice = 5, PosicaoInicial = 18, PosicaoFinal = 24, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int QuantidadeRegitrosLote { get; set; }

        /// <summary>
        /// Posição 025-042
        /// Tamanho 18
        /// </summary>
        [ValorTexto(Indice = 6, PosicaoInicial = 24, PosicaoFinal = 42, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorChequesLote { get; set; }

        /// <summary>
        /// Posição 043-048
        /// Tamanho 6
        /// </summary>
        [ValorNumerico(Indice = 7, PosicaoInicial = 42, PosicaoFinal = 48, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int QuantidadeChequesLote { get; set; }

        /// <summary>
        /// Posição 049-066
        /// Tamanho 18
        /// </summary>
        [ValorNumerico(Indice = 8, PosicaoInicial = 48, PosicaoFinal = 66, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int ValorJuros { get; set; }

        /// <summary>
        /// Posição 067-081
        /// Tamanho 15
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 66, PosicaoFinal = 81, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string ValorIof { get; set; } = new string(' ', 1);

        /// <summary>
        /// Posição 082-096
        /// Tamanho 15
        /// </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 81, PosicaoFinal = 96, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string ValorOutrosEncargos { get; set; } = new string(' ', 1);

        /// <summary>
        /// Posição 097-231
        /// Tamanho 135
        /// </summary>
        [ValorTexto(Indice = 11, PosicaoInicial = 96, PosicaoFinal = 231, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler2 { get; } = new string(' ', 1);

        /// <summary>
        /// Posição 232-241
        /// Tamanho 10
        /// </summary>
        [ValorTexto(Indice = 12, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler3 { get; } = new string(' ', 1);

        /// <summary>
        /// The constructor sets nothing beyond the base call, so LoteServico starts at 0 unless the
        /// caller sets it. SegmentoJ, by contrast, fixes its lote at 1 and offers no setter.
        /// </summary>
        public TrailerLote() : base("", false, false)
        {
        }
    }
}
