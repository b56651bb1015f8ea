/*
 * Holds the tail of an N segment line, from position 111 to 241, with indexes 13 to 22 continuing
 * after SegmentoN's last field. The header positions 1 to 111 are not declared here. Its fields
 * hold a revenue code, contributor identification, an emission date, and INSS, other-entities and
 * monetary-update amounts.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.BancoDoBrasil.Segmentos
{
    public class SegmentoN1 : ConteudoLinha
    {
        [ValorTexto(Indice = 13, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 117, PosicaoInicial = 111)]
        public string CodigoReceitaTributo { get; set; }
        /// <summary>
        /// Numeric two-position field (117 to 119), zero-padded on the left.
        /// </summary>
        [ValorNumerico(Indice = 14, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 119, PosicaoInicial = 117)]
        public int TipoIdentificacaoEmpresa { get; set; }
        [ValorTexto(Indice = 15, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 133, PosicaoInicial = 119)]
        public string IdentificacaoContribuinte { get; set; }
        [ValorTexto(Indice = 16, LadoPad = LadoPad.Right, CaracterPad = ' ', PosicaoFinal = 135, PosicaoInicial = 133)]
        public string CodigoIdentificacaoTributo { get; set; }
        /// <summary>
        /// The date spans 135 to 141, which is six positions, two fewer than the dates in
        /// SegmentoN.
        /// </summary>
        [ValorTexto(Indice = 17, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 141, PosicaoInicial = 135)]
        public string DataEmissao { get; set; }
        /// <summary>
        /// Each amount is a 15-position string (141 to 156, 156 to 171, 171 to 186), zero-padded on
        /// the left and supplied by the caller already formatted.
        /// </summary>
        [ValorTexto(Indice = 18, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 156, PosicaoInicial = 141)]
        public string ValorPrevistoPagamentoInss { get; set; }
        [ValorTexto(Indice = 19, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 171, PosicaoInicial = 156)]
        public string ValorOutrasEntidades { get; set; }
        [ValorTexto(Indice = 20, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 186, PosicaoInicial = 171)]
        public string AtualizacaoMonetaria { get; set; }
        /// <summary>
        /// Settable filler, right-padded with spaces. Unlike the filler in SegmentoJ52 and
        /// SegmentoO, it has no initializer, so it starts as null.
        /// </summary>
        [ValorTexto(Indice = 21, LadoPad = LadoPad.Right, CaracterPad = ' ', PosicaoFinal = 231, PosicaoInicial = 186)]
        public string UsoExclusivoFebraban { get; set; }
        [ValorTexto(Indice = 22, LadoPad = LadoPad.Left, CaracterPad = ' ', PosicaoFinal = 241, PosicaoInicial = 231)]
        public string CodigoOcorrenciasRetorno { get; set; }

        public SegmentoN1() : base(@"", false, false)
        {
        }
    }
}
