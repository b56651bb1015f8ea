/*
 * Defines the fixed-width segment B detail line for bank code 237. It carries the registration
 * number, the address, the due date and the document value of a payment. Its first five fields use
 * the same ranges as SegmentoA, and the line ends at position 241. Every amount field except
 * ValorDocumento is get-only and stays zero.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Bradesco.Segmentos;

public class SegmentoB : ConteudoLinha
{
    /// <summary>
    /// An int here but a string in SegmentoA; with left zero padding both forms put 237 in the
    /// first three positions.
    /// </summary>
    [ValorNumerico(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public int NumeroBanco { get; } = 237;

    [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public int NumeroLote { get; } = 1;

    /// <summary>
    /// A constant 3 in position 8, the same slot and value as TipoRegistro in SegmentoA.
    /// </summary>
    [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public int NumeroRegistro { get; } = 3;

    [ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public int NumeroSequencialRegistroLote { get; set; }

    [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
    public string CodigoSegmentoRegistroDetalhe { get; } = "B";

    /// <summary>
    /// Three spaces that exactly fill the range between the segment code and TipoInscricao.
    /// </summary>
    [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 18, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
    public string Cnab { get; } = new(' ', 3);

    [ValorNumerico(Indice = 7, PosicaoInicial = 18, PosicaoFinal = 19, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public int TipoInscricao { get; set; }

    /// <summary>
    /// A string padded on the left with '0' across 14 positions, so an 11-digit number gets three
    /// leading zeros.
    /// </summary>
    [ValorTexto(Indice = 8, PosicaoInicial = 19, PosicaoFinal = 33, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public string NumeroInscricao { get; set; }

    [ValorTexto(Indice = 9, PosicaoInicial = 33, PosicaoFinal = 63, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
    public string Logradouro { get; set; }

    /// <summary>
    /// The street number is an int, so if it is never set it is written as 00000.
    /// </summary>
    [ValorNumerico(Indice = 10, PosicaoInicial = 63, PosicaoFinal = 68, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public int Numero { get; set; }

    [ValorTexto(Indice = 11, PosicaoInicial = 68, PosicaoFinal = 83, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
    public string Complemento { get; set; }

    [ValorTexto(Indice = 12, PosicaoInicial = 83, PosicaoFinal = 98, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
    public string Bairro { get; set; }

    [ValorTexto(Indice = 13, PosicaoInicial = 98, PosicaoFinal = 118, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
    public string Cidade { get; set; }

    /// <summary>
    /// Cep and ComplementoCep split the postal code into five and three positions, both padded on
    /// the right with spaces.
    /// </summary>
    [ValorTexto(Indice = 14, PosicaoInicial = 118, PosicaoFinal = 123, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
    public string Cep { get; set; }

    [ValorTexto(Indice = 15, PosicaoInicial = 123, PosicaoFinal = 126, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
    public string ComplementoCep { get; set; }

    [ValorTexto(Indice = 16, PosicaoInicial = 126, PosicaoFinal = 128, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
    public string Estado { get; set; }

    /// <summary>
    /// Padded with spaces rather than zeros, unlike ValorDocumento, so a short date string is
    /// preceded by blanks.
    /// </summary>
    [ValorTexto(Indice = 17, PosicaoInicial = 128, PosicaoFinal = 136, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
    public string Vencimento { get; set; }
    
    [ValorTexto(Indice = 18, PosicaoInicial = 136, PosicaoFinal = 151, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public string ValorDocumento { get; set; }

    /// <summary>
    /// Abatimento, Desconto, Mora and Multa have no setter or initializer, so each is 0 and is
    /// written as fifteen zeros.
    /// </summary>
    [ValorNumerico(Indice = 19, PosicaoInicial = 151, PosicaoFinal = 166, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public int Abatimento { get; }

    [ValorNumerico(Indice = 20, PosicaoInicial = 166, PosicaoFinal = 181, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public int Desconto { get; }

    [ValorNumerico(Indice = 21, PosicaoInicial = 181, PosicaoFinal = 196, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public int Mora { get; }

    [ValorNumerico(Indice = 22, PosicaoInicial = 196, PosicaoFinal = 211, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public int Multa { get; }

    [ValorTexto(Indice = 23, PosicaoInicial = 211, PosicaoFinal = 226, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
    public string CodigoDocumento { get; set; }

    /// <summary>
    /// Aviso, CodigoSIAPE and CodigoISPB are always 0 as well, and they zero-fill the line up to
    /// its last position.
    /// </summary>
    [ValorNumerico(Indice = 24, PosicaoInicial = 226, PosicaoFinal = 227, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public int Aviso { get; }

    [ValorNumerico(Indice = 25, PosicaoInicial = 227, PosicaoFinal = 233, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public int CodigoSIAPE { get; }
    
    [ValorNumerico(Indice = 26, PosicaoInicial = 233, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
    public int CodigoISPB { get; }

    /// <summary>
    /// Takes no arguments, so every value comes from an initializer or a setter.
    /// </summary>
    public SegmentoB() : base("", false, false) { }
}
