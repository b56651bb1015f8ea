/*
 * Extends the "B" line with fields from position 15 to 241, numbered on from Indice 6 after the
 * five inherited from SegmentoB, so the inherited and added ranges together tile the whole line.
 * Settable properties carry the address, registration and amount data supplied by the caller, and
 * get-only ones are fixed content. Four amount fields and Aviso have no setter or initializer, and
 * the constructor sets nothing, so they are always written as zeros.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Santander.Segmentos
{
    public class SegmentoBComum : SegmentoB
    {
        #region Constructors

        public SegmentoBComum() { }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Three spaces that fill positions 15 to 18 exactly.
        /// </summary>
        [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 18, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Cnab { get; } = new string(' ', 3);

        [ValorNumerico(Indice = 7, PosicaoInicial = 18, PosicaoFinal = 19, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoInscricao { get; set; }

        /// <summary>
        /// Fourteen characters, zero-padded on the left: an 11-digit number gets three leading
        /// zeros.
        /// </summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 19, PosicaoFinal = 33, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroInscricao { get; set; }

        [ValorTexto(Indice = 9, PosicaoInicial = 33, PosicaoFinal = 63, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Logradouro { get; set; }

        /// <summary>
        /// Five digits: 42 is written as "00042".
        /// </summary>
        [ValorNumerico(Indice = 10, PosicaoInicial = 63, PosicaoFinal = 68, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int Numero { get; set; }

        [ValorTexto(Indice = 11, PosicaoInicial = 68, PosicaoFinal = 83, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Complemento { get; set; }

        [ValorTexto(Indice = 12, PosicaoInicial = 83, PosicaoFinal = 98, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Bairro { get; set; }

        [ValorTexto(Indice = 13, PosicaoInicial = 98, PosicaoFinal = 118, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Cidade { get; set; }

        [ValorTexto(Indice = 14, PosicaoInicial = 118, PosicaoFinal = 123, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Cep { get; set; }

        [ValorTexto(Indice = 15, PosicaoInicial = 123, PosicaoFinal = 126, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string ComplementoCep { get; set; }

        [ValorTexto(Indice = 16, PosicaoInicial = 126, PosicaoFinal = 128, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Estado { get; set; }

        /// <summary>
        /// Eight characters padded on the left with spaces rather than zeros, taking a date string
        /// already formatted by the caller.
        /// </summary>
        [ValorTexto(Indice = 17, PosicaoInicial = 128, PosicaoFinal = 136, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Vencimento { get; set; }

        /// <summary>
        /// A string of digits supplied by the caller and zero-padded to 15 characters.
        /// </summary>
        [ValorTexto(Indice = 18, PosicaoInicial = 136, PosicaoFinal = 151, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorDocumento { get; set; }

        /// <summary>
        /// Get-only with no initializer, so this and the next three fields stay 0, and each fills
        /// its 15 characters with zeros.
        /// </summary>
        [ValorNumerico(Indice = 19, PosicaoInicial = 151, PosicaoFinal = 166, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int Abatimento { get; }

        [ValorNumerico(Indice = 20, PosicaoInicial = 166, PosicaoFinal = 181, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int Desconto { get; }

        [ValorNumerico(Indice = 21, PosicaoInicial = 181, PosicaoFinal = 196, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int Mora { get; }

        [ValorNumerico(Indice = 22, PosicaoInicial = 196, PosicaoFinal = 211, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int Multa { get; }

        /// <summary>
        /// Four characters padded on the left with zeros. For example, 9 becomes "0009".
        /// </summary>
        [ValorTexto(Indice = 23, PosicaoInicial = 211, PosicaoFinal = 215, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int HorarioEnvioTED { get; set; }

        /// <summary>
        /// Eleven spaces by default, exactly filling positions 215 to 226; the setter allows other
        /// content.
        /// </summary>
        [ValorTexto(Indice = 24, PosicaoInicial = 215, PosicaoFinal = 226, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Filler { get; set; } = new string(' ', 11);

        /// <summary>
        /// 183 is padded to "0183" in its four characters.
        /// </summary>
        [ValorNumerico(Indice = 25, PosicaoInicial = 226, PosicaoFinal = 230, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int CodigoHistoricoCredito { get; } = 183;

        [ValorNumerico(Indice = 26, PosicaoInicial = 230, PosicaoFinal = 231, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int Aviso { get; }

        /// <summary>
        /// Space-padded, unlike the other numeric fields, so the default 0 becomes nine spaces
        /// followed by "0".
        /// </summary>
        [ValorNumerico(Indice = 27, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public int Ocorrencias { get; set; }

        #endregion Properties
    }
}
