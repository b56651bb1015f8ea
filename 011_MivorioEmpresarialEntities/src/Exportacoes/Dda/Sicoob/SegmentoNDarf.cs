/*
 * Describes a 120-column tax-payment block whose positions restart at 1 and end at 121. It holds
 * the tax code, taxpayer type and identity, assessment period, a 17-column reference number, then
 * principal, fine and interest, and a due date. Every field is settable, including the trailing
 * filler, and none has a default, so the caller fills each one.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicoob
{
    public class SegmentoNDarf : ConteudoLinha
    {
        public SegmentoNDarf() : base(string.Empty, false, false)
        {
        }

        /// <summary>
        /// The tax code and the tax-identification code pad with spaces on the right as text, while
        /// the identity and amounts pad with zeros on the left.
        /// </summary>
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

        [ValorTexto(Indice = 6, PosicaoInicial = 33, PosicaoFinal = 50, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string NumeroReferencia { get; set; }

        [ValorTexto(Indice = 7, PosicaoInicial = 50, PosicaoFinal = 65, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string ValorPrincipal { get; set; }

        [ValorTexto(Indice = 8, PosicaoInicial = 65, PosicaoFinal = 80, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string ValorMulta { get; set; }

        [ValorTexto(Indice = 9, PosicaoInicial = 80, PosicaoFinal = 95, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string ValorJuros { get; set; }

        /// <summary>
        /// Unlike the J and O lines, this due date pads with spaces on the right, so a short date
        /// leaves trailing blanks.
        /// </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 95, PosicaoFinal = 103, CaracterPad = ' ', LadoPad = LadoPad.DIREITO)]
        public string DataVencimento { get; set; }

        /// <summary>
        /// An 18-column filler that closes the block at 121.
        /// </summary>
        [ValorTexto(Indice = 11, PosicaoInicial = 103, PosicaoFinal = 121, CaracterPad = ' ', LadoPad = LadoPad.DIREITO)]
        public string UsoExclusivoFebraban { get; set; }
    }
}
