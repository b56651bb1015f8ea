/*
 * Describes the fixed-width detail line with segment letter "J", laid out like SegmentoA through
 * attributed properties that tile positions 1 to 241. The caller sets the lot and sequence
 * numbers, the instruction code, the barcode, the beneficiary name, the dates, the amounts and the
 * company document number; the remaining fields are fixed. TipoMovimento, ValorDesconto, ValorMora
 * and QuantidadeMoeda have no setter or initializer, so they are always written as zeros.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Santander.Segmentos
{
    public class SegmentoJ : ConteudoLinha
    {
        #region Constructors

        public SegmentoJ()
            : base("", false, false) { }

        #endregion Constructors

        #region Properties

        [ValorNumerico(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroBanco { get; } = 33;

        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroLote { get; set; }

        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroRegistro { get; } = 3;

        [ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroSequencialRegistroLote { get; set; }

        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoSegmentoRegistroDetalhe { get; } = "J";

        /// <summary>
        /// Always 0, written as the single character "0".
        /// </summary>
        [ValorNumerico(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 16, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoMovimento { get; }

        [ValorNumerico(Indice = 7, PosicaoInicial = 16, PosicaoFinal = 18, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int CodigoInstrucaoMovimento { get; set; }

        /// <summary>
        /// Defaults to "0", which the zero padding widens to 44 zeros when no barcode is set.
        /// </summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 18, PosicaoFinal = 62, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoBarras { get; set; } = "0";

        /// <summary>
        /// Padded on the right with spaces to 30 characters.
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 62, PosicaoFinal = 92, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeBeneficiario { get; set; }

        /// <summary>
        /// An eight-character string the caller formats; the left zero padding only fills out a
        /// shorter value.
        /// </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 92, PosicaoFinal = 100, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DataVencimento { get; set; }

        /// <summary>
        /// Amounts are strings of digits: "2500" becomes "000000000002500" in 15 characters, and
        /// ValorPagamento at 153 to 168 works the same way.
        /// </summary>
        [ValorTexto(Indice = 11, PosicaoInicial = 100, PosicaoFinal = 115, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorTitulo { get; set; }

        /// <summary>
        /// Get-only and never assigned, so this and ValorMora each write 15 zeros.
        /// </summary>
        [ValorNumerico(Indice = 12, PosicaoInicial = 115, PosicaoFinal = 130, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int ValorDesconto { get; }

        [ValorNumerico(Indice = 13, PosicaoInicial = 130, PosicaoFinal = 145, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int ValorMora { get; }

        [ValorTexto(Indice = 14, PosicaoInicial = 145, PosicaoFinal = 153, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DataPagamento { get; set; }

        [ValorTexto(Indice = 15, PosicaoInicial = 153, PosicaoFinal = 168, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorPagamento { get; set; }

        /// <summary>
        /// Another unassigned get-only field, always written as 15 zeros.
        /// </summary>
        [ValorNumerico(Indice = 16, PosicaoInicial = 168, PosicaoFinal = 183, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int QuantidadeMoeda { get; }

        /// <summary>
        /// Zero-padded on the left to 20 characters.
        /// </summary>
        [ValorTexto(Indice = 17, PosicaoInicial = 183, PosicaoFinal = 203, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroDocumentoEmpresa { get; set; }

        /// <summary>
        /// Twenty spaces filling positions 203 to 223 exactly.
        /// </summary>
        [ValorTexto(Indice = 18, PosicaoInicial = 203, PosicaoFinal = 223, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NumeroDocumentoBanco { get; } = new string(' ', 20);

        /// <summary>
        /// A fixed two-character code placed at positions 223 to 225.
        /// </summary>
        [ValorTexto(Indice = 19, PosicaoInicial = 223, PosicaoFinal = 225, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoMoeda { get; } = "09";

        [ValorTexto(Indice = 20, PosicaoInicial = 225, PosicaoFinal = 231, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CnabFebraban { get; } = new string(' ', 6);

        /// <summary>
        /// Ten spaces that close the line at position 241.
        /// </summary>
        [ValorTexto(Indice = 21, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoOcorrencia { get; } = new string(' ', 10);

        #endregion Properties
    }
}
