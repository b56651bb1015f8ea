/*
 * Completes a SegmentoJ52 line with a 77-position payment key (132 to 209) and a 32-position Txid
 * (209 to 241).
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Itau.Segmentos
{
    public class SegmentoJ52Pix : SegmentoJ52
    {
        [ValorTexto(Indice = 14, PosicaoInicial = 132, PosicaoFinal = 209)]
        public string ChavePagamento { get; set; }

        [ValorTexto(Indice = 14, PosicaoInicial = 209, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Txid { get; set; }

        public SegmentoJ52Pix()
        {
        }
    }
}
