/*
 * Lays out a tax block that keeps the spans of DadosTributoDarf for 18–47 and 64–196 but divides
 * the 47–64 range, which DadosTributoDarf gives to Referencia, into ReceitaBruta, Percentual and a
 * Filler. Spans stay contiguous and Indice runs 1 to 16 in declaration order, so inserting a field
 * means shifting both the positions and the indices after it. Tributo defaults to 3 and remains
 * settable.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Itau.Segmentos.DadosTributoSegmentoN
{
    public class DadosTributoDarfSimples : ConteudoLinha
    {
        [ValorTexto(Indice = 1, PosicaoInicial = 18, PosicaoFinal = 20, LadoPad = LadoPad.Esquerdo, CaracterPad = '0')]
        public int Tributo { get; set; } = 3;

        [ValorTexto(Indice = 2, PosicaoInicial = 20, PosicaoFinal = 24)]
        public string CodigoReceita
        {
            get;
            set;
        }

        [ValorTexto(Indice = 3, PosicaoInicial = 24, PosicaoFinal = 25)]
        public string TipoInscricao
        {
            get;
            set;
        }

        [ValorTexto(Indice = 4, PosicaoInicial = 25, PosicaoFinal = 39, LadoPad = LadoPad.Esquerdo, CaracterPad = '0')]
        public string NumeroInscricao
        {
            get;
            set;
        }

        [ValorTexto(Indice = 5, PosicaoInicial = 39, PosicaoFinal = 47)]
        public string Periodo
        {
            get;
            set;
        }

        /// <summary>
        /// ReceitaBruta spans 47–56 and Percentual spans 56–60, and both are zero-padded on the
        /// left.
        /// </summary>
        [ValorTexto(Indice = 6, PosicaoInicial = 47, PosicaoFinal = 56, LadoPad = LadoPad.Esquerdo, CaracterPad = '0')]
        public string ReceitaBruta
        {
            get;
            set;
        }

        [ValorTexto(Indice = 7, PosicaoInicial = 56, PosicaoFinal = 60, LadoPad = LadoPad.Esquerdo, CaracterPad = '0')]
        public string Percentual
        {
            get;
            set;
        }

        /// <summary>
        /// Has no setter and no initializer; it reserves 60–64 so that ValorPrincipal starts at 64,
        /// the same column as in DadosTributoDarf.
        /// </summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 60, PosicaoFinal = 64)]
        public string Filler { get; }

        /// <summary>
        /// From ValorPrincipal through DataPagamento the spans match DadosTributoDarf one for one,
        /// from 64 to 136.
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 64, PosicaoFinal = 78)]
        public string ValorPrincipal
        {
            get;
            set;
        }

        [ValorTexto(Indice = 10, PosicaoInicial = 78, PosicaoFinal = 92)]
        public string Multa
        {
            get;
            set;
        }

        [ValorTexto(Indice = 11, PosicaoInicial = 92, PosicaoFinal = 106)]
        public string ValorJurosEncargos
        {
            get;
            set;
        }

        [ValorTexto(Indice = 12, PosicaoInicial = 106, PosicaoFinal = 120)]
        public string ValorTotal
        {
            get;
            set;
        }

        [ValorTexto(Indice = 13, PosicaoInicial = 120, PosicaoFinal = 128)]
        public string DataVencimento
        {
            get;
            set;
        }

        [ValorTexto(Indice = 14, PosicaoInicial = 128, PosicaoFinal = 136)]
        public string DataPagamento
        {
            get;
            set;
        }

        /// <summary>
        /// Holds a single space although its span runs from 136 to 166; left padding with spaces
        /// fills the remainder.
        /// </summary>
        [ValorTexto(Indice = 15, PosicaoInicial = 136, PosicaoFinal = 166, LadoPad = LadoPad.Esquerdo, CaracterPad = ' ')]
        public string Filler2 { get; } = new string(' ', 1);

        /// <summary>
        /// Right padding is declared without a CaracterPad, whereas DadosTributoDarf names ' ' for
        /// its Contribuinte.
        /// </summary>
        [ValorTexto(Indice = 16, PosicaoInicial = 166, PosicaoFinal = 196, LadoPad = LadoPad.Direita)]
        public string Contribuinte
        {
            get;
            set;
        }

        /// <summary>
        /// Makes the same base call as the other segment and tax-block classes here.
        /// </summary>
        public DadosTributoDarfSimples() : base("", false, false)
        {
        }
    }
}
