/*
 * Describes one segment A detail line as a set of properties, each tagged with an attribute that
 * gives its field order (Indice), its character span from PosicaoInicial to PosicaoFinal (end
 * minus start is the width) and the side and character used to pad it. Fixed values are get-only
 * properties with initializers: bank "748", lote 1, record type 3, segment "A" and currency "BRL".
 * The other values are settable and filled by callers. The spans run back to back from 1 to 241,
 * so the fields cover 240 characters with no gaps.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicredi
{
    public class SegmentoA : ConteudoLinha
    {
        /// <summary>
        /// NumeroBanco is text with no padding arguments, and "748" is three characters, so it
        /// fills span 1 to 4 exactly.
        /// </summary>
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "748";
        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public int NumeroLote { get; } = 1;
        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public int TipoRegistro { get; } = 3;
        /// <summary>
        /// NumeroRegistro is the first caller-set field and has a five-character span (9 to 14)
        /// asking for left '0' fill. Nothing in this class counts lines, so the caller must assign
        /// each record's position itself.
        /// </summary>
        [ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public int NumeroRegistro { get; set; }
        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = ' ')]
        public string Segmento { get; } = "A";
        /// <summary>
        /// TipoMovimento and CodigoInstrucaoMovimento are strings that stay null until set. Their
        /// one- and two-character spans ask for left '0' fill.
        /// </summary>
        [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 16, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string TipoMovimento { get; set; }
        [ValorTexto(Indice = 7, PosicaoInicial = 16, PosicaoFinal = 18, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string CodigoInstrucaoMovimento { get; set; }
        /// <summary>
        /// CodigoCamaraCentralizadora is an int, so it is 0 when the caller leaves it unset.
        /// </summary>
        [ValorNumerico(Indice = 8, PosicaoInicial = 18, PosicaoFinal = 21, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public int CodigoCamaraCentralizadora { get; set; }
        [ValorTexto(Indice = 9, PosicaoInicial = 21, PosicaoFinal = 24, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string CodigoBancoFavorecido { get; set; }
        [ValorTexto(Indice = 10, PosicaoInicial = 24, PosicaoFinal = 29, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string CodigoAgencia { get; set; }
        [ValorTexto(Indice = 11, PosicaoInicial = 29, PosicaoFinal = 30, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string CodigoDigitoAgencia { get; set; }
        /// <summary>
        /// The account number gets a 12-character span (30 to 42). It is followed by one-character
        /// digit fields at 42 to 43 and 43 to 44.
        /// </summary>
        [ValorTexto(Indice = 12, PosicaoInicial = 30, PosicaoFinal = 42, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string NumeroContaCorrente { get; set; }
        [ValorTexto(Indice = 13, PosicaoInicial = 42, PosicaoFinal = 43, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string NumeroDigitoContaCorrente { get; set; }
        [ValorTexto(Indice = 14, PosicaoInicial = 43, PosicaoFinal = 44, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string NumeroDigitoContaAgenciaConta { get; set; }
        /// <summary>
        /// NomeFavorecido (44 to 74, 30 characters) and SeuNumero (74 to 94, 20 characters) ask for
        /// right padding with spaces. The code-like strings around them ask for left '0' fill.
        /// </summary>
        [ValorTexto(Indice = 15, PosicaoInicial = 44, PosicaoFinal = 74, LadoPad = LadoPad.DireitaPreencherCom, CaracterPad = ' ')]
        public string NomeFavorecido { get; set; }
        [ValorTexto(Indice = 16, PosicaoInicial = 74, PosicaoFinal = 94, LadoPad = LadoPad.DireitaPreencherCom, CaracterPad = ' ')]
        public string SeuNumero { get; set; }
        [ValorTexto(Indice = 17, PosicaoInicial = 94, PosicaoFinal = 102, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string DataPagamento { get; set; }
        /// <summary>
        /// TipoMoeda is fixed at "BRL", three characters, which matches span 102 to 105.
        /// </summary>
        [ValorTexto(Indice = 18, PosicaoInicial = 102, PosicaoFinal = 105, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = ' ')]
        public string TipoMoeda { get; } = "BRL";
        [ValorTexto(Indice = 19, PosicaoInicial = 105, PosicaoFinal = 120, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string QuantidadeMoeda { get; set; }
        [ValorTexto(Indice = 20, PosicaoInicial = 120, PosicaoFinal = 135, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string ValorPagamento { get; set; }
        [ValorTexto(Indice = 21, PosicaoInicial = 135, PosicaoFinal = 155, LadoPad = LadoPad.DireitaPreencherCom, CaracterPad = ' ')]
        public string NossoNumero { get; set; }
        /// <summary>
        /// DataReal and ValorReal have no setter and no initializer, so they stay 0 in every
        /// instance.
        /// </summary>
        [ValorNumerico(Indice = 22, PosicaoInicial = 155, PosicaoFinal = 163, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public int DataReal { get; }
        [ValorNumerico(Indice = 23, PosicaoInicial = 163, PosicaoFinal = 178, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public int ValorReal { get; }
        [ValorTexto(Indice = 24, PosicaoInicial = 178, PosicaoFinal = 218, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = ' ')]
        public string Informacoes2 { get; set; }
        [ValorTexto(Indice = 25, PosicaoInicial = 218, PosicaoFinal = 220, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = ' ')]
        public string ComplementoTpoServico { get; set; }
        [ValorTexto(Indice = 26, PosicaoInicial = 220, PosicaoFinal = 225, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public int CodigoFinalidadeTed { get; set; }
        [ValorTexto(Indice = 27, PosicaoInicial = 225, PosicaoFinal = 227, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = ' ')]
        public string CodigoFinalidadeComplementar { get; set; }
        [ValorTexto(Indice = 28, PosicaoInicial = 227, PosicaoFinal = 230, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = ' ')]
        public string UsoExclusivoSicredi { get; } = new string(' ', 1);
        [ValorTexto(Indice = 29, PosicaoInicial = 230, PosicaoFinal = 231, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string Aviso { get; set; }
        [ValorTexto(Indice = 30, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = ' ')]
        public string Ocorrencias { get; } = new string(' ', 1);

        /// <summary>
        /// Passes an empty string and two false flags to ConteudoLinha. All line content comes from
        /// the attributed properties, none from constructor arguments.
        /// </summary>
        public SegmentoA() : base("", false, false)
        {
        }
    }
}
