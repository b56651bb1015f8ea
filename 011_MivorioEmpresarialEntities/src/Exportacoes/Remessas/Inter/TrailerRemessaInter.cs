/*
 * Describes the closing line of an Inter remittance file. It holds a fixed record identifier 9, a
 * blank filler, and two values the caller sets: the number of boletos and this line's record
 * sequence number.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Remessas.Inter
{
    public class TrailerRemessaInter : ConteudoLinha
    {
        [ValorNumerico(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 2, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public int IdentificacaoRegistro { get; } = 9;

        /// <summary>
        /// Like the other numeric fields, this one is zero-filled on the left. Its width is 6
        /// columns (2 to 8).
        /// </summary>
        [ValorNumerico(Indice = 2, PosicaoInicial = 2, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int QuantidadeBoleto { get; set; }

        [ValorTexto(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 395, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Brancos { get; } = new string(' ', 387);

        /// <summary>
        /// Settable, unlike the header's fixed 1, so the caller must supply this line's position in
        /// the file.
        /// </summary>
        [ValorNumerico(Indice = 4, PosicaoInicial = 395, PosicaoFinal = 401, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroSequencialRegistro { get; set; }

        public TrailerRemessaInter() : base("", false, false)
        {
        }
    }
}
