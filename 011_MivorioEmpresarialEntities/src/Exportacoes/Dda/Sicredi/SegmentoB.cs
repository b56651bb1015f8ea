/*
 * Lays out one fixed-width detail line marked with segment code B, from attributed properties
 * whose start and end columns run contiguously from 1 to 241. Bank, lot and record numbers and the
 * segment code are fixed by initializers. The caller sets the sequence number, inscription,
 * address fields and the document code. The remaining amount, date and code fields have no setter.
 * The constructor adds nothing, so a new instance is ready to fill and write.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicredi
{
    public class SegmentoB : ConteudoLinha
    {
        #region Campos

        /// <summary>
        /// 748 is an int zero-padded from the left over three columns; it already has three digits,
        /// so nothing is added.
        /// </summary>
        [ValorNumerico(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroBanco { get; } = 748;

        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroLote { get; } = 1;

        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroRegistro { get; } = 3;

        /// <summary>
        /// Set per line by the caller. It spans five columns, so 7 is written as 00007.
        /// </summary>
        [ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroSequencialRegistroLote { get; set; }

        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoSegmentoRegistroDetalhe { get; } = "B";

        /// <summary>
        /// Three spaces exactly fill the 15 to 18 span.
        /// </summary>
        [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 18, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Cnab { get; } = new string(' ', 3);

        [ValorNumerico(Indice = 7, PosicaoInicial = 18, PosicaoFinal = 19, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoInscricao { get; set; }

        /// <summary>
        /// Kept as text and padded right with spaces, so digits stay left-aligned rather than
        /// zero-filled.
        /// </summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 19, PosicaoFinal = 33, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NumeroInscricao { get; set; }

        [ValorTexto(Indice = 9, PosicaoInicial = 33, PosicaoFinal = 63, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Logradouro { get; set; }

        /// <summary>
        /// An int padded with zeros, so 25 in the five columns 63 to 68 becomes 00025.
        /// </summary>
        [ValorNumerico(Indice = 10, PosicaoInicial = 63, PosicaoFinal = 68, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int Numero { get; set; }

        [ValorTexto(Indice = 11, PosicaoInicial = 68, PosicaoFinal = 83, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Complemento { get; set; }

        [ValorTexto(Indice = 12, PosicaoInicial = 83, PosicaoFinal = 98, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Bairro { get; set; }

        [ValorTexto(Indice = 13, PosicaoInicial = 98, PosicaoFinal = 118, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Cidade { get; set; }

        /// <summary>
        /// Cep and ComplementoCep are separate spans of five and three columns, so the caller
        /// splits the postal code between them.
        /// </summary>
        [ValorTexto(Indice = 14, PosicaoInicial = 118, PosicaoFinal = 123, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Cep { get; set; }

        [ValorTexto(Indice = 15, PosicaoInicial = 123, PosicaoFinal = 126, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string ComplementoCep { get; set; }

        [ValorTexto(Indice = 16, PosicaoInicial = 126, PosicaoFinal = 128, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Estado { get; set; }

        /// <summary>
        /// This field and the five amounts after it have no setter and no initializer, so each is
        /// always 0 and is written as zeros across its span.
        /// </summary>
        [ValorNumerico(Indice = 17, PosicaoInicial = 128, PosicaoFinal = 136, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int Vencimento { get; }

        [ValorNumerico(Indice = 18, PosicaoInicial = 136, PosicaoFinal = 151, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int ValorDocumento { get; }

        [ValorNumerico(Indice = 19, PosicaoInicial = 151, PosicaoFinal = 166, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int Abatimento { get; }

        [ValorNumerico(Indice = 20, PosicaoInicial = 166, PosicaoFinal = 181, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int Desconto { get; }

        [ValorNumerico(Indice = 21, PosicaoInicial = 181, PosicaoFinal = 196, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int Mora { get; }

        [ValorNumerico(Indice = 22, PosicaoInicial = 196, PosicaoFinal = 211, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int Multa { get; }

        [ValorTexto(Indice = 23, PosicaoInicial = 211, PosicaoFinal = 226, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoDocumento { get; set; }

        /// <summary>
        /// Aviso, CodigoSIAPE and CodigoISPB are likewise fixed at 0. CodigoISPB closes the line at
        /// column 241.
        /// </summary>
        [ValorNumerico(Indice = 24, PosicaoInicial = 226, PosicaoFinal = 227, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int Aviso { get; }

        [ValorNumerico(Indice = 25, PosicaoInicial = 227, PosicaoFinal = 233, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int CodigoSIAPE { get; }
        [ValorNumerico(Indice = 26, PosicaoInicial = 233, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int CodigoISPB { get; }

        #endregion

        #region Construtores

        /// <summary>
        /// Calls the ConteudoLinha base with an empty string and two false flags.
        /// </summary>
        public SegmentoB() : base("", false, false)
        {
        }

        #endregion
    }
}
