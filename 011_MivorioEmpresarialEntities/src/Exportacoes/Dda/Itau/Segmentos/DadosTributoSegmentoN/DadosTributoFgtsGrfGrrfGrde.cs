/*
 * Lays out the tax block whose Tributo is 11 and get-only, spanning 18 to 196 contiguously with
 * Indice 1 to 12 in declaration order. After the Tributo, Receita, TipoInscricaoContribuinte and
 * NumeroInscricao prefix (18–39), it carries CodigoBarras, Identificador, Lacre and DigitoLacre,
 * then the taxpayer name, payment date and value. Unlike the other blocks, the name ends at 144
 * and the final 166–196 span is filler.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Itau.Segmentos.DadosTributoSegmentoN
{
    public class DadosTributoFgtsGrfGrrfGrde : ConteudoLinha
    {
        [ValorTexto(Indice = 1, PosicaoInicial = 18, PosicaoFinal = 20, LadoPad = LadoPad.Esquerdo, CaracterPad = '0')]
        public int Tributo { get; } = 11;

        [ValorTexto(Indice = 2, PosicaoInicial = 20, PosicaoFinal = 24)]
        public string Receita
        {
            get;
            set;
        }

        [ValorTexto(Indice = 3, PosicaoInicial = 24, PosicaoFinal = 25)]
        public string TipoInscricaoContribuinte
        {
            get;
            set;
        }

        [ValorTexto(Indice = 4, PosicaoInicial = 25, PosicaoFinal = 39)]
        public string NumeroInscricao
        {
            get;
            set;
        }

        /// <summary>
        /// Takes 48 positions (39–87), the same width as SegmentoO.CodigoBarras at 18–66.
        /// </summary>
        [ValorTexto(Indice = 5, PosicaoInicial = 39, PosicaoFinal = 87)]
        public string CodigoBarras
        {
            get;
            set;
        }

        [ValorTexto(Indice = 6, PosicaoInicial = 87, PosicaoFinal = 103)]
        public string Identificador
        {
            get;
            set;
        }
        [ValorTexto(Indice = 7, PosicaoInicial = 103, PosicaoFinal = 112)]
        public string Lacre
        {
            get;
            set;
        }

        [ValorTexto(Indice = 8, PosicaoInicial = 112, PosicaoFinal = 114)]
        public string DigitoLacre
        {
            get;
            set;
        }

        /// <summary>
        /// Right-padded over 114–144, with no CaracterPad given.
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 114, PosicaoFinal = 144, LadoPad = LadoPad.Direita)]
        public string NomeContribuinte
        {
            get;
            set;
        }

        [ValorTexto(Indice = 10, PosicaoInicial = 144, PosicaoFinal = 152)]
        public string DataPagamento
        {
            get;
            set;
        }

        [ValorTexto(Indice = 11, PosicaoInicial = 152, PosicaoFinal = 166)]
        public string ValorPagamento
        {
            get;
            set;
        }

        /// <summary>
        /// Holds one space in the 166–196 span that DadosTributoDarf, DadosTributoGPS and
        /// DadosTributoGareSpIcms use for Contribuinte.
        /// </summary>
        [ValorTexto(Indice = 12, PosicaoInicial = 166, PosicaoFinal = 196, LadoPad = LadoPad.Esquerdo, CaracterPad = ' ')]
        public string Filler { get; } = new string(' ', 1);

        public DadosTributoFgtsGrfGrrfGrde() : base("", false, false)
        {
        }
    }
}
