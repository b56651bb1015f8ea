/*
 * Describes one detail line of segment "J" as a set of properties, each tagged with an Indice, a
 * start and end position and, for most, a pad side and pad character. Bank number 84, lote 1,
 * record type 3, segment "J" and currency code "09" are fixed, and the bank document, CNAB and
 * occurrence fields are preset to blanks of their full width. The caller fills the sequence
 * number, barcode, payee name, dates, amounts and company document number. The dates and amounts
 * are strings, so they must already be formatted as digit text before padding.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Uniprime
{
    /// <summary>
    /// Five getter-only int properties (TipoMovimento, CodigoInstrucaoMovimento, ValorDesconto,
    /// ValorMora, QuantidadeMoeda) have neither a setter nor an initializer, so they always hold 0
    /// and can't be changed from outside. NumeroBanco is the int 84 with '0' padding on the left,
    /// unlike the text "084" that the Uniprime trailers hold. No field's end position here goes
    /// past 241, the same end the trailers' last fields use.
    /// </summary>
    public class SegmentoJ : ConteudoLinha
    {
        /// <summary>
        /// Posicao 001-003
        /// Tamanho 3
        /// </summary>
        [ValorNumerico(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroBanco { get; } = 84;

        /// <summary>
        /// Posicao 004-007
        /// Tamanho 4
        /// </summary>
        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroLote { get; } = 1;

        /// <summary>
        /// Posicao 008-008
        /// Tamanho 1
        /// </summary>
        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroRegistro { get; } = 3;

        /// <summary>
        /// Posicao 009-013
        /// [5] Tamanho 5
        /// </summary>
        [ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroSequencialRegistroLote { get; set; }

        /// <summary>
        /// Posicao 014-014
        /// Tamanho 1
        /// </summary>
        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 14, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoSegmentoRegistroDetalhe { get; } = "J";

        /// <summary>
        /// Posicao 015-015
        /// Tamanho 1
        /// </summary>
        [ValorNumerico(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 15, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoMovimento { get; }

        /// <summary>
        /// Posicao 016-018
        /// Tamanho 3
        /// </summary>
        [ValorNumerico(Indice = 7,PosicaoInicial = 16,PosicaoFinal = 18, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int CodigoInstrucaoMovimento { get; }

        /// <summary>
        /// The barcode has no size note. Other fields here count their width as end minus start (4
        /// to 8 for the four-character lote), and by that count its range of 18 to 62 is 44 wide.
        /// It is text padded on the left with '0', so the caller passes the barcode digits only,
        /// and a shorter string gains leading zeros rather than trailing blanks.
        /// </summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 18, PosicaoFinal = 62, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoBarras { get; set; }

        /// <summary>
        /// Posicao 061-092
        /// Tamanho 31
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 62, PosicaoFinal = 92, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeBeneficiario { get; set; }

        /// <summary>
        /// Posicao 093-100
        /// Tamanho 8
        /// </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 92, PosicaoFinal = 100, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DataVencimento { get; set; }

        /// <summary>
        /// Poosicao 101-115
        /// Tamanho 15
        /// </summary>
        [ValorTexto(Indice = 11, PosicaoInicial = 100, PosicaoFinal = 115, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorTitulo { get; set; }

        /// <summary>
        /// Posicao 116-130
        /// Tamanho 15
        /// </summary>
        [ValorNumerico(Indice = 12, PosicaoInicial = 115, PosicaoFinal = 130, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int ValorDesconto { get; }

        /// <summary>
        /// Posicao 131-145
        /// Tamanho 15
        /// </summary>
        [ValorNumerico(Indice = 13, PosicaoInicial = 130, PosicaoFinal = 145, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int ValorMora { get; }

        /// <summary>
        /// Posicao 146-153
        /// Tamanho 8
        /// </summary>
        [ValorTexto(Indice = 14, PosicaoInicial = 145, PosicaoFinal = 153, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DataPagamento { get; set; }

        /// <summary>
        /// Posicao 154-168
        /// Tamanho 15
        /// </summary>
        [ValorTexto(Indice = 15, PosicaoInicial = 153, PosicaoFinal = 168, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorPagamento { get; set; }

        /// <summary>
        /// Posicao 169-183
        /// Tamanho 15
        /// </summary>
        [ValorNumerico(Indice = 16,PosicaoInicial = 168,PosicaoFinal = 183, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int QuantidadeMoeda { get; }

        /// <summary>
        /// Posicao 184-203
        /// Tamanho 20
        /// </summary>
        [ValorTexto(Indice = 17, PosicaoInicial = 183, PosicaoFinal = 203, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NumeroDocumentoEmpresa { get; set; }

        /// <summary>
        /// Posicao 204-223
        /// Tamanho 20
        /// </summary>
        [ValorTexto(Indice = 18, PosicaoInicial = 203, PosicaoFinal = 223, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NumeroDocumentoBanco { get; } = new string(' ',20);

        /// <summary>
        /// Posicao 224-226
        /// Tamanho 3
        /// </summary>
        [ValorTexto(Indice = 19, PosicaoInicial = 223, PosicaoFinal = 225, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoMoeda { get; } = "09";

        /// <summary>
        /// Posicao 227-232
        /// Tamanho 6
        /// </summary>
        [ValorTexto(Indice = 20, PosicaoInicial = 225, PosicaoFinal = 231, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CnabFebraban { get; } = new string(' ', 6);

        /// <summary>
        /// Posicao 233-242
        /// Tamanho 10
        /// </summary>
        [ValorTexto(Indice = 21, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoOcorrencia { get; } = new string(' ',10);

        /// <summary>
        /// Passes an empty string and two false flags to ConteudoLinha and sets nothing else, so
        /// every value comes from the property initializers or from setters a caller uses after
        /// construction. For example, ValorTitulo set to "15000" is padded on the left with '0'
        /// toward its fifteen-position range by its attribute.
        /// </summary>
        public SegmentoJ() : base("", false, false)
        {
        }
    }
}
