/*
 * Lays out the tax block whose Tributo defaults to 1, contiguous from 18 to 196 with Indice 1 to
 * 12 in declaration order. It has no TipoInscricao or NumeroInscricao fields: CodigoPagamento, a
 * 6-position Competencia and a 14-position Identificador come first, then four amounts,
 * DataArrecadacao, a filler, UsoEmpresa and the taxpayer name at 166–196.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Itau.Segmentos.DadosTributoSegmentoN
{
    public class DadosTributoGPS : ConteudoLinha
    {
        [ValorTexto(Indice = 1, PosicaoInicial = 18, PosicaoFinal = 20, LadoPad = LadoPad.Esquerdo, CaracterPad = '0')]
        public int Tributo { get; set; } = 1;

        /// <summary>
        /// An int rather than a string, with no padding declared for its 20–24 span.
        /// </summary>
        [ValorTexto(Indice = 2, PosicaoInicial = 20, PosicaoFinal = 24)]
        public int CodigoPagamento
        {
            get;
            set;
        }

        [ValorTexto(Indice = 3, PosicaoInicial = 24, PosicaoFinal = 30)]
        public string Competencia
        {
            get;
            set;
        }

        [ValorTexto(Indice = 4, PosicaoInicial = 30, PosicaoFinal = 44)]
        public string Identificador
        {
            get;
            set;
        }

        /// <summary>
        /// ValorTributo, ValorOutrasEntidades, AtualizacaoMonetaria and ValorArrecadado are
        /// consecutive 14-position spans from 44 to 100, all zero-padded on the left.
        /// </summary>
        [ValorTexto(Indice = 5, PosicaoInicial = 44, PosicaoFinal = 58, LadoPad = LadoPad.Esquerdo, CaracterPad = '0')]
        public string ValorTributo
        {
            get;
            set;
        }

        [ValorTexto(Indice = 6, PosicaoInicial = 58, PosicaoFinal = 72, LadoPad = LadoPad.Esquerdo, CaracterPad = '0')]
        public string ValorOutrasEntidades
        {
            get;
            set;
        }

        [ValorTexto(Indice = 7, PosicaoInicial = 72, PosicaoFinal = 86, LadoPad = LadoPad.Esquerdo, CaracterPad = '0')]
        public string AtualizacaoMonetaria
        {
            get;
            set;
        }

        [ValorTexto(Indice = 8, PosicaoInicial = 86, PosicaoFinal = 100, LadoPad = LadoPad.Esquerdo, CaracterPad = '0')]
        public string ValorArrecadado
        {
            get;
            set;
        }

        [ValorTexto(Indice = 9, PosicaoInicial = 100, PosicaoFinal = 108)]
        public string DataArrecadacao
        {
            get;
            set;
        }

        /// <summary>
        /// Holds one space over 108–116, which keeps UsoEmpresa starting at 116.
        /// </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 108, PosicaoFinal = 116, LadoPad = LadoPad.Esquerdo, CaracterPad = ' ')]
        public string Filler { get; } = new string(' ', 1);

        /// <summary>
        /// The widest field in the block, 116–166, with no padding declared.
        /// </summary>
        [ValorTexto(Indice = 11, PosicaoInicial = 116, PosicaoFinal = 166)]
        public string UsoEmpresa
        {
            get;
            set;
        }

        /// <summary>
        /// As in the other tax blocks, the taxpayer name is right-padded with spaces.
        /// </summary>
        [ValorTexto(Indice = 12, PosicaoInicial = 166, PosicaoFinal = 196, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Contribuinte
        {
            get;
            set;
        }

        public DadosTributoGPS() : base("", false, false)
        {
        }
    }
}
