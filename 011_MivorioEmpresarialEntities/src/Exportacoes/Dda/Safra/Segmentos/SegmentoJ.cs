/*
 * Lays out the fixed-width J detail segment line using the same attribute-driven scheme as
 * SegmentoB. It shares SegmentoB's leading bank, lot, record type, sequence and segment code
 * fields, with segment code J here. Its columns also run contiguously from 1 to 241. The caller
 * sets the sequence number, the movement instruction code, the barcode, the payee name, the due
 * and payment dates, the title and payment values, and the company document number. Every other
 * field is a constant or stays at zero.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Safra.Segmentos
{
    public class SegmentoJ : ConteudoLinha
    {
        public SegmentoJ() : base("", false, false)
        {
        }

        [ValorNumerico(
              Indice = 1,
              PosicaoInicial = 1,
              PosicaoFinal = 4,
              LadoPad = LadoPad.Esquerda,
              CaracterPad = '0')]
        public int NumeroBanco { get; } = 422;

        [ValorNumerico(
              Indice = 2,
              PosicaoInicial = 4,
              PosicaoFinal = 8,
              LadoPad = LadoPad.Esquerda,
              CaracterPad = '0')]
        public int NumeroLote { get; } = 1;

        [ValorNumerico(
              Indice = 3,
              PosicaoInicial = 8,
              PosicaoFinal = 9,
              LadoPad = LadoPad.Esquerda,
              CaracterPad = '0')]
        public int NumeroRegistro { get; } = 3;

        [ValorNumerico(
              Indice = 4,
              PosicaoInicial = 9,
              PosicaoFinal = 14,
              LadoPad = LadoPad.Esquerda,
              CaracterPad = '0')]
        public int NumeroSequencialRegistroLote { get; set; }

        /// <summary>
        /// Literal J. SegmentoJ52 uses the same letter, so the segment letter alone does not tell
        /// the two lines apart.
        /// </summary>
        [ValorTexto(
              Indice = 5,
              PosicaoInicial = 14,
              PosicaoFinal = 15,
              LadoPad = LadoPad.Direita,
              CaracterPad = ' ')]
        public string CodigoSegmentoRegistroDetalhe { get; } = "J";

        /// <summary>
        /// Get-only with no initializer, so the movement type is always written as 0.
        /// </summary>
        [ValorNumerico(
              Indice = 6,
              PosicaoInicial = 15,
              PosicaoFinal = 16,
              LadoPad = LadoPad.Esquerda,
              CaracterPad = '0')]
        public int TipoMovimento { get; }

        /// <summary>
        /// Two-digit instruction code, zero-filled on the left, so 5 becomes 05.
        /// </summary>
        [ValorNumerico(
              Indice = 7,
              PosicaoInicial = 16,
              PosicaoFinal = 18,
              LadoPad = LadoPad.Esquerda,
              CaracterPad = '0')]
        public int CodigoInstrucaoMovimento { get; set; }

        /// <summary>
        /// Defaults to "0" rather than null, so an unset barcode still yields a full 44-column run
        /// of zeros after left zero-padding.
        /// </summary>
        [ValorTexto(
              Indice = 8,
              PosicaoInicial = 18,
              PosicaoFinal = 62,
              LadoPad = LadoPad.Esquerda,
              CaracterPad = '0')]
        public string CodigoBarras { get; set; } = "0";

        /// <summary>
        /// Payee name in 30 columns, space-filled on the right.
        /// </summary>
        [ValorTexto(
              Indice = 9,
              PosicaoInicial = 62,
              PosicaoFinal = 92,
              LadoPad = LadoPad.Direita,
              CaracterPad = ' ')]
        public string NomeBeneficiario { get; set; }

        /// <summary>
        /// A date held as text in 8 columns, zero-filled on the left.
        /// </summary>
        [ValorTexto(
              Indice = 10,
              PosicaoInicial = 92,
              PosicaoFinal = 100,
              LadoPad = LadoPad.Esquerda,
              CaracterPad = '0')]
        public string DataVencimento { get; set; }

        /// <summary>
        /// The value is text zero-filled over 15 columns, so 1050 is written as 000000000001050.
        /// </summary>
        [ValorTexto(
              Indice = 11,
              PosicaoInicial = 100,
              PosicaoFinal = 115,
              LadoPad = LadoPad.Esquerda,
              CaracterPad = '0')]
        public string ValorTitulo { get; set; }

        /// <summary>
        /// ValorDesconto, ValorMora and QuantidadeMoeda are get-only ints left at 0, so their
        /// 15-column spans are all zeros.
        /// </summary>
        [ValorNumerico(
              Indice = 12,
              PosicaoInicial = 115,
              PosicaoFinal = 130,
              LadoPad = LadoPad.Esquerda,
              CaracterPad = '0')]
        public int ValorDesconto { get; }

        [ValorNumerico(
              Indice = 13,
              PosicaoInicial = 130,
              PosicaoFinal = 145,
              LadoPad = LadoPad.Esquerda,
              CaracterPad = '0')]
        public int ValorMora { get; }

        [ValorTexto(
              Indice = 14,
              PosicaoInicial = 145,
              PosicaoFinal = 153,
              LadoPad = LadoPad.Esquerda,
              CaracterPad = '0')]
        public string DataPagamento { get; set; }

        /// <summary>
        /// Payment value, padded the same way as ValorTitulo.
        /// </summary>
        [ValorTexto(
              Indice = 15,
              PosicaoInicial = 153,
              PosicaoFinal = 168,
              LadoPad = LadoPad.Esquerda,
              CaracterPad = '0')]
        public string ValorPagamento { get; set; }

        [ValorNumerico(
              Indice = 16,
              PosicaoInicial = 168,
              PosicaoFinal = 183,
              LadoPad = LadoPad.Esquerda,
              CaracterPad = '0')]
        public int QuantidadeMoeda { get; }

        /// <summary>
        /// The company's own document number in 20 columns, space-filled on the right.
        /// </summary>
        [ValorTexto(
              Indice = 17,
              PosicaoInicial = 183,
              PosicaoFinal = 203,
              LadoPad = LadoPad.Direita,
              CaracterPad = ' ')]
        public string NumeroDocumentoEmpresa { get; set; }

        /// <summary>
        /// Twenty spaces already fill the 20-column span.
        /// </summary>
        [ValorTexto(
              Indice = 18,
              PosicaoInicial = 203,
              PosicaoFinal = 223,
              LadoPad = LadoPad.Direita,
              CaracterPad = ' ')]
        public string NumeroDocumentoBanco { get; } = new string(' ', 20);

        /// <summary>
        /// Fixed two-character currency code.
        /// </summary>
        [ValorTexto(
              Indice = 19,
              PosicaoInicial = 223,
              PosicaoFinal = 225,
              LadoPad = LadoPad.Direita,
              CaracterPad = ' ')]
        public string CodigoMoeda { get; } = "09";

        [ValorTexto(
              Indice = 20,
              PosicaoInicial = 225,
              PosicaoFinal = 231,
              LadoPad = LadoPad.Direita,
              CaracterPad = ' ')]
        public string CnabFebraban { get; } = new string(' ', 6);

        /// <summary>
        /// Ten spaces close the line at column 241.
        /// </summary>
        [ValorTexto(
              Indice = 21,
              PosicaoInicial = 231,
              PosicaoFinal = 241,
              LadoPad = LadoPad.Direita,
              CaracterPad = ' ')]
        public string CodigoOcorrencia { get; } = new string(' ', 10);
    }
}
