/*
 * Defines four fixed-width record layouts: a batch header and detail segments A, B and N, each a
 * ConteudoLinha subclass. The ValorTexto and ValorNumerico attributes on the properties give each
 * field a sequential Indice, start and end positions, and a pad side and character. In every class
 * each PosicaoFinal equals the next field's PosicaoInicial, and the last field ends at 241, so all
 * four records cover positions 1 to 241 with no gaps. Getter-only properties hold fixed values,
 * and callers fill the settable ones. No property here converts dates, amounts or documents, so
 * callers pass them in their final textual form.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicoob
{
    #region Header de Lote

    /// <summary>
    /// Batch header record. TipoRegistro is fixed at "1" and TipoOperacao at "C". The caller sets
    /// the lot number, TipoServico, FormaLancamento, and the company identification, account and
    /// address fields.
    /// </summary>
    public class HeaderLoteSicoob : ConteudoLinha
    {
        #region Atributos

        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco
        {
            // The same literal opens every record type in this file. SegmentoN writes it as an int
            // through ValorNumerico, but since it already has three digits, the zero padding adds
            // nothing there.
            get { return "756"; }
        }
        /// <summary>
        /// This field is four positions wide and zero-padded on the Esquerda side, so a value of 1
        /// is written as "0001". The segment classes always write lot 1 in these same positions,
        /// whatever is set here.
        /// </summary>
        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int LoteServico { get; set; }

        [ValorTexto(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9)]
        public string TipoRegistro
        {
            get { return "1"; }
        }

        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 10)]
        public string TipoOperacao
        {
            get { return "C"; }
        }

        [ValorNumerico(Indice = 5, PosicaoInicial = 10, PosicaoFinal = 12, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoServico { get; set; }

        [ValorNumerico(Indice = 6, PosicaoInicial = 12, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int FormaLancamento { get; set; }

        /// <summary>
        /// Defaults to 45 in a three-position field, so unless a caller overwrites it, the left
        /// zero padding renders it as "045".
        /// </summary>
        [ValorNumerico(Indice = 7, PosicaoInicial = 14, PosicaoFinal = 17, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int VersaoLayout { get; set; } = 45;

        [ValorTexto(Indice = 8, PosicaoInicial = 17, PosicaoFinal = 18)]
        public string Filer
        {
            get { return new string(' ', 1); }
        }

        [ValorTexto(Indice = 9, PosicaoInicial = 18, PosicaoFinal = 19, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string TipoInscricaoEmpresa { get; set; }

        /// <summary>
        /// This is a string, padded only with zeros to 14 positions: an 11-digit value gains three
        /// leading zeros. Any dots, slashes or dashes the caller leaves in are not removed here and
        /// take up positions.
        /// </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 19, PosicaoFinal = 33, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroInscricaoEmpresa { get; set; }

        /// <summary>
        /// Padded with trailing spaces up to 20 positions, unlike the numeric-looking fields around
        /// it, which are zero-padded.
        /// </summary>
        [ValorTexto(Indice = 11, PosicaoInicial = 33, PosicaoFinal = 53, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoConvenioBanco { get; set; }

        [ValorTexto(Indice = 12, PosicaoInicial = 53, PosicaoFinal = 58, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroAgenciaMantenedoraConta { get; set; }

        [ValorTexto(Indice = 13, PosicaoInicial = 58, PosicaoFinal = 59, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DigitoVerificadorAgencia { get; set; }

        [ValorTexto(Indice = 14, PosicaoInicial = 59, PosicaoFinal = 71, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroContaCorrente { get; set; }
      
        [ValorTexto(Indice = 15, PosicaoInicial = 71, PosicaoFinal = 72, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DigitoVerificadorConta { get; set; }

        [ValorTexto(Indice = 16, PosicaoInicial = 72, PosicaoFinal = 73, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string DigitoVerificadorAgenciaConta
        {
            // Has no setter, so position 72 to 73 is always a single space.
            get { return new string(' ', 1); }
        }

        [ValorTexto(Indice = 17, PosicaoInicial = 73, PosicaoFinal = 103, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeEmpresa { get; set; }

        [ValorTexto(Indice = 18, PosicaoInicial = 103, PosicaoFinal = 143, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Mensagem { get; set; }

        [ValorTexto(Indice = 19, PosicaoInicial = 143, PosicaoFinal = 173, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Logradouro { get; set; }

        [ValorTexto(Indice = 20, PosicaoInicial = 173, PosicaoFinal = 178, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Numero { get; set; }

        [ValorTexto(Indice = 21, PosicaoInicial = 178, PosicaoFinal = 193, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Complemento { get; set; }

        [ValorTexto(Indice = 22, PosicaoInicial = 193, PosicaoFinal = 213, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Cidade { get; set; }

        /// <summary>
        /// The postal code is split across two fields, five positions here and three in
        /// ComplementoCep. The caller has to divide the value, because nothing in this class does.
        /// </summary>
        [ValorTexto(Indice = 23, PosicaoInicial = 213, PosicaoFinal = 218, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CEP { get; set; }

        [ValorTexto(Indice = 24, PosicaoInicial = 218, PosicaoFinal = 221, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string ComplementoCep { get; set; }

        [ValorTexto(Indice = 25, PosicaoInicial = 221, PosicaoFinal = 223, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Estado { get; set; }

        /// <summary>
        /// Zero-padded text of two positions, so a single digit such as "1" is written as "01".
        /// </summary>
        [ValorTexto(Indice = 26, PosicaoInicial = 223, PosicaoFinal = 225, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string IndicativoFormaPagamentoServico { get; set; }

        [ValorTexto(Indice = 27, PosicaoInicial = 225, PosicaoFinal = 231, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string UsoExclusivoFebraban
        {
            // Only one space is returned for a field spanning 225 to 231. The other five positions
            // depend on the declared Direita space padding.
            get { return new string(' ', 1); }
        }

        [ValorTexto(Indice = 28, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoOcorrenciaRetorno
        {
            // Returns one space for a ten-position field (231 to 241), leaving the rest to the
            // declared space padding.
            get { return new string(' ', 1); }
        }

        #endregion

        /// <summary>
        /// Every record class in this file passes the same arguments ("", false, false) to the
        /// ConteudoLinha base.
        /// </summary>
        public HeaderLoteSicoob() : base("", false, false)
        { }
    }

    #endregion

    #region SegmentoA

    /// <summary>
    /// Detail segment "A". NumeroLote is fixed at 1 and TipoRegistro at 3, the same values that
    /// segments B and N use. The caller supplies the per-line NumeroRegistro along with the payee
    /// bank, account, date and amount fields.
    /// </summary>
    public class SegmentoA : ConteudoLinha
    {
        #region Atributos

        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco
        {
            get { return "756"; }
        }

        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroLote { get; } = 1;

        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoRegistro { get; } = 3;

        /// <summary>
        /// This five-position, zero-padded sequence is the field that distinguishes one detail line
        /// from another. Left at the int default, it is written as "00000"; setting it to 12 gives
        /// "00012".
        /// </summary>
        [ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroRegistro { get; set; }

        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Segmento { get; } = "A";

        [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 16, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string TipoMovimento { get; set; }

        /// <summary>
        /// Text zero-padded to two positions, so a caller passing "1" gets "01".
        /// </summary>
        [ValorTexto(Indice = 7, PosicaoInicial = 16, PosicaoFinal = 18, LadoPad=LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoInstrucaoMovimento { get; set; }

        [ValorNumerico(Indice = 8, PosicaoInicial = 18, PosicaoFinal = 21, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int CodigoCamaraCentralizadora { get; set; }

        [ValorTexto(Indice = 9, PosicaoInicial = 21, PosicaoFinal = 24, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoBancoFavorecido { get; set; }

        [ValorTexto(Indice = 10, PosicaoInicial = 24, PosicaoFinal = 29, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoAgencia { get; set; }

        [ValorTexto(Indice = 11, PosicaoInicial = 29, PosicaoFinal = 30, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoDigitoAgencia { get; set; }

        [ValorTexto(Indice = 12, PosicaoInicial = 30, PosicaoFinal = 42, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroContaCorrente { get; set; }

        [ValorTexto(Indice = 13, PosicaoInicial = 42, PosicaoFinal = 43, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroDigitoContaCorrente { get; set; }

        [ValorTexto(Indice = 14, PosicaoInicial = 43, PosicaoFinal = 44, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroDigitoContaAgenciaConta { get; set; }

        [ValorTexto(Indice = 15, PosicaoInicial = 44, PosicaoFinal = 74, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeFavorecido { get; set; }

        [ValorTexto(Indice = 16, PosicaoInicial = 74, PosicaoFinal = 94, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string SeuNumero { get; set; }

        [ValorTexto(Indice = 17, PosicaoInicial = 94, PosicaoFinal = 102, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DataPagamento { get; set; }

        /// <summary>
        /// Getter-only, and the three letters exactly fill positions 102 to 105.
        /// </summary>
        [ValorTexto(Indice = 18, PosicaoInicial = 102, PosicaoFinal = 105, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string TipoMoeda { get; } = "BRL";

        [ValorTexto(Indice = 19, PosicaoInicial = 105, PosicaoFinal = 120, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string QuantidadeMoeda { get; set; }

        /// <summary>
        /// The string is placed as is, with zeros added on the Esquerda side: "1050" becomes
        /// "000000000001050". No decimal handling happens in this class, so the caller decides what
        /// the digits mean.
        /// </summary>
        [ValorTexto(Indice = 20, PosicaoInicial = 120, PosicaoFinal = 135, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorPagamento { get; set; }

        [ValorTexto(Indice = 21, PosicaoInicial = 135, PosicaoFinal = 155, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NossoNumero { get; set; }

        /// <summary>
        /// DataReal and ValorReal are getter-only and initialised to 0, so their eight and fifteen
        /// positions are always filled with zeros.
        /// </summary>
        [ValorNumerico(Indice = 22, PosicaoInicial = 155, PosicaoFinal = 163, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int DataReal { get; } = 0;

        [ValorNumerico(Indice = 23, PosicaoInicial = 163, PosicaoFinal = 178, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int ValorReal { get; } = 0;

        /// <summary>
        /// Forty positions padded with spaces on the Esquerda side. Shorter text therefore ends at
        /// position 218 rather than starting at 178.
        /// </summary>
        [ValorTexto(Indice = 24, PosicaoInicial = 178, PosicaoFinal = 218, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Informacoes2 { get; set; }

        [ValorTexto(Indice = 25, PosicaoInicial = 218, PosicaoFinal = 220, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string ComplementoTpoServico { get; set; }

        [ValorTexto(Indice = 26, PosicaoInicial = 220, PosicaoFinal = 225, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoFinalidadeTed { get; set; }

        [ValorTexto(Indice = 27, PosicaoInicial = 225, PosicaoFinal = 227, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string CodigoFinalidadeComplementar { get; set; }

        [ValorTexto(Indice = 28, PosicaoInicial = 227, PosicaoFinal = 230, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string UsoExclusivoFebraban
        {
            // Supplies one space for a three-position field, so the declared space padding fills
            // the remainder.
            get { return new string(' ', 1); }
        }

        [ValorTexto(Indice = 29, PosicaoInicial = 230, PosicaoFinal = 231, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Aviso { get; set; }

        [ValorTexto(Indice = 30, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Ocorrencias
        {
            // Returns a single space across positions 231 to 241, relying on the declared padding
            // for the other nine.
            get { return new string(' ', 1); }
        }

        #endregion

        public SegmentoA() : base("", false, false)
        { }
    }

    #endregion

    #region SegmentoB

    /// <summary>
    /// Detail segment "B". It shares the first four fields with segment A, then carries the payee's
    /// inscription, address, due date and the document, abatement, discount, mora and fine amounts.
    /// </summary>
    public class SegmentoB : ConteudoLinha
    {
        #region Atributos

        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroBanco { get; } = "756";

        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int LoteServico { get; } = 1;

        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoRegistro { get; } = 3;

        [ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroRegistro { get; set; }

        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Segmento { get; } = "B";

        /// <summary>
        /// The property is initialised with one space, but the field spans positions 15 to 18,
        /// three positions wide.
        /// </summary>
        [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 18, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Cnab { get; } = new string(' ', 1);

        [ValorTexto(Indice = 7, PosicaoInicial = 18, PosicaoFinal = 19, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string TipoInscricaoFavorecido { get; set; }

        /// <summary>
        /// Zero-padded to 14 positions as a string, so an 11-digit value is written with three
        /// leading zeros, the same as the header's company inscription.
        /// </summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 19, PosicaoFinal = 33, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroInscricaoFavorecido { get; set; }

        [ValorTexto(Indice = 9, PosicaoInicial = 33, PosicaoFinal = 63, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string FavorecidoLogradouro { get; set; }

        /// <summary>
        /// Unlike the header's string Numero, this is an int, so non-digit text cannot be stored.
        /// When unset, it writes "00000".
        /// </summary>
        [ValorNumerico(Indice = 10, PosicaoInicial = 63, PosicaoFinal = 68, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int FavorecidoNumero { get; set; }

        [ValorTexto(Indice = 11, PosicaoInicial = 68, PosicaoFinal = 83, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string FavorecidoComplemento { get; set; }

        [ValorTexto(Indice = 12, PosicaoInicial = 83, PosicaoFinal = 98, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string FavorecidoBairro { get; set; }

        [ValorTexto(Indice = 13, PosicaoInicial = 98, PosicaoFinal = 118, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string FavorecidoCidade { get; set; }

        /// <summary>
        /// Unlike the header's CEP, this field pads with spaces on the Direita side, so a short
        /// value is not zero-filled.
        /// </summary>
        [ValorTexto(Indice = 14, PosicaoInicial = 118, PosicaoFinal = 123, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string FavorecidoCep { get; set; }

        [ValorTexto(Indice = 15, PosicaoInicial = 123, PosicaoFinal = 126, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string FavorecidoComplementoCep { get; set; }

        [ValorTexto(Indice = 16, PosicaoInicial = 126, PosicaoFinal = 128, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string FavorecidoEstado { get; set; }

        [ValorTexto(Indice = 17, PosicaoInicial = 128, PosicaoFinal = 136, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Vencimento { get; set; }

        /// <summary>
        /// Each of the five amount fields from here to ValorMulta is a 15-position string,
        /// zero-padded on the left and placed without conversion.
        /// </summary>
        [ValorTexto(Indice = 18, PosicaoInicial = 136, PosicaoFinal = 151, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorDocumento { get; set; }

        [ValorTexto(Indice = 19, PosicaoInicial = 151, PosicaoFinal = 166, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorAbatimento { get; set; }

        [ValorTexto(Indice = 20, PosicaoInicial = 166, PosicaoFinal = 181, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorDesconto { get; set; }

        [ValorTexto(Indice = 21, PosicaoInicial = 181, PosicaoFinal = 196, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorMora { get; set; }

        [ValorTexto(Indice = 22, PosicaoInicial = 196, PosicaoFinal = 211, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorMulta { get; set; }

        [ValorTexto(Indice = 23, PosicaoInicial = 211, PosicaoFinal = 226, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoFavorecido { get; set; }

        [ValorTexto(Indice = 24, PosicaoInicial = 226, PosicaoFinal = 227, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Aviso { get; set; }

        /// <summary>
        /// Has no setter and no initializer, so it always holds the int default 0 and writes six
        /// zeros.
        /// </summary>
        [ValorNumerico(Indice = 25, PosicaoInicial = 227, PosicaoFinal = 233, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int UsoExclusivoSiape { get; }

        [ValorTexto(Indice = 26, PosicaoInicial = 233, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string UsoExclusivoFebraban
        {
            // A single space for positions 233 to 241, with the declared padding covering the
            // rest.
            get { return new string(' ', 1); }
        }

        #endregion

        public SegmentoB() : base("", false, false)
        { }
    }

    #endregion

    #region SegmentoN

    /// <summary>
    /// Detail segment "N". It repeats the fixed bank, lot 1 and record type 3 at positions 1 to 9.
    /// Here MovimentoTipo and CodigoInstrucaoMovimento are ints, where segment A keeps the
    /// equivalent fields as strings, so values are zero-padded from numbers rather than from text.
    /// </summary>
    public class SegmentoN : ConteudoLinha
    {
        #region Atributos

        [ValorNumerico(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroBanco { get; } = 756;

        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroLote { get; } = 1;

        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int RegistroLote { get; } = 3;

        [ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroRegistro { get; set; }

        /// <summary>
        /// Padded on the Direita side, unlike the segment letters in A and B. A single letter fills
        /// the one-position field either way.
        /// </summary>
        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Seguimento { get; } = "N";

        [ValorNumerico(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 16, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int MovimentoTipo { get; set; }

        /// <summary>
        /// As an int in a two-position field, a value of 5 is written as "05".
        /// </summary>
        [ValorNumerico(Indice = 7, PosicaoInicial = 16, PosicaoFinal = 18, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int CodigoInstrucaoMovimento { get; set; }

        [ValorTexto(Indice = 8, PosicaoInicial = 18, PosicaoFinal = 38, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string SeuNumero { get; set; }

        [ValorTexto(Indice = 9, PosicaoInicial = 38, PosicaoFinal = 58, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NossoNumero { get; set; }

        [ValorTexto(Indice = 10, PosicaoInicial = 58, PosicaoFinal = 88, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeContribuinte { get; set; }

        [ValorTexto(Indice = 11, PosicaoInicial = 88, PosicaoFinal = 96, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DataPagamento { get; set; }

        [ValorTexto(Indice = 12, PosicaoInicial = 96, PosicaoFinal = 111, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorPagamento { get; set; }

        /// <summary>
        /// The widest field in these layouts: 120 positions (111 to 231), space-padded on the
        /// Esquerda side, so short text is pushed toward position 231.
        /// </summary>
        [ValorTexto(Indice = 13, PosicaoInicial = 111, PosicaoFinal = 231, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Informacoes { get; set; }

        [ValorTexto(Indice = 14, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Ocorrencias
        {
            // Supplies one space for the ten-position field at 231 to 241.
            get { return new string(' ', 1); }
        }

        #endregion

        /// <summary>
        /// Uses the same base arguments as the header and the other segments.
        /// </summary>
        public SegmentoN() : base("", false, false)
        { }
    }

    #endregion
}
