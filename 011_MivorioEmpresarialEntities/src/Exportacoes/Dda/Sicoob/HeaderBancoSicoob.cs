/*
 * Describes one fixed-width header line built from the attributed properties below. Each property
 * carries an Indice for its order, start and end columns, and a padding side and character. The
 * spans are contiguous from column 1 to 241, with each PosicaoFinal equal to the next field's
 * PosicaoInicial. Get-only properties with initializers are constants of the line, and the
 * settable ones are filled by the caller before the line is produced.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicoob
{
    public class HeaderBancoSicoob : ConteudoLinha
    {
        #region Campos

        /// <summary>
        /// The three characters of 756 fill the span 1 to 4, which fits widths taken as end minus
        /// start. The same count gives 240 characters for the whole line.
        /// </summary>
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "756";

        /// <summary>
        /// Has no setter and no initializer, so it is always int's default 0 and is written as
        /// zeros padded from the left.
        /// </summary>
        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroLote { get; }

        [ValorTexto(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroRegistro { get; set; } = 0;

        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 18, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string NumeroCnab { get; } = new string(' ', 1);

        [ValorTexto(Indice = 5, PosicaoInicial = 18, PosicaoFinal = 19, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string TipoInscricaoEmpresa { get; set; }

        [ValorTexto(Indice = 6, PosicaoInicial = 19, PosicaoFinal = 33, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroInscricaoEmpresa { get; set; }

        [ValorTexto(Indice = 7, PosicaoInicial = 33, PosicaoFinal = 53, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoConvenioBanco { get; set; }

        [ValorTexto(Indice = 8, PosicaoInicial = 53, PosicaoFinal = 58, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoAgenciaMantenedoraConta { get; set; }

        [ValorTexto(Indice = 9, PosicaoInicial = 58, PosicaoFinal = 59, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroDigitoVerificadorAgencia { get; set; }

        [ValorTexto(Indice = 10, PosicaoInicial = 59, PosicaoFinal = 71, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroContaCorrente { get; set; }

        [ValorTexto(Indice = 11, PosicaoInicial = 71, PosicaoFinal = 72, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroDigitoVerificadorConta { get; set; }

        /// <summary>
        /// Fixed to one space in a one-column span, so the '0' pad never applies and the column
        /// stays blank.
        /// </summary>
        [ValorTexto(Indice = 12, PosicaoInicial = 72, PosicaoFinal = 73, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroDigitoVerificadorContaAgencia { get; } = new string(' ', 1);

        [ValorTexto(Indice = 13, PosicaoInicial = 73, PosicaoFinal = 103, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeEmpresa { get; set; }

        [ValorTexto(Indice = 14, PosicaoInicial = 103, PosicaoFinal = 133, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeBanco { get; set; }

        [ValorTexto(Indice = 15, PosicaoInicial = 133, PosicaoFinal = 143, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Filer { get; } = new string(' ', 1);

        [ValorTexto(Indice = 16, PosicaoInicial = 143, PosicaoFinal = 144, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoRemessa { get; } = "1";

        /// <summary>
        /// Date and time are strings padded on the right with spaces, so the caller supplies them
        /// already formatted for the eight and six columns.
        /// </summary>
        [ValorTexto(Indice = 17, PosicaoInicial = 144, PosicaoFinal = 152, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string DataGeracao { get; set; }

        [ValorTexto(Indice = 18, PosicaoInicial = 152, PosicaoFinal = 158, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string HoraGeracao { get; set; }

        /// <summary>
        /// A string zero-padded on the left, so "12" in the six columns 158 to 164 becomes 000012.
        /// </summary>
        [ValorTexto(Indice = 19, PosicaoInicial = 158, PosicaoFinal = 164, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Sequencial { get; set; }

        /// <summary>
        /// Its three characters exactly fill the 164 to 167 span, so no padding is added.
        /// </summary>
        [ValorTexto(Indice = 20, PosicaoInicial = 164, PosicaoFinal = 167, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string VersaoLayout { get; } = "087";

        [ValorTexto(Indice = 21, PosicaoInicial = 167, PosicaoFinal = 172, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Densidade { get; set; }

        /// <summary>
        /// The last three fillers are single spaces padded with spaces over 20, 20 and 29 columns,
        /// blanking the line's tail up to column 241.
        /// </summary>
        [ValorTexto(Indice = 22, PosicaoInicial = 172, PosicaoFinal = 192, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Filer2 { get; } = new string(' ', 1);

        [ValorTexto(Indice = 23, PosicaoInicial = 192, PosicaoFinal = 212, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Filer3 { get; } = new string(' ', 1);

        [ValorTexto(Indice = 24, PosicaoInicial = 212, PosicaoFinal = 241, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Filer4 { get; } = new string(' ', 1);
        #endregion

        #region Construtores

        /// <summary>
        /// Hands an empty string and two false flags to ConteudoLinha. Every field value comes from
        /// the initializers and setters above.
        /// </summary>
        public HeaderBancoSicoob() : base("", false, false)
        {
        }

        #endregion
    }
}
