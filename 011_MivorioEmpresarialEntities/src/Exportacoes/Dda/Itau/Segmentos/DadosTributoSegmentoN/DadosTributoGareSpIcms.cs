/*
 * Lays out the tax block whose Tributo is 5 and get-only. After the Tributo, CodigoReceita,
 * TipoInscricao and NumeroInscricao prefix (18–39), it adds InscricaoEstadual,
 * DividaAtivaEtiqueta, Referencia and ParcelaNotificacao, then four amounts from 83 to 139, two
 * 8-position dates, a filler and the taxpayer name at 166–196. Spans are contiguous and Indice
 * runs 1 to 16 in declaration order.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Itau.Segmentos.DadosTributoSegmentoN
{
    public class DadosTributoGareSpIcms : ConteudoLinha
    {
        [ValorTexto(Indice = 1, PosicaoInicial = 18, PosicaoFinal = 20, LadoPad = LadoPad.Esquerdo, CaracterPad = '0')]
        public int Tributo { get; } = 5;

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
        /// Zero-padded on the left over 25–39, matching DadosTributoDarf.
        /// </summary>
        [ValorTexto(Indice = 4, PosicaoInicial = 25, PosicaoFinal = 39, LadoPad = LadoPad.Esquerdo, CaracterPad = '0')]
        public string NumeroInscricao
        {
            get;
            set;
        }

        [ValorTexto(Indice = 5, PosicaoInicial = 39, PosicaoFinal = 51)]
        public string InscricaoEstadual
        {
            get;
            set;
        }

        /// <summary>
        /// Zero-padded over 51–64, while the Referencia and ParcelaNotificacao fields that follow
        /// declare no padding.
        /// </summary>
        [ValorTexto(Indice = 6, PosicaoInicial = 51, PosicaoFinal = 64, LadoPad = LadoPad.Esquerdo, CaracterPad = '0')]
        public string DividaAtivaEtiqueta
        {
            get;
            set;
        }

        [ValorTexto(Indice = 7, PosicaoInicial = 64, PosicaoFinal = 70)]
        public string Referencia
        {
            get;
            set;
        }

        [ValorTexto(Indice = 8, PosicaoInicial = 70, PosicaoFinal = 83)]
        public string ParcelaNotificacao
        {
            get;
            set;
        }

        /// <summary>
        /// ValorReceita, Juros, Multa and ValorPagamento are consecutive 14-position spans from 83
        /// to 139; Juros comes before Multa here, the reverse of DadosTributoDarf's Multa then
        /// ValorJurosEncargos.
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 83, PosicaoFinal = 97)]
        public string ValorReceita
        {
            get;
            set;
        }

        [ValorTexto(Indice = 10, PosicaoInicial = 97, PosicaoFinal = 111)]
        public string Juros
        {
            get;
            set;
        }

        [ValorTexto(Indice = 11, PosicaoInicial = 111, PosicaoFinal = 125)]
        public string Multa
        {
            get;
            set;
        }

        [ValorTexto(Indice = 12, PosicaoInicial = 125, PosicaoFinal = 139)]
        public string ValorPagamento
        {
            get;
            set;
        }

        /// <summary>
        /// DataVencimento and DataPagamento take 8 positions each, 139–147 and 147–155.
        /// </summary>
        [ValorTexto(Indice = 13, PosicaoInicial = 139, PosicaoFinal = 147)]
        public string DataVencimento
        {
            get;
            set;
        }

        [ValorTexto(Indice = 14, PosicaoInicial = 147, PosicaoFinal = 155)]
        public string DataPagamento
        {
            get;
            set;
        }

        /// <summary>
        /// Holds one space over 155–166, an 11-position gap that puts Contribuinte at 166 as in the
        /// other blocks.
        /// </summary>
        [ValorTexto(Indice = 15, PosicaoInicial = 155, PosicaoFinal = 166, LadoPad = LadoPad.Esquerdo, CaracterPad = ' ')]
        public string Filler { get; } = new string(' ', 1);

        /// <summary>
        /// Right padding is declared without an explicit CaracterPad.
        /// </summary>
        [ValorTexto(Indice = 16, PosicaoInicial = 166, PosicaoFinal = 196, LadoPad = LadoPad.Direita)]
        public string Contribuinte
        {
            get;
            set;
        }

        public DadosTributoGareSpIcms() : base("", false, false)
        {
        }
    }
}
