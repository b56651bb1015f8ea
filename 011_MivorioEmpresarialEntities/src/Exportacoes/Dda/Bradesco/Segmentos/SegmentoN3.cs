/*
 * Lays out positions 111 to 241 of a segment "N" line, continuing SegmentoN from index 13. It
 * holds a revenue code, an identification type and number, and a two-position code. It also holds
 * an apuration period, gross revenue, a seven-position percentage, and parcel, fine and interest
 * amounts. Every property is settable and has no default value.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Bradesco.Segmentos
{
    /// <summary>
    /// Unlike SegmentoN1 and SegmentoN2, the two-position code at 133 to 135 is zero-filled on the
    /// left, so a value of "5" becomes "05". The widths are: period 8, gross revenue 15, percentage
    /// 7, then three amounts of 15, all zero-filled on the left. The 21-position reserved area from
    /// 210 to 231 pads with spaces on the left, and the occurrence code closes the line at 241.
    /// </summary>
    public class SegmentoN3 : ConteudoLinha
    {
        //13
        [ValorTexto(Indice = 13, PosicaoInicial = 111, PosicaoFinal = 117, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoReceitaTributo { get; set; }

        //14
        [ValorNumerico(Indice = 14, PosicaoInicial = 117, PosicaoFinal = 119, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoIdentificacaoEmpresa { get; set; }

        //15
        [ValorTexto(Indice = 15, PosicaoInicial = 119, PosicaoFinal = 133, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroCpfCnpjEmpresa { get; set; }

        //16
        [ValorTexto(Indice = 16, PosicaoInicial = 133, PosicaoFinal = 135, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoIdentificacaoDarfSimples { get; set; }

        //17
        [ValorTexto(Indice = 17, PosicaoInicial = 135, PosicaoFinal = 143, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string PeriodoApuracao { get; set; }

        //18
        [ValorTexto(Indice = 18, PosicaoInicial = 143, PosicaoFinal = 158, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorReceitaBruta { get; set; }

        //19
        [ValorTexto(Indice = 19, PosicaoInicial = 158, PosicaoFinal = 165, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string PercentualReceitaBrutaAcumulada { get; set; }

        //20
        [ValorTexto(Indice = 20, PosicaoInicial = 165, PosicaoFinal = 180, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorParcela { get; set; }

        //21
        [ValorTexto(Indice = 21, PosicaoInicial = 180, PosicaoFinal = 195, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorMulta { get; set; }

        //22
        [ValorTexto(Indice = 22, PosicaoInicial = 195, PosicaoFinal = 210, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorJuros { get; set; }

        //23
        [ValorTexto(Indice = 23, PosicaoInicial = 210, PosicaoFinal = 231, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string UsoExclusivoFebraban { get; set; }

        //24
        [ValorTexto(Indice = 24, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string CodigoOcorrenciasRetorno { get; set; }
    }
}
