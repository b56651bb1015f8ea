/*
 * Lays out the 240-column line that closes one lot. It holds the lot number, record count, total
 * value, currency quantity and debit-notice number. The detail lines shown fix their lot at 1,
 * whereas here the caller sets the lot number.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicoob
{
    public class TrailerLoteSicoob : ConteudoLinha
    {
        public TrailerLoteSicoob() : base(string.Empty, false, false){}

        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "756";

        /// <summary>
        /// Unlike the file trailer's constant lot, this one is settable and zero-padded, so lot 1
        /// appears as 0001.
        /// </summary>
        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public int LoteServico { get; set; }

        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public int TipoRegistro { get; } = 5;

        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 18, CaracterPad = ' ', LadoPad = LadoPad.ESQUERDO)]
        public string UsoExclusivoFebraban1 { get; } = new string(' ', 1);

        [ValorNumerico(Indice = 5, PosicaoInicial = 18, PosicaoFinal = 24, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public int QuantidadeRegitrosLote { get; set; }

        /// <summary>
        /// Value and currency quantity take 18 columns each, three more than the 15-column amounts
        /// on the detail lines.
        /// </summary>
        [ValorTexto(Indice = 6, PosicaoInicial = 24, PosicaoFinal = 42, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string Valor { get; set; }

        [ValorTexto(Indice = 7, PosicaoInicial = 42, PosicaoFinal = 60, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string QuantidadeMoeda { get; set; }

        [ValorTexto(Indice = 8, PosicaoInicial = 60, PosicaoFinal = 66, CaracterPad = '0', LadoPad = LadoPad.ESQUERDO)]
        public string NumeroAvisoDebito { get; set; }

        /// <summary>
        /// Two constant fillers, 165 and 10 columns wide, close the line at 240.
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 66, PosicaoFinal = 231, CaracterPad = ' ', LadoPad = LadoPad.ESQUERDO)]
        public string UsoExclusivoFebraban2 { get; } = new string(' ', 1);

        [ValorTexto(Indice = 10, PosicaoInicial = 231, PosicaoFinal = 241, CaracterPad = ' ', LadoPad = LadoPad.ESQUERDO)]
        public string Ocorrencias { get; } = new string(' ', 1);
    }
}
