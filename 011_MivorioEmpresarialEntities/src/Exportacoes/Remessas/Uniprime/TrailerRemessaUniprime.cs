/*
 * Describes the trailer record of the 400-character layout. It holds record type 9, then 393
 * spaces from position 2 to 395, then the six-digit NumeroSequencialRegistro that the caller
 * assigns.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Remessas.Uniprime
{
    public class TrailerRemessaUniprime : ConteudoLinha
    {
        [ValorNumerico(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 2, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public int IdentificacaoRegistro { get; } = 9;

        [ValorTexto(Indice = 2, PosicaoInicial = 2, PosicaoFinal = 395, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Brancos { get; } = new string(' ', 393);

        [ValorNumerico(Indice = 3, PosicaoInicial = 395, PosicaoFinal = 401, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroSequencialRegistro { get; set; }

        public TrailerRemessaUniprime() : base("", false, false)
        {
        }
    }
}
