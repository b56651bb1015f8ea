/*
 * Holds the five leading fields, positions 1 to 15, shared by the "B" detail lines. SegmentoBComum
 * and SegmentoBPix inherit them and append their own fields from Indice 6 and position 15 onward,
 * and their constructors chain through this one.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Santander.Segmentos
{
    public class SegmentoB : ConteudoLinha
    {
        #region Constructors

        public SegmentoB()
            : base("", false, false) { }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Stored as the int 33, and the three-character zero padding writes it as "033", matching
        /// the string used by SegmentoA.
        /// </summary>
        [ValorNumerico(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroBanco { get; } = 33;

        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroLote { get; set; }

        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroRegistro { get; } = 3;

        [ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroSequencialRegistroLote { get; set; }

        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoSegmentoRegistroDetalhe { get; } = "B";

        #endregion Properties
    }
}
