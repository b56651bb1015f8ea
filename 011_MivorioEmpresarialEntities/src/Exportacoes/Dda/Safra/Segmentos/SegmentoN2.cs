/*
 * Holds columns 111 to 241 of an N line as an alternative to SegmentoN1. It uses the same Indice
 * numbering from 13 and the same first four fields up to column 135. From there it carries an
 * eight-column PeriodoApuracao, a 17-column reference number and three 15-column amounts. A due
 * date and a filler block follow, ending before the return occurrence codes at 231 to 241. All
 * properties are settable, with no defaults.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Safra.Segmentos
{
    public class SegmentoN2 : ConteudoLinha
    {
        public SegmentoN2() : base("", false, false)
        {
        }

        /// <summary>
        /// Six columns, space-filled on the right.
        /// </summary>
        [ValorTexto(
            Indice = 13,
            PosicaoInicial = 111,
            PosicaoFinal = 117, 
            LadoPad = LadoPad.Direita,
            CaracterPad = ' ')]
        public string CodigoReceitaTributo { get; set; }
        
        [ValorNumerico(
            Indice = 14, 
            PosicaoInicial = 117,
            PosicaoFinal = 119,
            LadoPad = LadoPad.Esquerda,
            CaracterPad = '0')]
        public int TipoIdentificacaoEmpresa { get; set; }
        
        [ValorTexto(
            Indice = 15,
            PosicaoInicial = 119,
            PosicaoFinal = 133,
            LadoPad = LadoPad.Esquerda,
            CaracterPad = '0')]
        public string IdentificacaoContribuinte { get; set; }
        
        [ValorTexto(
            Indice = 16,
            PosicaoInicial = 133,
            PosicaoFinal = 135,
            LadoPad = LadoPad.Direita,
            CaracterPad = ' ')]
        public string CodigoIdentificacaoTributo { get; set; }
        
        /// <summary>
        /// Eight columns, zero-filled on the left, against six for MesAnoCompetencia in SegmentoN1.
        /// </summary>
        [ValorTexto(
            Indice = 17,
            PosicaoInicial = 135,
            PosicaoFinal = 143,
            LadoPad = LadoPad.Esquerda,
            CaracterPad = '0')]
        public string PeriodoApuracao { get; set; }
        
        /// <summary>
        /// Seventeen columns, zero-filled on the left.
        /// </summary>
        [ValorTexto(
            Indice = 18,
            PosicaoInicial = 143,
            PosicaoFinal = 160,
            LadoPad = LadoPad.Esquerda,
            CaracterPad = '0')]
        public string NumeroReferencia { get; set; }
        
        /// <summary>
        /// Each amount is text zero-filled over 15 columns, so 99 becomes 000000000000099.
        /// </summary>
        [ValorTexto(
            Indice = 19,
            PosicaoInicial = 160,
            PosicaoFinal = 175,
            LadoPad = LadoPad.Esquerda,
            CaracterPad = '0')]
        public string ValorPrincipal { get; set; }
        
        [ValorTexto(
            Indice = 20,
            PosicaoInicial = 175,
            PosicaoFinal = 190,
            LadoPad = LadoPad.Esquerda,
            CaracterPad = '0')]
        public string ValorMulta { get; set; }
        
        [ValorTexto(
            Indice = 21,
            PosicaoInicial = 190,
            PosicaoFinal = 205,
            LadoPad = LadoPad.Esquerda,
            CaracterPad = '0')]
        public string ValorJuros { get; set; }
        
        /// <summary>
        /// An eight-column date; here a short value is space-filled on the right, unlike the
        /// zero-filled dates elsewhere.
        /// </summary>
        [ValorTexto(
            Indice = 22,
            PosicaoInicial = 205,
            PosicaoFinal = 213, 
            LadoPad = LadoPad.Direita,
            CaracterPad = ' ')]
        public string DataVencimento { get; set; }
        
        /// <summary>
        /// Eighteen columns, 213 to 231.
        /// </summary>
        [ValorTexto(
            Indice = 23,
            PosicaoInicial = 213, 
            PosicaoFinal = 231, 
            LadoPad = LadoPad.Direita,
            CaracterPad = ' ')]
        public string UsoExclusivoFebraban { get; set; }
        
        /// <summary>
        /// Ten columns ending at 241, space-filled on the left.
        /// </summary>
        [ValorTexto(
            Indice = 24, 
            PosicaoInicial = 231,
            PosicaoFinal = 241,
            LadoPad = LadoPad.Esquerda,
            CaracterPad = ' ')]
        public string CodigoOcorrenciasRetorno { get; set; }
    }
}
