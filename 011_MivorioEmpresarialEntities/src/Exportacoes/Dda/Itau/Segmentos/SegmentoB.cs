/*
 * Holds only the first 15 positions, shared by the segment B lines, with "B" as the letter.
 * SegmentoBComum and SegmentoBPix inherit these and declare positions 15 to 241, with Indice
 * starting at 6.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Itau.Segmentos
{
    public class SegmentoB : ConteudoLinha
    {
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public int CodigoBanco { get; } = 341;

        [ValorTexto(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int LoteServico { get; set; }

        [ValorTexto(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9)]
        public int TipoRegistro { get; } = 3;

        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroRegistro { get; set; }

        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15)]
        public string Segmento { get; } = "B";

        /// <summary>
        /// Both subclasses reach this constructor through base(), so the base arguments are given
        /// only here.
        /// </summary>
        public SegmentoB()
            : base("", false, false)
        {
        }
    }
}
