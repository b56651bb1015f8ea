/*
 * Holds the columns that every J-type detail line shares. Columns 1–14 carry a fixed bank code,
 * lot 1, record type 3 and the segment letter J, and only the in-lot sequence number is settable.
 * Subclasses continue from column 15 and Indice 6.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicoob.SegementoJJ52
{
    public class SegmentoDetalhes : ConteudoLinha
    {
        public const char Zero = '0';

        /// <summary>
        /// End positions are exclusive: 1 to 4 spans three columns, and the next field begins at 4.
        /// </summary>
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "756";

        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public int NumeroLote { get; } = 1;

        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public int TipoRegistro { get; } = 3;

        /// <summary>
        /// Five zero-padded columns, so the sequence can reach 99999; the caller numbers each line
        /// within the lot.
        /// </summary>
        [ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public int NumeroSequenciaRegistroLote { get; set; }

        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15, CaracterPad = ' ', LadoPad = LadoPad.ESQUERDO)]
        public string CodigoSegmentoRegistroDetalhe { get; } = "J";

        public SegmentoDetalhes() : base(string.Empty, false, false)
        {
            
        }
    }
}
