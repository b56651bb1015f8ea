/*
 * Defines a PIX form of the segment B line. It shares segment B's leading fields and address
 * block, but in place of the due date and amount area it has a TipoPix code and a PIX key that
 * spans positions 128 to 226. Layout and padding come from the ValorTexto and ValorNumerico
 * attributes, which are read by ConteudoLinha.
 */
namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Bradesco.Segmentos;

using GeradorArquivoTexto;

public class SegmentoBPix : ConteudoLinha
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
    public string CodigoSegmentoRegistroDetalhe { get; } = "B";

    /// <summary>
    /// Two positions padded on the left with '0', so a type of 1 is written as 01.
    /// </summary>
    [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 17, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public string TipoPix { get; set; }

    [ValorNumerico(Indice = 7, PosicaoInicial = 18, PosicaoFinal = 19, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public int TipoInscricao { get; set; }

    /// <summary>
    /// Padded on the right with spaces, unlike SegmentoB's zero-filled NumeroInscricao, so an
    /// 11-digit number is followed by three blanks.
    /// </summary>
    [ValorTexto(Indice = 8, PosicaoInicial = 19, PosicaoFinal = 33, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
    public string NumeroInscricao { get; set; }

    [ValorTexto(Indice = 9, PosicaoInicial = 33, PosicaoFinal = 63, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
    public string Logradouro { get; set; }

    [ValorNumerico(Indice = 10, PosicaoInicial = 63, PosicaoFinal = 68, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public int Numero { get; set; }

    [ValorTexto(Indice = 11, PosicaoInicial = 68, PosicaoFinal = 83, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
    public string Complemento { get; set; }

    [ValorTexto(Indice = 12, PosicaoInicial = 83, PosicaoFinal = 98, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
    public string Bairro { get; set; }

    [ValorTexto(Indice = 13, PosicaoInicial = 98, PosicaoFinal = 118, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
    public string Cidade { get; set; }

    [ValorTexto(Indice = 14, PosicaoInicial = 118, PosicaoFinal = 123, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
    public string Cep { get; set; }

    [ValorTexto(Indice = 15, PosicaoInicial = 123, PosicaoFinal = 126, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
    public string ComplementoCep { get; set; }

    [ValorTexto(Indice = 16, PosicaoInicial = 126, PosicaoFinal = 128, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
    public string Estado { get; set; }

    /// <summary>
    /// The PIX key takes 99 positions, and a shorter key is left-aligned with trailing spaces.
    /// </summary>
    [ValorTexto(Indice = 17, PosicaoInicial = 128, PosicaoFinal = 227, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
    public string ChavePix { get; set; }

    /// <summary>
    /// Declared after ChavePix, but its range covers the single position 17 left free between
    /// TipoPix and TipoInscricao.
    /// </summary>
    [ValorTexto(Indice = 6, PosicaoInicial = 17, PosicaoFinal = 18, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
    public string Cnab { get; } = new(' ', 1);

    /// <summary>
    /// CodigoSIAPE and CodigoISPB have no setter or initializer, so they are always 0 and come out
    /// as six and eight zeros.
    /// </summary>
    [ValorNumerico(Indice = 25, PosicaoInicial = 227, PosicaoFinal = 233, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public int CodigoSIAPE { get; }

    [ValorNumerico(Indice = 26, PosicaoInicial = 233, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public int CodigoISPB { get; }

    public SegmentoBPix() : base("", false, false) { }
}
