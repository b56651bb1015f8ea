/*
 * Defines the fixed-width segment A detail line for bank code 237 in a 240-position layout. Each
 * property carries a ValorTexto or ValorNumerico attribute that gives its order, its position
 * range and how it is padded, and the base ConteudoLinha type from GeradorArquivoTexto reads those
 * attributes. The ranges run edge to edge from 1 to 241, each ending where the next begins.
 * Get-only properties are constants or always zero, while the settable ones must be filled by the
 * caller before the line is produced.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Bradesco.Segmentos;

public class SegmentoA : ConteudoLinha
{
    [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
    public string NumeroBanco { get; } = "237";

    /// <summary>
    /// Fixed at lote 1, and with four positions padded on the left with '0' it comes out as 0001.
    /// </summary>
    [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public int NumeroLote { get; } = 1;

    [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public int TipoRegistro { get; } = 3;

    /// <summary>
    /// Sequence of this record inside the lote, set by the caller, and five positions wide, so 12
    /// becomes 00012; it sits where the other segments put NumeroSequencialRegistroLote.
    /// </summary>
    [ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public int NumeroRegistro { get; set; }

    [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
    public string Segmento { get; } = "A";

    /// <summary>
    /// TipoMovimento and CodigoInstrucaoMovimento are strings here, not ints as in SegmentoJ, so
    /// the caller's text is written as given and zero-filled on the left only when it is short.
    /// </summary>
    [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 16, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public string TipoMovimento { get; set; }

    [ValorTexto(Indice = 7, PosicaoInicial = 16, PosicaoFinal = 18, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public string CodigoInstrucaoMovimento { get; set; }

    [ValorNumerico(Indice = 8, PosicaoInicial = 18, PosicaoFinal = 21, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public int CodigoCamaraCentralizadora { get; set; }

    [ValorTexto(Indice = 9, PosicaoInicial = 21, PosicaoFinal = 24, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public string CodigoBancoFavorecido { get; set; }

    /// <summary>
    /// Agency and account values are kept as strings padded on the left with '0', so agency 1234
    /// becomes 01234 in its five positions and leading zeros in the caller's value are kept.
    /// </summary>
    [ValorTexto(Indice = 10, PosicaoInicial = 24, PosicaoFinal = 29, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public string CodigoAgencia { get; set; }

    [ValorTexto(Indice = 11, PosicaoInicial = 29, PosicaoFinal = 30, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public string CodigoDigitoAgencia { get; set; }

    [ValorTexto(Indice = 12, PosicaoInicial = 30, PosicaoFinal = 42, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public string NumeroContaCorrente { get; set; }

    [ValorTexto(Indice = 13, PosicaoInicial = 42, PosicaoFinal = 43, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public string NumeroDigitoContaCorrente { get; set; }

    [ValorTexto(Indice = 14, PosicaoInicial = 43, PosicaoFinal = 44, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public string NumeroDigitoContaAgenciaConta { get; set; }

    /// <summary>
    /// Names and references are padded on the right with spaces, so the text stays left-aligned
    /// with trailing blanks.
    /// </summary>
    [ValorTexto(Indice = 15, PosicaoInicial = 44, PosicaoFinal = 74, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
    public string NomeFavorecido { get; set; }

    [ValorTexto(Indice = 16, PosicaoInicial = 74, PosicaoFinal = 94, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
    public string SeuNumero { get; set; }

    /// <summary>
    /// The date is a plain string, and no date formatting happens here, so the caller must supply
    /// the eight characters in the order the layout expects.
    /// </summary>
    [ValorTexto(Indice = 17, PosicaoInicial = 94, PosicaoFinal = 102, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public string DataPagamento { get; set; }

    /// <summary>
    /// BRL fills its three positions exactly, so no padding applies.
    /// </summary>
    [ValorTexto(Indice = 18, PosicaoInicial = 102, PosicaoFinal = 105, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
    public string TipoMoeda { get; } = "BRL";
    
    [ValorTexto(Indice = 19, PosicaoInicial = 105, PosicaoFinal = 120, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public string QuantidadeMoeda { get; set; }

    /// <summary>
    /// Amounts are strings, so the caller must pass digits that are already formatted, for example
    /// 15050 becomes 000000000015050 over fifteen positions.
    /// </summary>
    [ValorTexto(Indice = 20, PosicaoInicial = 120, PosicaoFinal = 135, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public string ValorPagamento { get; set; }

    [ValorTexto(Indice = 21, PosicaoInicial = 135, PosicaoFinal = 155, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
    public string NossoNumero { get; set; }

    /// <summary>
    /// DataReal and ValorReal have no setter and no initializer, so they are always 0 and come out
    /// as eight and fifteen zeros.
    /// </summary>
    [ValorNumerico(Indice = 22, PosicaoInicial = 155, PosicaoFinal = 163, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public int DataReal { get; }

    [ValorNumerico(Indice = 23, PosicaoInicial = 163, PosicaoFinal = 178, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public int ValorReal { get; }

    [ValorTexto(Indice = 24, PosicaoInicial = 178, PosicaoFinal = 218, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
    public string Informacoes2 { get; set; }

    [ValorTexto(Indice = 25, PosicaoInicial = 218, PosicaoFinal = 220, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
    public string ComplementoTpoServico { get; set; }

    [ValorTexto(Indice = 26, PosicaoInicial = 220, PosicaoFinal = 225, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
    public string CodigoFinalidadeTed { get; set; }

    [ValorTexto(Indice = 27, PosicaoInicial = 225, PosicaoFinal = 227, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
    public string CodigoFinalidadeComplementar { get; set; }

    /// <summary>
    /// Holds one space across three positions, and the left space padding fills the rest, so the
    /// field is three blanks; Ocorrencias works the same way across ten positions.
    /// </summary>
    [ValorTexto(Indice = 28, PosicaoInicial = 227, PosicaoFinal = 230, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
    public string UsoExclusivoSicredi { get; } = new(' ', 1);

    [ValorTexto(Indice = 29, PosicaoInicial = 230, PosicaoFinal = 231, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public string Aviso { get; set; }

    [ValorTexto(Indice = 30, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
    public string Ocorrencias { get; } = new(' ', 1);

    /// <summary>
    /// Takes no arguments, so every value comes from an initializer or from a setter called after
    /// construction.
    /// </summary>
    public SegmentoA() : base("", false, false) { }
}
