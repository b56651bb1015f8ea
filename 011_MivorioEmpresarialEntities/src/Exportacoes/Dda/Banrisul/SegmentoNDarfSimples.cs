/*
 * Supplies fields 13 to 23 of an N record for the Simples DARF variant. It shares the first five
 * subclass fields and their columns with SegmentoNDarfNormal. From column 143 on, it carries gross
 * revenue, an accumulated percentage and a principal value instead of a reference number, a
 * nominal value and a due date.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Banrisul
{
    public class SegmentoNDarfSimples : SegmentoN
    {

        [ValorTexto(Indice = 13, PosicaoInicial = 111, PosicaoFinal = 117, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoReceitaTributo { get; set; }

        [ValorTexto(Indice = 14, PosicaoInicial = 117, PosicaoFinal = 119, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string TipoIdentificacaoEmpresa { get; set; }

        [ValorTexto(Indice = 15, PosicaoInicial = 119, PosicaoFinal = 133, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroCpfCnpjEmpresa { get; set; }

        [ValorTexto(Indice = 16, PosicaoInicial = 133, PosicaoFinal = 135, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoIdentificacaoTributo { get; set; }

        [ValorTexto(Indice = 17, PosicaoInicial = 135, PosicaoFinal = 143, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string PeriodoApuracao { get; set; }

        [ValorTexto(Indice = 18, PosicaoInicial = 143, PosicaoFinal = 158, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorReceitaBruta { get; set; }

        /// <summary>
        /// Seven columns, zero-padded on the left; the value is a string, so the caller decides its
        /// digit layout before assignment.
        /// </summary>
        [ValorTexto(Indice = 19, PosicaoInicial = 158, PosicaoFinal = 165, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string PercentualReceitaBrutaAcumulada { get; set; }

        [ValorTexto(Indice = 20, PosicaoInicial = 165, PosicaoFinal = 180, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorPrincipal { get; set; }

        /// <summary>
        /// Fine and interest are fixed at fifteen zeros here too, matching their 15-column spans.
        /// </summary>
        [ValorTexto(Indice = 21, PosicaoInicial = 180, PosicaoFinal = 195)]
        public string ValorMulta { get; } = new string('0', 15);

        [ValorTexto(Indice = 22, PosicaoInicial = 195, PosicaoFinal = 210, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorJurosEncargos { get; } = new string('0', 15);

        /// <summary>
        /// Covers columns 210 to 231, after which the base class's return-code field begins.
        /// </summary>
        [ValorTexto(Indice = 23, PosicaoInicial = 210, PosicaoFinal = 231)]
        public string Febraban { get; } = new string(' ', 12);
    }
}
