/*
 * Lays out a 240-column O detail line with a barcode, a concessionaire name, due and payment
 * dates, a paid value and two reference numbers. It repeats the lot header columns itself instead
 * of using the J base, with the same fixed lot 1 and record type 3. Here the bank code is an int
 * padded to three columns, and the segment letter is O. The caller sets the sequence, the movement
 * codes and all payment data.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicoob
{
    public class SegmentoO : ConteudoLinha
    {
        public SegmentoO() : base(string.Empty, false, false)
        {
        }

        [ValorNumerico(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public int NumeroBanco { get; } = 756;

        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public int NumeroLote { get; } = 1;

        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public int RegistroLote { get; } = 3;

        [ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public int NumeroSequencial { get; set; }

        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15, CaracterPad = ' ', LadoPad = LadoPad.ESQUERDO)]
        public string Segmento { get; } = "O";

        /// <summary>
        /// Movement type and instruction are ints here, zero-padded to one and two columns, where
        /// SegmentoJ takes strings for the same columns.
        /// </summary>
        [ValorNumerico(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 16, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public int TipoMovimento { get; set; }

        [ValorNumerico(Indice = 7, PosicaoInicial = 16, PosicaoFinal = 18, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public int CodigoInstrucaoMovimento { get; set; }

        /// <summary>
        /// Unlike SegmentoJ, this 44-column barcode pads with spaces rather than zeros.
        /// </summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 18, PosicaoFinal = 62, CaracterPad = ' ', LadoPad = LadoPad.ESQUERDO)]
        public string CodigoBarras { get; set; }

        [ValorTexto(Indice = 9, PosicaoInicial = 62, PosicaoFinal = 92, CaracterPad = ' ', LadoPad = LadoPad.DIREITO)]
        public string NomeConcessionaria { get; set; }

        [ValorTexto(Indice = 10, PosicaoInicial = 92, PosicaoFinal = 100, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string DataVencimento { get; set; }

        [ValorTexto(Indice = 11, PosicaoInicial = 100, PosicaoFinal = 108, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string DataPagamento { get; set; }

        [ValorTexto(Indice = 11, PosicaoInicial = 108, PosicaoFinal = 123, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string ValorPagamento { get; set; }

        /// <summary>
        /// SeuNumero and NossoNumero each take 20 columns, left-aligned with trailing spaces.
        /// </summary>
        [ValorTexto(Indice = 12, PosicaoInicial = 123, PosicaoFinal = 143, CaracterPad = ' ', LadoPad = LadoPad.DIREITO)]
        public string SeuNumero { get; set; }

        [ValorTexto(Indice = 13, PosicaoInicial = 143, PosicaoFinal = 163, CaracterPad = ' ', LadoPad = LadoPad.DIREITO)]
        public string NossoNumero { get; set; }

        /// <summary>
        /// Both fillers are constant single spaces widened to 68 and 10 columns, ending the line at
        /// column 240.
        /// </summary>
        [ValorTexto(Indice = 14, PosicaoInicial = 163, PosicaoFinal = 231, CaracterPad = ' ', LadoPad = LadoPad.DIREITO)]
        public string UsoExclusivoFebraan { get; } = new string(' ', 1);

        [ValorTexto(Indice = 15, PosicaoInicial = 231, PosicaoFinal = 241, CaracterPad = ' ', LadoPad = LadoPad.DIREITO)]
        public string Ocorrencias { get; } = new string(' ', 1);
    }
}
