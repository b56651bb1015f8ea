/*
 * Models the closing line of the JPMorgan layout: a fixed 9 at position 1, then 393 spaces across
 * 2–395 (the span's width equals the string length), then the caller-assigned sequence number at
 * 395–401.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Remessas.JPMorgan
{
    public class TrailerRemessaJPMorgan : ConteudoLinha
    {
        [ValorNumerico(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 2, CaracterPad = ' ')]
        public int IdentificacaoRegistro { get; } = 9;

        [ValorTexto(Indice = 2, PosicaoInicial = 2, PosicaoFinal = 395, LadoPad = LadoPad.Direito, CaracterPad = ' ')]
        public string Brancos { get; } = new string(' ', 393);

        [ValorNumerico(Indice = 3, PosicaoInicial = 395, PosicaoFinal = 401, CaracterPad = '0')]
        public int NumeroSequencialRegistro { get; set; }

        public TrailerRemessaJPMorgan() : base("", false, false) { }
    }
}
