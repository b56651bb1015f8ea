/*
 * Data record of the same positional layout: positions 2 to 9 become the integer RPS sequence and
 * positions 11 to 20 the verification code text. Position 10 is not mapped.
 */
using Mivorio.LeitorArquivo.Atributos;

namespace Mivorio.Empresarial.Entities.Importacoes.Aidf
{
    public class DadosAidfSiappa
    {
        [DadoNumerico(PosicaoInicial = 2, PosicaoFinal = 9)]
        public int SequencialRps { get; set; }

        [DadoTexto(PosicaoInicial = 11, PosicaoFinal = 20)]
        public string CodigoVerificacao { get; set; }
    }
}
