/*
 * Lays out positions 1 to 111 of a fixed-width detail line with segment letter "N", using indices
 * 1 to 12. SegmentoN1, SegmentoN2 and SegmentoN3 take up the line again at index 13 and position
 * 111. The caller sets the sequence number, movement code, its own reference number, company name,
 * payment date and amount.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Bradesco.Segmentos
{
    public class SegmentoN : ConteudoLinha
    {
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "237";

        /// <summary>
        /// Fixed at 1, the same as in SegmentoJ52.
        /// </summary>
        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int LoteServico { get; } = 1;

        /// <summary>
        /// No padding is given, so the single digit 3 fills its one position.
        /// </summary>
        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9)]
        public int TipoRegistro { get; } = 3;

        [ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int SequencialRegistroLote { get; set; }

        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15)]
        public string CodigoSegmento { get; } = "N";

        [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 16)]
        public string TipoMovimento { get; } = "0";

        [ValorTexto(Indice = 7, PosicaoInicial = 16, PosicaoFinal = 18, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoMovimento { get; set; }

        /// <summary>
        /// Twenty positions from 18 to 38, filled with zeros on the left.
        /// </summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 18, PosicaoFinal = 38, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string SeuNumero { get; set; }

        /// <summary>
        /// Fixed to twenty spaces, which fill positions 38 to 58 before the zero padding ever
        /// applies.
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 38, PosicaoFinal = 58, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroDocumentoBanco { get; } = new string(' ', 20);

        [ValorTexto(Indice = 10, PosicaoInicial = 58, PosicaoFinal = 88, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeEmpresa { get; set; }

        /// <summary>
        /// A string over eight positions, so the caller formats the date itself.
        /// </summary>
        [ValorTexto(Indice = 11, PosicaoInicial = 88, PosicaoFinal = 96, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DataPagamento { get; set; }

        /// <summary>
        /// A string over fifteen positions padded with zeros, so the amount arrives already
        /// formatted, with no decimal conversion here.
        /// </summary>
        [ValorTexto(Indice = 12, PosicaoInicial = 96, PosicaoFinal = 111, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorPagmaneto { get; set; }
    }
}
