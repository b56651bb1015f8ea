/*
 * Describes the INSS variant of the 120-column tax block. It keeps the first four fields of the
 * other two variants in columns 1–24. In place of the period it has a six-column competence month,
 * followed by the INSS, other-entities and monetary-update amounts. A settable 45-column filler
 * closes the block at 121.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicoob
{
    public class SegmentoNDarfGps : ConteudoLinha
    {
        public SegmentoNDarfGps() : base(string.Empty, false, false)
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

        /// <summary>
        /// Six columns, two fewer than the eight-column period of the other variants, so every
        /// later offset differs from theirs.
        /// </summary>
        [ValorTexto(Indice = 5, PosicaoInicial = 25, PosicaoFinal = 31, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string MesAnoCompetencia { get; set; }

        [ValorTexto(Indice = 6, PosicaoInicial = 31, PosicaoFinal = 46, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string ValorPrevistoPagamentoInss { get; set; }

        [ValorTexto(Indice = 7, PosicaoInicial = 46, PosicaoFinal = 61, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string ValorOutrasEntidades { get; set; }

        /// <summary>
        /// The three 15-column amounts sit back to back at 31, 46 and 61, each left-padded with
        /// zeros.
        /// </summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 61, PosicaoFinal = 76, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string AtualizacaoMonetaria { get; set; }

        [ValorTexto(Indice = 9, PosicaoInicial = 76, PosicaoFinal = 121, CaracterPad = ' ', LadoPad = LadoPad.DIREITO)]
        public string UsoExclusivoFebraban { get; set; }
    }
}
