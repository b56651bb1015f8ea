/*
 * Describes one tax block as a fixed-width record whose declared spans run contiguously from 18 to
 * 196, each PosicaoFinal equal to the next PosicaoInicial, the same range SegmentoN declares for
 * DadosTributo. Every property carries its span and an Indice that follows declaration order from
 * 1 to 14, and some also carry a padding side and character. Tributo defaults to 2, while the
 * sibling blocks default to 1, 3, 5 or 11.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Itau.Segmentos.DadosTributoSegmentoN
{
    public class DadosTributoDarf : ConteudoLinha
    {
        /// <summary>
        /// Settable here, as in DadosTributoDarfSimples and DadosTributoGPS, whereas
        /// DadosTributoFgtsGrfGrrfGrde and DadosTributoGareSpIcms make Tributo get-only.
        /// </summary>
        [ValorTexto(Indice = 1, PosicaoInicial = 18, PosicaoFinal = 20, LadoPad = LadoPad.Esquerdo, CaracterPad = '0')]
        public int Tributo { get; set; } = 2;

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

        /// <summary>
        /// Zero-padded on the left over 25–39; the same span and padding appear in
        /// DadosTributoDarfSimples and DadosTributoGareSpIcms.
        /// </summary>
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

        [ValorTexto(Indice = 6, PosicaoInicial = 47, PosicaoFinal = 64)]
        public string Referencia
        {
            get;
            set;
        }

        /// <summary>
        /// ValorPrincipal, Multa, ValorJurosEncargos and ValorTotal take four consecutive
        /// 14-position spans from 64 to 120, each zero-padded on the left.
        /// </summary>
        [ValorTexto(Indice = 7, PosicaoInicial = 64, PosicaoFinal = 78, LadoPad = LadoPad.Esquerdo, CaracterPad = '0')]
        public string ValorPrincipal
        {
            get;
            set;
        }

        [ValorTexto(Indice = 8, PosicaoInicial = 78, PosicaoFinal = 92, LadoPad = LadoPad.Esquerdo, CaracterPad = '0')]
        public string Multa
        {
            get;
            set;
        }

        [ValorTexto(Indice = 9, PosicaoInicial = 92, PosicaoFinal = 106, LadoPad = LadoPad.Esquerdo, CaracterPad = '0')]
        public string ValorJurosEncargos
        {
            get;
            set;
        }

        [ValorTexto(Indice = 10, PosicaoInicial = 106, PosicaoFinal = 120, LadoPad = LadoPad.Esquerdo, CaracterPad = '0')]
        public string ValorTotal
        {
            get;
            set;
        }

        [ValorTexto(Indice = 11, PosicaoInicial = 120, PosicaoFinal = 128)]
        public string DataVencimento
        {
            get;
            set;
        }

        [ValorTexto(Indice = 12, PosicaoInicial = 128, PosicaoFinal = 136)]
        public string DataPagamento
        {
            get;
            set;
        }

        /// <summary>
        /// Has no setter and no initializer; it only reserves 136–166 so that Contribuinte begins
        /// at 166.
        /// </summary>
        [ValorTexto(Indice = 13, PosicaoInicial = 136, PosicaoFinal = 166, LadoPad = LadoPad.Esquerdo, CaracterPad = ' ')]
        public string Filler { get; }

        /// <summary>
        /// Right-padded with spaces to 30 characters.
        /// </summary>
        [ValorTexto(Indice = 14, PosicaoInicial = 166, PosicaoFinal = 196, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Contribuinte
        {
            get;
            set;
        }

        /// <summary>
        /// Passes an empty string and two false flags to ConteudoLinha, the same base call made by
        /// every class in this document.
        /// </summary>
        public DadosTributoDarf() : base("", false, false)
        {
        }
    }
}
