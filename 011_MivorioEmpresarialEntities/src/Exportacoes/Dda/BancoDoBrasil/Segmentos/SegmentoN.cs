/*
 * Maps the leading part of an N segment line, from position 1 to 111, onto properties whose
 * attributes give order, span and padding. Its last field ends at 111 with Indice 12, which is
 * where SegmentoN1, SegmentoN2 and SegmentoN3 begin their fields at Indice 13.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.BancoDoBrasil.Segmentos
{
    public class SegmentoN : ConteudoLinha
    {
        /// <summary>
        /// Has no padding settings, and the bank digits are given directly as the text "001" rather
        /// than as an int.
        /// </summary>
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "001";
        [ValorNumerico(Indice = 2, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 8, PosicaoInicial = 4)]
        public int LoteServico { get; set; }
        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9)]
        public int TipoRegistro { get; } = 3;
        [ValorNumerico(Indice = 4, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 14, PosicaoInicial = 9)]
        public int SequencialRegistroLote { get; set; }
        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15)]
        public string CodigoSegmento { get; } = "N";
        /// <summary>
        /// Fixed at the text "0", while the movement code that follows stays settable.
        /// </summary>
        [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 16)]
        public string TipoMovimento { get; } = "0";
        [ValorTexto(Indice = 7, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 18, PosicaoInicial = 16)]
        public string CodigoMovimento { get; set; }
        [ValorTexto(Indice = 8, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 38, PosicaoInicial = 18)]
        public string SeuNumero { get; set; }
        /// <summary>
        /// Get-only and initialized to 20 spaces, so it never holds anything else over the 38 to 58
        /// span.
        /// </summary>
        [ValorTexto(Indice = 9, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 58, PosicaoInicial = 38)]
        public string NumeroDocumentoBanco { get; } = new string(' ', 20);
        [ValorTexto(Indice = 10, LadoPad = LadoPad.Right, CaracterPad = ' ', PosicaoFinal = 88, PosicaoInicial = 58)]
        public string NomeEmpresa { get; set; }
        /// <summary>
        /// The date takes eight positions (88 to 96) and is a string. The caller formats it, since
        /// the class does no conversion.
        /// </summary>
        [ValorTexto(Indice = 11, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 96, PosicaoInicial = 88)]
        public string DataPagamento { get; set; }
        /// <summary>
        /// The amount is a 15-position string (96 to 111), zero-padded on the left, and it must be
        /// supplied already formatted.
        /// </summary>
        [ValorTexto(Indice = 12, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 111, PosicaoInicial = 96)]
        public string ValorPagmaneto { get; set; }

        public SegmentoN() : base(@"", false, false)
        {
        }
    }
}
