/*
 * Describes the file trailer line of a Santander DDA export: the bank "033", fixed lot and
 * record-type values, and two counts set by the caller. Those counts are the number of lots and
 * the number of records in the file, each over 6 columns left-padded with '0'. The filler fields
 * hold a single space and rely on right padding with spaces to fill columns 9 to 18 and 30 to 241.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Santander.Arquivo
{
    public class TrailerArquivo : ConteudoLinha
    {
        public TrailerArquivo() : base("", false, false)
        {
        }

        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "033";
        /// <summary>
        /// LoteServico and TipoRegistro are both the constant 9. LoteServico's attribute pads on
        /// the left with '9' across 4 columns.
        /// </summary>
        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '9')]
        public int LoteServico { get; } = 9;
        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = '9')]
        public int TipoRegistro { get; } = 9;
        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 18, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Filler { get; } = new string(' ', 1);
        [ValorNumerico(Indice = 5, PosicaoInicial = 18, PosicaoFinal = 24, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int QuantidadeLotes { get; set; }
        [ValorNumerico(Indice = 6, PosicaoInicial = 24, PosicaoFinal = 30, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int QuantidadeRegistroArquivo { get; set; }
        [ValorTexto(Indice = 8, PosicaoInicial = 30, PosicaoFinal = 241, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Filler2 { get; } = new string(' ', 1);
    }
}
