/*
 * Describes one fixed-width detail line whose segment letter is "A", as a set of properties, each
 * tagged with a ValorTexto or ValorNumerico attribute. The attribute gives the field's order
 * (Indice), its start and end positions, and the side and character used to pad it. The ranges
 * chain end to start from position 1 to 241 with no gap or overlap. A field's width is its end
 * minus its start, as the three-character "033" at 1 to 4 shows. Get-only properties with
 * initializers are fixed content, settable ones are filled in by the caller, and text fields take
 * values already formatted as strings.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Santander.Segmentos
{
    public class SegmentoA : ConteudoLinha
    {
        public SegmentoA()
            : base("", false, false)
        {
        }

        #region Properties

        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "033";

        /// <summary>
        /// Four digits, zero-padded on the left: lot 1 is written as "0001".
        /// </summary>
        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroLote { get; set; }

        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoRegistro { get; } = 3;

        /// <summary>
        /// Five digits: the twelfth record in a lot is written as "00012".
        /// </summary>
        [ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroSequencialRegistroLote { get; set; }

        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Segmento { get; } = "A";

        [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 16, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string TipoMovimento { get; set; }

        [ValorTexto(Indice = 7, PosicaoInicial = 16, PosicaoFinal = 18, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoInstrucaoMovimento { get; set; }

        /// <summary>
        /// Defaults to 700, which fills its three characters exactly; a caller may overwrite it.
        /// </summary>
        [ValorNumerico(Indice = 8, PosicaoInicial = 18, PosicaoFinal = 21, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int CodigoCamaraCentralizadora { get; set; } = 700;

        [ValorTexto(Indice = 9, PosicaoInicial = 21, PosicaoFinal = 24, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoBancoFavorecido { get; set; }

        [ValorTexto(Indice = 10, PosicaoInicial = 24, PosicaoFinal = 29, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoAgencia { get; set; }

        [ValorTexto(Indice = 11, PosicaoInicial = 29, PosicaoFinal = 30, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string CodigoDigitoAgencia { get; set; }

        [ValorTexto(Indice = 12, PosicaoInicial = 30, PosicaoFinal = 42, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroContaCorrente { get; set; }

        [ValorTexto(Indice = 13, PosicaoInicial = 42, PosicaoFinal = 43, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroDigitoContaCorrente { get; set; }

        [ValorTexto(Indice = 14, PosicaoInicial = 43, PosicaoFinal = 44, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroDigitoContaAgenciaConta { get; set; }

        /// <summary>
        /// Padded on the right with spaces, so a short name such as "ABC" is followed by 27 blanks
        /// to fill positions 44 to 74.
        /// </summary>
        [ValorTexto(Indice = 15, PosicaoInicial = 44, PosicaoFinal = 74, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeFavorecido { get; set; }

        [ValorTexto(Indice = 16, PosicaoInicial = 74, PosicaoFinal = 94, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string SeuNumero { get; set; }

        /// <summary>
        /// Eight characters, zero-padded on the left; the date must already be formatted by the
        /// caller, since the property is a string.
        /// </summary>
        [ValorTexto(Indice = 17, PosicaoInicial = 94, PosicaoFinal = 102, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DataPagamento { get; set; }

        [ValorTexto(Indice = 18, PosicaoInicial = 102, PosicaoFinal = 105, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string TipoMoeda { get; } = "BRL";

        [ValorTexto(Indice = 19, PosicaoInicial = 105, PosicaoFinal = 120, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string QuantidadeMoeda { get; set; }

        /// <summary>
        /// A string rather than a number, so the caller supplies the digits; "12345" becomes
        /// "000000000012345" in its 15 characters.
        /// </summary>
        [ValorTexto(Indice = 20, PosicaoInicial = 120, PosicaoFinal = 135, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorPagamento { get; set; }

        [ValorTexto(Indice = 21, PosicaoInicial = 135, PosicaoFinal = 155, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NossoNumero { get; set; }

        /// <summary>
        /// Both this and ValorReal default to a single space, which the space padding widens to 8
        /// and 15 blanks respectively when they are left unset.
        /// </summary>
        [ValorTexto(Indice = 22, PosicaoInicial = 155, PosicaoFinal = 163, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string DataReal { get; set; } = " ";

        [ValorTexto(Indice = 23, PosicaoInicial = 163, PosicaoFinal = 178, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string ValorReal { get; set; } = " ";

        [ValorTexto(Indice = 24, PosicaoInicial = 178, PosicaoFinal = 218, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Informacoes2 { get; set; }

        [ValorTexto(Indice = 25, PosicaoInicial = 218, PosicaoFinal = 220, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler { get; set; } = " ";

        [ValorTexto(Indice = 26, PosicaoInicial = 220, PosicaoFinal = 225, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string CodigoFinalidadeTed { get; set; }

        [ValorTexto(Indice = 27, PosicaoInicial = 225, PosicaoFinal = 227, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string CodigoFinalidadeComplementar { get; set; } = "CC";

        /// <summary>
        /// The one-space initializer is widened by padding to the three blanks of positions 227 to
        /// 230; the same holds for Ocorrencias, which yields ten blanks.
        /// </summary>
        [ValorTexto(Indice = 28, PosicaoInicial = 227, PosicaoFinal = 230, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string UsoExclusivoSicredi { get; } = new string(' ', 1);

        [ValorTexto(Indice = 29, PosicaoInicial = 230, PosicaoFinal = 231, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Aviso { get; set; }

        [ValorTexto(Indice = 30, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Ocorrencias { get; } = new string(' ', 1);

        #endregion Properties
    }
}
