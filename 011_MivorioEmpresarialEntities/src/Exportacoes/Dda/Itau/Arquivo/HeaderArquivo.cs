/*
 * Describes the file header line for a second layout, using the same attribute-driven mapping.
 * ValorTexto gives each property its order and column span, get-only initializers fix constant
 * text, and the caller assigns the settable properties. The spans run contiguously from column 1
 * to 241 and end in a 69-space filler that starts at column 172.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Itau.Arquivo
{
    public class HeaderArquivo : ConteudoLinha
    {
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string CodigoBanco { get; } = "341";

        [ValorTexto(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8)]
        public string CodigoLote { get; } = "0000";

        /// <summary>
        /// This is an int with no default, so it is written as 0 until the caller sets it.
        /// </summary>
        [ValorTexto(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9)]
        public int TipoRegistro { get; set; }

        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 15)]
        public string Filler { get; } = new string(' ', 6);

        [ValorTexto(Indice = 5, PosicaoInicial = 15, PosicaoFinal = 18)]
        public string LayoutArquivo { get; } = "081";

        [ValorTexto(Indice = 6, PosicaoInicial = 18, PosicaoFinal = 19)]
        public string TipoInscricaoEmpresa { get; set; }

        [ValorTexto(Indice = 7, PosicaoInicial = 19, PosicaoFinal = 33, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroInscricaoEmpresa { get; set; }

        [ValorTexto(Indice = 8, PosicaoInicial = 33, PosicaoFinal = 53)]
        public string Filler2 { get; } = new string(' ', 20);

        /// <summary>
        /// The agency is zero-padded on the left to 5 columns, so "123" becomes "00123".
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 53, PosicaoFinal = 58, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroAgencia { get; set; } 

        [ValorTexto(Indice = 10, PosicaoInicial = 58, PosicaoFinal = 59)]
        public string Filler3 { get; } = new string(' ', 1);

        [ValorTexto(Indice = 11, PosicaoInicial = 59, PosicaoFinal = 71, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroConta { get; set; }

        [ValorTexto(Indice = 12, PosicaoInicial = 71, PosicaoFinal = 72)]
        public string Filler4 { get; } = new string(' ', 1);

        [ValorTexto(Indice = 13, PosicaoInicial = 72, PosicaoFinal = 73, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Dac { get; set; }

        /// <summary>
        /// The company and bank names are right-padded with no CaracterPad given, so the fill
        /// character is whatever the attribute defaults to.
        /// </summary>
        [ValorTexto(Indice = 14, PosicaoInicial = 73, PosicaoFinal = 103, LadoPad = LadoPad.Direita)]
        public string NomeEmpresa { get; set; }

        [ValorTexto(Indice = 15,PosicaoInicial = 103, PosicaoFinal = 133, LadoPad = LadoPad.Direita)]
        public string NomeBanco { get; set; }

        [ValorTexto(Indice = 16, PosicaoInicial = 133, PosicaoFinal = 143)]
        public string Filler5 { get; } = new string(' ', 10);

        /// <summary>
        /// This settable int occupies the single column 143 to 144 and is written as 0 unless
        /// assigned.
        /// </summary>
        [ValorTexto(Indice = 17, PosicaoInicial = 143, PosicaoFinal = 144)]
        public int ArquivoCodigo { get; set; } 

        [ValorTexto(Indice = 18, PosicaoInicial = 144, PosicaoFinal = 152)]
        public string DataGeracao { get; set; }

        [ValorTexto(Indice = 19, PosicaoInicial = 152, PosicaoFinal = 158)]
        public string HoraGeracao { get; set; }

        /// <summary>
        /// This field is nine columns wide, not six as in the other header, so "42" is zero-filled
        /// to "000000042".
        /// </summary>
        [ValorTexto(Indice = 20, PosicaoInicial = 158, PosicaoFinal = 167, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Sequencial { get; set; }

        /// <summary>
        /// It defaults to five zeros, which matches its 5-column span.
        /// </summary>
        [ValorTexto(Indice = 21, PosicaoInicial = 167, PosicaoFinal = 172, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string UnidadeDensidade { get; set; } = new string('0', 5);
      
        [ValorTexto(Indice = 22, PosicaoInicial = 172, PosicaoFinal = 241)]
        public string Filler6 { get; } = new string(' ', 69);

    }
}
