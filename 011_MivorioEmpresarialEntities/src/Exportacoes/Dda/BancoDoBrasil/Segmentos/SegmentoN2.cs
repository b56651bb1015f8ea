/*
 * A second tail for an N segment line, spanning 111 to 241 with indexes 13 to 24. Its first four
 * fields match SegmentoN1 in name, span and padding. After those it holds an apuration period, a
 * reference number, principal, fine and interest amounts, and a due date. The header positions 1
 * to 111 are not declared here.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.BancoDoBrasil.Segmentos
{
    public class SegmentoN2 : ConteudoLinha
    {
        [ValorTexto(Indice = 13, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 117, PosicaoInicial = 111)]
        public string CodigoReceitaTributo { get; set; }
        [ValorNumerico(Indice = 14, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 119, PosicaoInicial = 117)]
        public int TipoIdentificacaoEmpresa { get; set; }
        [ValorTexto(Indice = 15, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 133, PosicaoInicial = 119)]
        public string IdentificacaoContribuinte { get; set; }
        [ValorTexto(Indice = 16, LadoPad = LadoPad.Right, CaracterPad = ' ', PosicaoFinal = 135, PosicaoInicial = 133)]
        public string CodigoIdentificacaoTributo { get; set; }
        /// <summary>
        /// The period takes eight positions (135 to 143) where SegmentoN1 has a six-position date.
        /// From this field on, the two layouts differ.
        /// </summary>
        [ValorTexto(Indice = 17, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 143, PosicaoInicial = 135)]
        public string PeriodoApuracao { get; set; }
        /// <summary>
        /// The reference number spans 17 positions (143 to 160) and is zero-padded on the left.
        /// </summary>
        [ValorTexto(Indice = 18, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 160, PosicaoInicial = 143)]
        public string NumeroReferencia { get; set; }
        /// <summary>
        /// Principal, fine and interest each take 15 positions, together covering 160 to 205.
        /// </summary>
        [ValorTexto(Indice = 19, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 175, PosicaoInicial = 160)]
        public string ValorPrincipal { get; set; }
        [ValorTexto(Indice = 20, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 190, PosicaoInicial = 175)]
        public string ValorMulta { get; set; }
        [ValorTexto(Indice = 21, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 205, PosicaoInicial = 190)]
        public string ValorJuros { get; set; }
        /// <summary>
        /// Unlike the other dates in these segments, the due date is padded on the right with
        /// spaces.
        /// </summary>
        [ValorTexto(Indice = 22, LadoPad = LadoPad.Right, CaracterPad = ' ', PosicaoFinal = 213, PosicaoInicial = 205)]
        public string DataVencimento { get; set; }
        /// <summary>
        /// Filler of 18 positions (213 to 231), settable and without an initializer.
        /// </summary>
        [ValorTexto(Indice = 23, LadoPad = LadoPad.Right, CaracterPad = ' ', PosicaoFinal = 231, PosicaoInicial = 213)]
        public string UsoExclusivoFebraban { get; set; }
        /// <summary>
        /// Return occurrence codes take the last ten positions, 231 to 241, padded on the left with
        /// spaces.
        /// </summary>
        [ValorTexto(Indice = 24, LadoPad = LadoPad.Left, CaracterPad = ' ', PosicaoFinal = 241, PosicaoInicial = 231)]
        public string CodigoOcorrenciasRetorno { get; set; }

        public SegmentoN2() : base(@"", false, false)
        {
        }
    }
}
