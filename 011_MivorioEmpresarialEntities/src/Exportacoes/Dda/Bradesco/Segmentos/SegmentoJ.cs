/*
 * Defines the fixed-width segment J detail line for bank code 237, used to pay a bar-coded title.
 * The caller sets the barcode, the beneficiary name, the due date, the amounts, the payment date
 * and its own document number. Bank, lote, record type, segment letter, movement type and currency
 * are fixed, and the bank-side fields are blanks or zeros. The attributes give each field's range
 * and padding up to position 241.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Bradesco.Segmentos;

public class SegmentoJ : ConteudoLinha
{
    [ValorNumerico(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public int NumeroBanco { get; } = 237;

    [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public int NumeroLote { get; } = 1;

    [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public int NumeroRegistro { get; } = 3;

    [ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public int NumeroSequencialRegistroLote { get; set; }

    [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
    public string CodigoSegmentoRegistroDetalhe { get; } = "J";

    /// <summary>
    /// Movement type is fixed at 0 and only the instruction code can be set; it is an int padded to
    /// two positions, so 5 becomes 05.
    /// </summary>
    [ValorNumerico(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 16, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public int TipoMovimento { get; } = 0;

    [ValorNumerico(Indice = 7, PosicaoInicial = 16, PosicaoFinal = 18, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public int CodigoInstrucaoMovimento { get; set; }

    /// <summary>
    /// Defaults to "0" and is padded on the left with '0' across 44 positions, so a line with no
    /// barcode set carries 44 zeros, and a 44-digit barcode fills the field exactly.
    /// </summary>
    [ValorTexto(Indice = 8, PosicaoInicial = 18, PosicaoFinal = 62, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public string CodigoBarras { get; set; } = "0";

    [ValorTexto(Indice = 9, PosicaoInicial = 62, PosicaoFinal = 92, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
    public string NomeBeneficiario { get; set; }

    /// <summary>
    /// The due date and the title amount are strings that the caller formats; they are only
    /// zero-filled on the left when short.
    /// </summary>
    [ValorTexto(Indice = 10, PosicaoInicial = 92, PosicaoFinal = 100, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public string DataVencimento { get; set; }

    [ValorTexto(Indice = 11, PosicaoInicial = 100, PosicaoFinal = 115, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public string ValorTitulo { get; set; }

    /// <summary>
    /// ValorDesconto and ValorMora are get-only with no initializer, so both are always written as
    /// fifteen zeros.
    /// </summary>
    [ValorNumerico(Indice = 12, PosicaoInicial = 115, PosicaoFinal = 130, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public int ValorDesconto { get; }

    [ValorNumerico(Indice = 13, PosicaoInicial = 130, PosicaoFinal = 145, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public int ValorMora { get; }

    [ValorTexto(Indice = 14, PosicaoInicial = 145, PosicaoFinal = 153, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public string DataPagamento { get; set; }

    [ValorTexto(Indice = 15, PosicaoInicial = 153, PosicaoFinal = 168, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public string ValorPagamento { get; set; }

    /// <summary>
    /// Always 0, so it is written as fifteen zeros.
    /// </summary>
    [ValorNumerico(Indice = 16, PosicaoInicial = 168, PosicaoFinal = 183, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public int QuantidadeMoeda { get; }

    [ValorTexto(Indice = 17, PosicaoInicial = 183, PosicaoFinal = 203, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
    public string NumeroDocumentoEmpresa { get; set; }

    /// <summary>
    /// Twenty spaces fill this range exactly; CnabFebraban and CodigoOcorrencia below likewise hold
    /// exactly six and ten spaces.
    /// </summary>
    [ValorTexto(Indice = 18, PosicaoInicial = 203, PosicaoFinal = 223, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
    public string NumeroDocumentoBanco { get; } = new(' ', 20);

    /// <summary>
    /// A constant two-character currency code that fills its range without padding.
    /// </summary>
    [ValorTexto(Indice = 19, PosicaoInicial = 223, PosicaoFinal = 225, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
    public string CodigoMoeda { get; } = "09";

    [ValorTexto(Indice = 20, PosicaoInicial = 225, PosicaoFinal = 231, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
    public string CnabFebraban { get; } = new(' ', 6);

    [ValorTexto(Indice = 21, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
    public string CodigoOcorrencia { get; } = new(' ', 10);

    /// <summary>
    /// Takes no arguments, so every value comes from an initializer or a setter.
    /// </summary>
    public SegmentoJ() : base("", false, false) { }
}
