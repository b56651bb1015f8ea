/*
 * Describes the third variant of the 120-column tax block. It has the same first five fields as
 * the plain variant, then accumulated gross revenue and its percentage ahead of principal, fine
 * and interest. It has no reference number and no due date. As a result its amounts start five
 * columns later than the plain variant's, and its filler is 21 columns wide.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicoob
{
    public class SegmentoNDarfSimples : ConteudoLinha
    {
        public SegmentoNDarfSimples() : base(string.Empty, false, false)
        {
        }

        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 7, CaracterPad = ' ', LadoPad = LadoPad.DIREITO)]
        public string CodigoReceitaTributo { get; set; }

        [ValorNumerico(Indice = 2, PosicaoInicial = 7, PosicaoFinal = 9, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public int TipoIdentificacaoContribuinte { get; set; }

        [ValorTexto(Indice = 3, PosicaoInicial = 9, PosicaoFinal = 23, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string IdentificacaoContribuinte { get; set; }

        [ValorTexto(Indice = 4, PosicaoInicial = 23, PosicaoFinal = 25, CaracterPad = ' ', LadoPad = LadoPad.DIREITO)]
        public string CodigoIdentificacaoTributo { get; set; }

        [ValorTexto(Indice = 5, PosicaoInicial = 25, PosicaoFinal = 33, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string PeriodoApuracao { get; set; }

        /// <summary>
        /// Fifteen columns, like the other amounts, left-padded with zeros.
        /// </summary>
        [ValorTexto(Indice = 6, PosicaoInicial = 33, PosicaoFinal = 48, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string ValorReceitaBrutaAcumulada { get; set; }

        /// <summary>
        /// Seven columns for the percentage, left-padded with zeros like the amounts.
        /// </summary>
        [ValorTexto(Indice = 7, PosicaoInicial = 48, PosicaoFinal = 55, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string PercentualReceitaBrutaAcumulada { get; set; }

        /// <summary>
        /// Principal, fine and interest sit at 55, 70 and 85, five columns right of the plain
        /// variant's 50, 65 and 80.
        /// </summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 55, PosicaoFinal = 70, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string ValorPrincipal { get; set; }

        [ValorTexto(Indice = 9, PosicaoInicial = 70, PosicaoFinal = 85, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string ValorMulta { get; set; }

        [ValorTexto(Indice = 10, PosicaoInicial = 85, PosicaoFinal = 100, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string ValorJuros { get; set; }

        /// <summary>
        /// This filler runs to 121, so the span matches the 120 columns of the other two
        /// variants.
        /// </summary>
        [ValorTexto(Indice = 11, PosicaoInicial = 100, PosicaoFinal = 121, CaracterPad = ' ', LadoPad = LadoPad.ESQUERDO)]
        public string UsoExclusivoFebraban { get; set; }
    }
}
