/*
 * Describes the header line that opens a lot in the second layout, mapped the same way as the file
 * header. Each ValorTexto attribute gives an order and a column span, constants are get-only, and
 * the caller sets the lot number, agency, account, company and address. Several ints are rendered
 * through ValorTexto rather than ValorNumerico, so their width comes from the attribute's span and
 * padding. The line covers columns 1 to 241 and ends with a 10-column occurrence code.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Itau.Lote
{
    public class HeaderLote : ConteudoLinha
    {
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public int CodigoBanco { get; } = 341;

        /// <summary>
        /// The lot number is zero-padded to four columns, so lot 1 becomes "0001".
        /// </summary>
        [ValorTexto(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad= LadoPad.Esquerda,CaracterPad = '0')]
        public int CodigoLote { get; set; }

        [ValorTexto(Indice = 3, PosicaoInicial = 8, PosicaoFinal=9)]
        public int TipoRegistro { get; } = 1;

        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 10)]
        public string TipoOperacao { get; } = "C";

        /// <summary>
        /// This field spans two columns and declares no padding, unlike FormaPagamento next to it.
        /// </summary>
        [ValorTexto(Indice = 5, PosicaoInicial = 10, PosicaoFinal = 12)]
        public int TipoPagamento { get; set; }

        [ValorTexto(Indice = 6, PosicaoInicial = 12, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int FormaPagamento { get; set; }

        /// <summary>
        /// The constant 40 is zero-padded to three columns, which gives "040".
        /// </summary>
        [ValorTexto(Indice=7, PosicaoInicial = 14, PosicaoFinal=17, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int LayoutLote { get; } = 40;

        [ValorTexto(Indice = 8, PosicaoInicial = 17, PosicaoFinal = 18)]
        public string Filler { get; } = new string(' ', 1);

        [ValorTexto(Indice = 9, PosicaoInicial =18, PosicaoFinal = 19)]
        public string InscricaoEmpresa { get; set; }

        [ValorTexto(Indice = 10, PosicaoInicial = 19, PosicaoFinal = 33, LadoPad = LadoPad.Esquerda,CaracterPad = '0')]
        public string InscricaoNumero { get; set; }

        /// <summary>
        /// These four columns are padded on the left with spaces, so short text is right-aligned.
        /// </summary>
        [ValorTexto(Indice = 11, PosicaoInicial = 33, PosicaoFinal = 37, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string IdentificacaoLancamento { get; set; }

        /// <summary>
        /// A single space, left-padded with spaces, fills the 16 columns 37 to 53.
        /// </summary>
        [ValorTexto(Indice = 12, PosicaoInicial = 37, PosicaoFinal = 53, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler2 { get; } = new string(' ', 1);

        /// <summary>
        /// The agency is an int zero-padded to five columns, so 123 becomes "00123".
        /// </summary>
        [ValorTexto(Indice = 13, PosicaoInicial = 53, PosicaoFinal = 58, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroAgencia { get; set; }

        [ValorTexto(Indice = 14, PosicaoInicial = 58, PosicaoFinal = 59)]
        public string Filler3 { get; } = new string(' ', 1);

        [ValorTexto(Indice = 15, PosicaoInicial = 59, PosicaoFinal = 71, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroConta { get; set; }

        [ValorTexto(Indice = 16, PosicaoInicial = 71, PosicaoFinal = 72)]
        public string Filler4 { get; } = new string(' ', 1);
        
        [ValorTexto(Indice = 17, PosicaoInicial = 72, PosicaoFinal = 73)]
        public string Dac { get; set; }
               
        [ValorTexto(Indice = 18, PosicaoInicial = 73, PosicaoFinal = 103, LadoPad = LadoPad.Direita)]
        public string NomeEmpresa { get; set; }

        /// <summary>
        /// FinalidadeLote and HistoricoCc pad with spaces on the left, so their text is
        /// right-aligned in 30 and 10 columns respectively.
        /// </summary>
        [ValorTexto(Indice = 19, PosicaoInicial = 103, PosicaoFinal = 133, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string FinalidadeLote {get; set; }

        [ValorTexto(Indice = 20, PosicaoInicial = 133, PosicaoFinal = 143, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string HistoricoCc { get; set; }

        [ValorTexto(Indice = 21, PosicaoInicial = 143, PosicaoFinal = 173, LadoPad = LadoPad.Direita)]
        public string EnderecoEmpresa { get; set; }

        /// <summary>
        /// The street number is zero-padded to five columns, so "45" becomes "00045".
        /// </summary>
        [ValorTexto(Indice = 22, PosicaoInicial = 173, PosicaoFinal = 178, LadoPad = LadoPad.Esquerda, CaracterPad ='0')]
        public string NumeroEndereco { get; set; }

        /// <summary>
        /// The complement and the city are right-padded to 15 and 20 columns respectively.
        /// </summary>
        [ValorTexto(Indice = 23, PosicaoInicial = 178, PosicaoFinal = 193, LadoPad = LadoPad.Direita)]
        public string ComplementoEndereco { get; set; }

        [ValorTexto(Indice = 24, PosicaoInicial = 193, PosicaoFinal = 213, LadoPad = LadoPad.Direita)]
        public string Cidade { get; set; }

        /// <summary>
        /// The postal code takes 8 columns and is padded on the left with zeros, so leading
        /// zeros lost by the integer are restored.
        /// </summary>
        [ValorTexto(Indice = 25, PosicaoInicial = 213, PosicaoFinal = 221, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int Cep { get; set; }

        [ValorTexto(Indice = 26, PosicaoInicial = 221, PosicaoFinal = 223)]
        public string Estado { get; set; }

        [ValorTexto(Indice = 27, PosicaoInicial = 223, PosicaoFinal = 231)]
        public string Filler6 { get; } = new string(' ', 8);

        /// <summary>
        /// These ten columns are space-padded on the left, so shorter codes are right-aligned.
        /// </summary>
        [ValorTexto(Indice = 28, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string CodigoOcorrencias { get; set; }
    }
}
