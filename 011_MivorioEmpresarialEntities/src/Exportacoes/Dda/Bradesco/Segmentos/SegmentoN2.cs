/*
 * Lays out positions 111 to 241 of a segment "N" line, continuing SegmentoN from index 13. The
 * first four fields repeat SegmentoN1's revenue code, identification type, identification and tax
 * code. After them come an eight-position period, a seventeen-position reference number,
 * principal, fine and interest amounts, and a due date. Every property is settable and has no
 * default.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Bradesco.Segmentos
{
    /// <summary>
    /// The widths after the shared fields are: period 8, reference 17, three amounts of 15 each
    /// zero-filled on the left, due date 8, reserved area 18 and occurrence code 10, reaching
    /// position 241. The due date is padded with spaces on the right, whereas SegmentoN's payment
    /// date is zero-filled on the left. A shorter date therefore keeps its characters at the start
    /// of the field.
    /// </summary>
    public class SegmentoN2 : ConteudoLinha
    {
        // 13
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

        // 17
        [ValorTexto(Indice = 17, PosicaoInicial = 135, PosicaoFinal = 143, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string PeriodoApuracao { get; set; }

        //18
        [ValorTexto(Indice = 18, PosicaoInicial = 143, PosicaoFinal = 160, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroReferencia { get; set; }
        
        //19
        [ValorTexto(Indice = 19, PosicaoInicial = 160, PosicaoFinal = 175, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorPrincipal { get; set; }

        //20
        [ValorTexto(Indice = 20, PosicaoInicial = 175, PosicaoFinal = 190, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorMulta { get; set; }

        //21
        [ValorTexto(Indice = 21, PosicaoInicial = 190, PosicaoFinal = 205, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorJuros { get; set; }

        //22
        [ValorTexto(Indice = 22, PosicaoInicial = 205, PosicaoFinal = 213, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string DataVencimento { get; set; }

        //23
        [ValorTexto(Indice = 23, PosicaoInicial = 213, PosicaoFinal = 231, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string UsoExclusivoFebraban { get; set; }

        //24
        [ValorTexto(Indice = 24, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string CodigoOcorrenciasRetorno { get; set; }
    }
}
