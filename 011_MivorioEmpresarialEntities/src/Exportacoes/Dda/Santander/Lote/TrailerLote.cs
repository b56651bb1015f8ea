/*
 * Describes the lot trailer line of a Santander DDA export: the bank "033" and record type 5 as
 * constants, then values set by the caller. Those are the lot number, record count, sum of values,
 * sum of currency quantities and debit notice number, each in fixed columns with left zero
 * padding. Two one-space constants fill the remaining columns up to 241.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Santander.Lote
{
    public class TrailerLote : ConteudoLinha
    {
        public TrailerLote() : base("", false, false)
        {
        }

        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "033";
        /// <summary>
        /// LoteServico spans 4 columns with left zero padding, the same span as in HeaderLote.
        /// </summary>
        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int LoteServico { get; set; }
        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoRegistro { get; } = 5;
        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 18, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler { get; } = new string(' ', 1);
        /// <summary>
        /// QuantidadeRegitrosLote takes 6 columns, 18 to 24, so 5 is meant to appear as 000005.
        /// </summary>
        [ValorNumerico(Indice = 5, PosicaoInicial = 18, PosicaoFinal = 24, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int QuantidadeRegitrosLote { get; set; }
        /// <summary>
        /// SomatoriaValores is a string over 18 columns, left-padded with '0', while
        /// SomatoriaQuantidadeMoedas is an int over the next 18 columns.
        /// </summary>
        [ValorTexto(Indice = 6, PosicaoInicial = 24, PosicaoFinal = 42, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string SomatoriaValores { get; set; }
        [ValorNumerico(Indice = 7, PosicaoInicial = 42, PosicaoFinal = 60, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int SomatoriaQuantidadeMoedas { get; set; }
        /// <summary>
        /// NumeroAvisoDebito uses 6 columns, 60 to 66, left-padded with '0'.
        /// </summary>
        [ValorNumerico(Indice = 8, PosicaoInicial = 60, PosicaoFinal = 66, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroAvisoDebito { get; set; }
        [ValorTexto(Indice = 9, PosicaoInicial = 66, PosicaoFinal = 231, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler2 { get; } = new string(' ', 1);
        [ValorTexto(Indice = 10, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string CodigoOcorrenciaRetorno { get; } = new string(' ', 1);
    }
}
