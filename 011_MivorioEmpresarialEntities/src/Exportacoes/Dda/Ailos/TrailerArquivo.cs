/*
 * Describes the closing trailer line of an Ailos DDA export, marked by batch 9999 and record type
 * 9. The caller sets only the batch count and the record count, both zero-padded on the left. The
 * account count, the reserved FEBRABAN area and the trailing filler are constants.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Ailos
{
    public class TrailerArquivo : ConteudoLinha
    {
        #region Atributos

        [ValorTexto(Indice = 1, PosicaoInicial = 0, PosicaoFinal = 3, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string NumeroBanco { get; } = "085";

        [ValorTexto(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string LoteServico { get; } = "9999";

        [ValorTexto(Indice = 3, PosicaoInicial = 9, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string TipoRegistro { get; } = "9";

        [ValorTexto(Indice = 4, PosicaoInicial = 10, PosicaoFinal = 19, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string FEBRABAN { get; } = new string(' ', 9);

        [ValorTexto(Indice = 5, PosicaoInicial = 20, PosicaoFinal = 26, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string QuantidadeLotes { get; set; }

        [ValorTexto(Indice = 6, PosicaoInicial = 27, PosicaoFinal = 33, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string QuantidadeRegistros { get; set; }

        [ValorTexto(Indice = 6, PosicaoInicial = 34, PosicaoFinal = 40, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string QuantidadeContas { get; } = new string('0', 6);

        [ValorTexto(Indice = 6, PosicaoInicial = 41, PosicaoFinal = 246, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler { get; } = new string(' ', 200);

        #endregion

        #region Construtor

        public TrailerArquivo() : base("") { }

        #endregion



    }
}
