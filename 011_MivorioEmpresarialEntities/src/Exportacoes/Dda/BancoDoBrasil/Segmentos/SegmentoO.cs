/*
 * Describes a whole fixed-width O segment line, from position 1 to 241, as attributed properties.
 * It covers the header constants, an instruction code, a barcode, a concessionaire name, due and
 * payment dates, the amount and two reference numbers. Unlike the N segments, it needs no
 * companion class for the tail. Get-only initialized properties are constant for every instance,
 * and the settable ones must be filled by the caller with already formatted values.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.BancoDoBrasil.Segmentos
{
    public class SegmentoO : ConteudoLinha
    {
        /// <summary>
        /// Like SegmentoJ52, the bank and record type are the integers 1 and 3, zero-padded on the
        /// left.
        /// </summary>
        [ValorNumerico(Indice = 1, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 4, PosicaoInicial = 1)]
        public int NumeroBanco { get; } = 1;
        [ValorNumerico(Indice = 2, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 8, PosicaoInicial = 4)]
        public int NumeroLote { get; set; }
        [ValorNumerico(Indice = 3, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 9, PosicaoInicial = 8)]
        public int RegistroLote { get; } = 3;
        [ValorNumerico(Indice = 4, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 14, PosicaoInicial = 9)]
        public int NumeroSequencial { get; set; }
        [ValorTexto(Indice = 5, LadoPad = LadoPad.Left, CaracterPad = ' ', PosicaoFinal = 15, PosicaoInicial = 14)]
        public string Segmento { get; } = "O";
        /// <summary>
        /// Here the movement type is a settable int, while SegmentoN fixes it as the text "0".
        /// </summary>
        [ValorNumerico(Indice = 6, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 16, PosicaoInicial = 15)]
        public int TipoMovimento { get; set; }
        [ValorNumerico(Indice = 7, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 18, PosicaoInicial = 16)]
        public int CodigoInstrucaoMovimento { get; set; }
        /// <summary>
        /// The barcode spans 44 positions (18 to 62) and is padded on the left with spaces, so a
        /// shorter value ends up right-aligned.
        /// </summary>
        [ValorTexto(Indice = 8, LadoPad = LadoPad.Left, CaracterPad = ' ', PosicaoFinal = 62, PosicaoInicial = 18)]
        public string CodigoBarras { get; set; }
        [ValorTexto(Indice = 9, LadoPad = LadoPad.Right, CaracterPad = ' ', PosicaoFinal = 92, PosicaoInicial = 62)]
        public string NomeConcessionaria { get; set; }
        /// <summary>
        /// Both dates are eight-position strings (92 to 100 and 100 to 108), zero-padded on the
        /// left.
        /// </summary>
        [ValorTexto(Indice = 10, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 100, PosicaoInicial = 92)]
        public string DataVencimento { get; set; }
        [ValorTexto(Indice = 11, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 108, PosicaoInicial = 100)]
        public string DataPagamento { get; set; }
        [ValorTexto(Indice = 11, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 123, PosicaoInicial = 108)]
        public string ValorPagamento { get; set; }
        /// <summary>
        /// Each takes 20 positions, but SeuNumero is zero-padded on the left while NossoNumero is
        /// space-padded on the right.
        /// </summary>
        [ValorTexto(Indice = 12, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 143, PosicaoInicial = 123)]
        public string SeuNumero { get; set; }
        [ValorTexto(Indice = 13, LadoPad = LadoPad.Right, CaracterPad = ' ', PosicaoFinal = 163, PosicaoInicial = 143)]
        public string NossoNumero { get; set; }
        /// <summary>
        /// Get-only filler holding one space, declared right-padded with spaces over 163 to 231.
        /// </summary>
        [ValorTexto(Indice = 14, LadoPad = LadoPad.Right, CaracterPad = ' ', PosicaoFinal = 231, PosicaoInicial = 163)]
        public string UsoExclusivoFebraan { get; } = new string(' ', 1);
        /// <summary>
        /// Get-only, holding a single '0' and declared right-padded with '0' across the last ten
        /// positions.
        /// </summary>
        [ValorTexto(Indice = 15, LadoPad = LadoPad.Right, CaracterPad = '0', PosicaoFinal = 241, PosicaoInicial = 231)]
        public string Ocorrencias { get; } = new string('0', 1);

        public SegmentoO() : base(@"", false, false)
        {
        }
    }
}
