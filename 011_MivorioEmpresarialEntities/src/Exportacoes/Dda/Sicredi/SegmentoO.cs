/*
 * Lays out one fixed-width detail line marked with segment code O, from attributed properties
 * spanning columns 1 to 241. Record identifiers are fixed. The caller sets the sequence number,
 * movement type and instruction, bar code, payee name, dates, amount and the two reference
 * numbers. The trailing fields are blanks.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicredi
{
    public class SegmentoO : ConteudoLinha
    {
        #region Campos

        /// <summary>
        /// Unlike the int bank number in SegmentoB, this one is text with no pad settings, and its
        /// three characters fill 1 to 4.
        /// </summary>
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "748";

        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroLote { get; } = 1;

        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroRegistro { get; } = 3;

        [ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroSegmentoRegistro { get; set; }

        [ValorTexto(Indice = 4, PosicaoInicial = 14, PosicaoFinal = 15, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string CodigoSegmentoRegistro { get; } = "O";

        [ValorNumerico(Indice = 5, PosicaoInicial = 15, PosicaoFinal = 16, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoMovimento { get; set; }

        [ValorNumerico(Indice = 6, PosicaoInicial = 16, PosicaoFinal = 18, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int CodigoInstrucaoMovimento { get; set; }

        /// <summary>
        /// Padded with spaces on the left, so a shorter bar code is right-aligned in its 44
        /// columns.
        /// </summary>
        [ValorTexto(Indice = 7, PosicaoInicial = 18, PosicaoFinal = 62, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string CodigoBarras { get; set; }

        [ValorTexto(Indice = 8, PosicaoInicial = 62, PosicaoFinal = 92, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeConcessionaria { get; set; }

        /// <summary>
        /// The dates and the amount are strings zero-padded on the left, so the caller formats them
        /// beforehand.
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 92, PosicaoFinal = 100, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DataVencimento { get; set; }

        [ValorTexto(Indice = 10, PosicaoInicial = 100, PosicaoFinal = 108, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DataPagamento { get; set; }

        /// <summary>
        /// The amount text is zero-padded over fifteen columns, so "1050" becomes 000000000001050.
        /// </summary>
        [ValorTexto(Indice = 11, PosicaoInicial = 108, PosicaoFinal = 123, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorPagamento { get; set; }

        [ValorTexto(Indice = 12, PosicaoInicial = 123, PosicaoFinal = 143, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string SeuNumero { get; set; }

        [ValorTexto(Indice = 13, PosicaoInicial = 143, PosicaoFinal = 163, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NossoNumero { get; set; }

        /// <summary>
        /// A single space padded with spaces blanks columns 163 to 231, and Ocorrencias does the
        /// same for the last ten columns.
        /// </summary>
        [ValorTexto(Indice = 14, PosicaoInicial = 163, PosicaoFinal = 231, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Cnab { get; } = new string(' ', 1);

        [ValorTexto(Indice = 15, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Ocorrencias { get; } = new string(' ', 1);
        #endregion

        #region Construtores

        /// <summary>
        /// Forwards an empty string and two false flags to the base class and sets nothing more.
        /// </summary>
        public SegmentoO() : base("", false, false)
        {
        }

        #endregion
    }
}
