/*
 * Describes the 20-character span 24 to 44 of a fixed-width line as agency, a one-space separator,
 * account and a one-character DAC. Each field's width is PosicaoFinal minus PosicaoInicial. The
 * span is the same one SegmentoA declares for AgenciaConta.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Itau.Segmentos
{
    public class ContaOutrosBancos : ConteudoLinha
    {
        /// <summary>
        /// Agency takes five positions, zero-filled on the left, so "123" is declared to become
        /// "00123".
        /// </summary>
        [ValorTexto(Indice = 1, PosicaoInicial = 24, PosicaoFinal = 29, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Agencia { get; set; }

        [ValorTexto(Indice = 2, PosicaoInicial = 29, PosicaoFinal = 30, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler { get; } = new string(' ', 1);

        /// <summary>
        /// Account takes twelve positions, zero-filled on the left, so "4567" is declared as
        /// "000000004567".
        /// </summary>
        [ValorTexto(Indice = 3, PosicaoInicial = 30, PosicaoFinal = 42, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Conta { get; set; } = new string(' ', 1);

        [ValorTexto(Indice = 4, PosicaoInicial = 42, PosicaoFinal = 43, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Filler2 { get; } = new string(' ', 1);

        [ValorTexto(Indice = 5, PosicaoInicial = 43, PosicaoFinal = 44, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Dac { get; set; }

        public ContaOutrosBancos()
            : base("", false, false)
        {
        }
    }
}
