/*
 * Lays out positions 111 to 241 of a segment "N" line, starting at index 13 where SegmentoN ends.
 * It holds a revenue code, a contributor identification, a month-year value and three amounts.
 * Every property is settable, including the reserved area and the occurrence code, which
 * SegmentoN-style constants do not cover here.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Bradesco.Segmentos
{
    /// <summary>
    /// From index 13 onward the widths are: revenue code 6, padded with spaces on the right;
    /// identification type 2 (so 1 becomes "01"); contributor identification 14, filled with zeros;
    /// tax code 2; month-year 6. Three 15-position amounts follow, then a 45-position reserved area
    /// and a 10-position occurrence code ending at 241. The amounts are strings, so the caller
    /// supplies them already formatted.
    /// </summary>
    public class SegmentoN1 : ConteudoLinha
    {
        //13
        [ValorTexto(Indice = 13, PosicaoInicial = 111, PosicaoFinal = 117, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoReceitaTributo { get; set; }

        //14
        [ValorNumerico(Indice = 14, PosicaoInicial = 117, PosicaoFinal = 119, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoIdentificacaoEmpresa { get; set; }

        //15
        [ValorTexto(Indice = 15, PosicaoInicial = 119, PosicaoFinal = 133, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string IdentificacaoContribuinte { get; set; }

        //16
        [ValorTexto(Indice = 16, PosicaoInicial = 133, PosicaoFinal = 135, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoIdentificacaoTributo { get; set; }

        //17
        [ValorTexto(Indice = 17, PosicaoInicial = 135, PosicaoFinal = 141, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string MesAnoCompetencia { get; set; }

        //18
        [ValorTexto(Indice = 18, PosicaoInicial = 141, PosicaoFinal = 156, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorPrevistoPagamentoInss { get; set; }

        //19
        [ValorTexto(Indice = 19, PosicaoInicial = 156, PosicaoFinal = 171, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorOutrasEntidades { get; set; }

        //20
        [ValorTexto(Indice = 20, PosicaoInicial = 171, PosicaoFinal = 186, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string AtualizacaoMonetaria { get; set; }

        //21
        [ValorTexto(Indice = 21, PosicaoInicial = 186, PosicaoFinal = 231, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string UsoExclusivoFebraban { get; set; }

        //22
        [ValorTexto(Indice = 22, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string CodigoOcorrenciasRetorno { get; set; }
    }
}
