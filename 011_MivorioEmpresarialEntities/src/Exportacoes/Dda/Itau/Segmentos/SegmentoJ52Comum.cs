/*
 * Completes a SegmentoJ52 line with a third party, the sacador, in positions 132 to 188, then
 * blanks the rest up to 241. Indice picks up at 14 after the base class's 13.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Itau.Segmentos
{
    public class SegmentoJ52Comum : SegmentoJ52
    {
        [ValorTexto(Indice = 14, PosicaoInicial = 132, PosicaoFinal = 133, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string TipoInscricaoSacador { get; set; }

        [ValorTexto(Indice = 15, PosicaoInicial = 133, PosicaoFinal = 148, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroInscricaoSacador { get; set; }

        [ValorTexto(Indice = 16, PosicaoInicial = 148, PosicaoFinal = 188, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeSacador { get; set; }

        [ValorTexto(Indice = 17, PosicaoInicial = 188, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler { get; } = new string(' ', 1);

        /// <summary>
        /// The empty body still runs SegmentoJ52's constructor through the implicit base() call.
        /// </summary>
        public SegmentoJ52Comum()
        {
        }
    }
}
