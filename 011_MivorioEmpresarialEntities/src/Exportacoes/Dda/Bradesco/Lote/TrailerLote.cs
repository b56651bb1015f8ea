/*
 * Lays out the fixed-width line that closes a batch, using the same positional attributes as
 * HeaderLote. Constants fill the bank code, the record type and the blank areas. The caller sets
 * the lot number, record count, totals and notice number.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Bradesco.Lote
{
    public class TrailerLote : ConteudoLinha
    {
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "237";

        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int LoteServico { get; set; }

        /// <summary>
        /// Stored as the integer 5, whereas HeaderLote writes its record type as the string "1".
        /// </summary>
        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoRegistro { get; } = 5;

        /// <summary>
        /// One space spans positions 9 to 18, so the attribute's space padding fills the rest.
        /// </summary>
        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 18, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler { get; } = new string(' ', 1);

        [ValorNumerico(Indice = 5, PosicaoInicial = 18, PosicaoFinal = 24, LadoPad = LadoPad.Esquerda, CaracterPad ='0')]
        public int QuantidadeRegitrosLote { get; set; }

        /// <summary>
        /// This total is a string padded with zeros over eighteen positions, so the caller passes
        /// it already formatted, with no decimal conversion here.
        /// </summary>
        [ValorTexto(Indice = 6, PosicaoInicial = 24, PosicaoFinal = 42, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string SomatoriaValores { get; set; }

        [ValorNumerico(Indice = 7, PosicaoInicial = 42, PosicaoFinal = 60, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int SomatoriaQuantidadeMoedas { get; set; }

        [ValorNumerico(Indice = 8, PosicaoInicial = 60, PosicaoFinal = 66, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroAvisoDebito { get; set; }

        /// <summary>
        /// A single space stretched by padding across positions 66 to 231.
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 66, PosicaoFinal = 231, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler2 { get; } = new string(' ', 1);

        [ValorTexto(Indice = 10, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string CodigoOcorrenciaRetorno { get; } = new string(' ', 1);

    }
}
