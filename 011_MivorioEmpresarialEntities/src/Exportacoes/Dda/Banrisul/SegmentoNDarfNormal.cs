/*
 * Supplies fields 13 to 23 of an N record for the normal DARF variant, filling columns 111 to 231
 * between the base class's amount field and its return-code block. The caller sets the tax code,
 * company identification, period, reference number, nominal value and due date. Fine and interest
 * are fixed at fifteen zeros, and the tail is fixed blanks.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Banrisul
{
    public class SegmentoNDarfNormal : SegmentoN
    {

        /// <summary>
        /// The revenue code is space-padded on the right within six columns, while the fields after
        /// it are zero-padded on the left.
        /// </summary>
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

        [ValorTexto(Indice = 18, PosicaoInicial = 143, PosicaoFinal = 160, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroReferenciaTributo { get; set; }

        [ValorTexto(Indice = 19, PosicaoInicial = 160, PosicaoFinal = 175, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorNominalTitulo { get; set; }

        [ValorTexto(Indice = 20, PosicaoInicial = 175, PosicaoFinal = 190)]
        public string ValorMulta { get; } = new string('0', 15);

        [ValorTexto(Indice = 21, PosicaoInicial = 190, PosicaoFinal = 205)]
        public string ValorJurosEncargos { get;  } = new string('0', 15);

        [ValorTexto(Indice = 22, PosicaoInicial = 205, PosicaoFinal = 213, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DataVencimento { get; set; }

        /// <summary>
        /// Eighteen spaces match the 213 to 231 span, bringing the line to column 231, where the
        /// base class's return-code field starts.
        /// </summary>
        [ValorTexto(Indice = 23, PosicaoInicial = 213, PosicaoFinal = 231)]
        public string Febraban { get; } = new string(' ', 18);
    }
}
