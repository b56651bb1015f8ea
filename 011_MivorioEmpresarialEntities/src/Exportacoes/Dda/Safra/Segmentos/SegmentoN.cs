/*
 * Lays out columns 1 up to 111 of an N detail line, using the same attribute scheme as the other
 * segments, with segment code N. Unlike them it ends at 111, which is where SegmentoN1 and
 * SegmentoN2 begin with Indice 13. The caller sets the sequence number, movement code, SeuNumero,
 * company name, payment date and payment value.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Safra.Segmentos
{
    public class SegmentoN : ConteudoLinha
    {
        public SegmentoN() : base("", false, false)
        {
        }

        /// <summary>
        /// No padding is given, and the literal 422 already spans the three columns 1 to 4.
        /// </summary>
        [ValorTexto(
            Indice = 1,
            PosicaoInicial = 1,
            PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "422";

        [ValorNumerico(
            Indice = 2,
            PosicaoInicial = 4,
            PosicaoFinal = 8,
            LadoPad = LadoPad.Esquerda,
            CaracterPad = '0')]
        public int LoteServico { get; } = 1;

        [ValorNumerico(
            Indice = 3,
            PosicaoInicial = 8,
            PosicaoFinal = 9)]
        public int TipoRegistro { get; } = 3;
        
        [ValorNumerico(
            Indice = 4,
            PosicaoInicial = 9,
            PosicaoFinal = 14,
            LadoPad = LadoPad.Esquerda,
            CaracterPad = '0')]
        public int SequencialRegistroLote { get; set; }
        
        [ValorTexto(
            Indice = 5,
            PosicaoInicial = 14,
            PosicaoFinal = 15)]
        public string CodigoSegmento { get; } = "N";
        
        /// <summary>
        /// Fixed movement type 0, one column.
        /// </summary>
        [ValorTexto(
            Indice = 6,
            PosicaoInicial = 15,
            PosicaoFinal = 16)]
        public string TipoMovimento { get; } = "0";

        /// <summary>
        /// Two-character code zero-filled on the left, so 7 becomes 07.
        /// </summary>
        [ValorTexto(
           Indice = 7,
           PosicaoInicial = 16,
           PosicaoFinal = 18,
           LadoPad = LadoPad.Esquerda,
           CaracterPad = '0')]
        public string CodigoMovimento { get; set; }
        
        /// <summary>
        /// Twenty columns, zero-filled on the left.
        /// </summary>
        [ValorTexto(
            Indice = 8,
            PosicaoInicial = 18,
            PosicaoFinal = 38,
            LadoPad = LadoPad.Esquerda,
            CaracterPad = '0')]
        public string SeuNumero { get; set; }

        /// <summary>
        /// Twenty spaces fill the 20-column span exactly, so the zero pad adds nothing.
        /// </summary>
        [ValorTexto(
            Indice = 9,
            PosicaoInicial = 38,
            PosicaoFinal = 58,
            LadoPad = LadoPad.Esquerda,
            CaracterPad = '0')]
        public string NumeroDocumentoBanco { get; } = new string(' ',20);

        [ValorTexto(
            Indice = 10,
            PosicaoInicial = 58,
            PosicaoFinal = 88,
            LadoPad = LadoPad.Direita,
            CaracterPad = ' ')]
        public string NomeEmpresa { get; set; }

        [ValorTexto(
        Indice = 11,
        PosicaoInicial = 88,
        PosicaoFinal = 96,
        LadoPad = LadoPad.Esquerda,
        CaracterPad = '0')]
        public string DataPagamento { get; set; }
        
        /// <summary>
        /// The last field, ending at 111: the value as text, zero-filled over 15 columns.
        /// </summary>
        [ValorTexto(
            Indice = 12,
            PosicaoInicial = 96,
            PosicaoFinal = 111,
            LadoPad = LadoPad.Esquerda,
            CaracterPad = '0')]
        public string ValorPagmaneto { get; set; }
    }
}
