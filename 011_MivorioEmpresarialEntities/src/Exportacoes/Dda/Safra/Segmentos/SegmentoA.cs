/*
 * Describes one fixed-width detail line for a Safra DDA export as a ConteudoLinha subclass. Each
 * property carries a ValorTexto or ValorNumerico attribute giving its order (Indice), its start
 * and end column, and for most fields a pad side and pad character. Properties with only a getter
 * and an initializer hold constant values, and the rest are set by the caller before the line is
 * produced. The spans run back to back from column 1 to 241, each PosicaoFinal equal to the next
 * field's PosicaoInicial, so widening or narrowing one field means shifting every field after it.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Safra.Segmentos
{
    public class SegmentoA : ConteudoLinha
    {
        public SegmentoA() : base("", false, false)
        {
        }

        /// <summary>
        /// Taking a field's width as PosicaoFinal minus PosicaoInicial, this span is 3 characters,
        /// the length of the constant "422". The same reading gives every field below its width.
        /// </summary>
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "422";
        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroLote { get; } = 1;
        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoRegistro { get; } = 3;
        /// <summary>
        /// NumeroRegistro is the only settable value in the leading block. Its attribute asks for
        /// left padding with '0' across 5 columns (9 to 14), so a value of 7 is meant to appear as
        /// 00007.
        /// </summary>
        [ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroRegistro { get; set; }
        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Segmento { get; } = "A";
        /// <summary>
        /// TipoMovimento and CodigoInstrucaoMovimento are strings padded on the left with '0' over
        /// 1 and 2 columns.
        /// </summary>
        [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 16, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string TipoMovimento { get; set; }
        [ValorTexto(Indice = 7, PosicaoInicial = 16, PosicaoFinal = 18, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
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
        /// <summary>
        /// NomeFavorecido and SeuNumero are padded on the right with spaces, so their text stays
        /// left-aligned within their 30 and 20 columns.
        /// </summary>
        [ValorTexto(Indice = 15, PosicaoInicial = 44, PosicaoFinal = 74, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeFavorecido { get; set; }
        [ValorTexto(Indice = 16, PosicaoInicial = 74, PosicaoFinal = 94, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string SeuNumero { get; set; }
        /// <summary>
        /// DataPagamento is a string over 8 columns with left zero padding, so the date appears in
        /// whatever text form the caller assigns.
        /// </summary>
        [ValorTexto(Indice = 17, PosicaoInicial = 94, PosicaoFinal = 102, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DataPagamento { get; set; }
        [ValorTexto(Indice = 18, PosicaoInicial = 102, PosicaoFinal = 105, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string TipoMoeda { get; } = "BRL";
        /// <summary>
        /// QuantidadeMoeda and ValorPagamento are strings of 15 columns each, left-padded with '0',
        /// so each amount is the text the caller assigns.
        /// </summary>
        [ValorTexto(Indice = 19, PosicaoInicial = 105, PosicaoFinal = 120, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string QuantidadeMoeda { get; set; }
        [ValorTexto(Indice = 20, PosicaoInicial = 120, PosicaoFinal = 135, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorPagamento { get; set; }
        /// <summary>
        /// NossoNumero is right-padded with spaces over 20 columns, from 135 to 155.
        /// </summary>
        [ValorTexto(Indice = 21, PosicaoInicial = 135, PosicaoFinal = 155, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NossoNumero { get; set; }
        [ValorNumerico(Indice = 22, PosicaoInicial = 155, PosicaoFinal = 163, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int DataReal { get; }
        [ValorNumerico(Indice = 23, PosicaoInicial = 163, PosicaoFinal = 178, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int ValorReal { get; }
        /// <summary>
        /// Informacoes2 covers 40 columns, from 178 to 218, with left padding by spaces.
        /// </summary>
        [ValorTexto(Indice = 24, PosicaoInicial = 178, PosicaoFinal = 218, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Informacoes2 { get; set; }
        [ValorTexto(Indice = 25, PosicaoInicial = 218, PosicaoFinal = 220, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string ComplementoTpoServico { get; set; }
        [ValorTexto(Indice = 26, PosicaoInicial = 220, PosicaoFinal = 225, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string CodigoFinalidadeTed { get; set; }
        [ValorTexto(Indice = 27, PosicaoInicial = 225, PosicaoFinal = 227, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string CodigoFinalidadeComplementar { get; set; }
        /// <summary>
        /// This constant is a single space while its span is 3 columns, and the pad settings ask
        /// for spaces to fill the rest.
        /// </summary>
        [ValorTexto(Indice = 28, PosicaoInicial = 227, PosicaoFinal = 230, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string UsoExclusivoSicredi { get; } = new string(' ', 1);
        [ValorTexto(Indice = 29, PosicaoInicial = 230, PosicaoFinal = 231, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Aviso { get; set; }
        /// <summary>
        /// Ocorrencias holds one space in a 10-column span that ends the line at column 241.
        /// </summary>
        [ValorTexto(Indice = 30, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Ocorrencias { get; } = new string(' ', 1);
    }
}
