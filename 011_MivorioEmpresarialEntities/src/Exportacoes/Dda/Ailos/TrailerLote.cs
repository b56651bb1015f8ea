/*
 * Describes the batch trailer line of an Ailos DDA export for batch 0001, marked by record type 5.
 * The caller supplies two values: a count and the sum of the batch's values, both as zero-padded
 * digit text. The currency total, debit notice number, reserved areas and occurrence codes are
 * fixed zeros or blanks.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Ailos
{
    public class TrailerLote : ConteudoLinha
    {
        #region Atributos

        [ValorTexto(Indice = 1, PosicaoInicial = 0, PosicaoFinal = 3, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string NumeroBanco { get; } = "085";

        [ValorTexto(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string LoteServico { get; } = "0001";

        [ValorTexto(Indice = 3, PosicaoInicial = 9, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string TipoRegistro { get; } = "5";

        [ValorTexto(Indice = 4, PosicaoInicial = 10, PosicaoFinal = 19, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string FEBRABAN { get; } = new string(' ', 9);

        [ValorTexto(Indice = 5, PosicaoInicial = 20, PosicaoFinal = 26, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string QuantidadeLotes { get; set; }

        [ValorTexto(Indice = 6, PosicaoInicial = 27, PosicaoFinal = 45, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string SomatorioValores { get; set; }

        [ValorTexto(Indice = 7, PosicaoInicial = 47, PosicaoFinal = 64, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string SomatorioMoeda { get; } = new string('0', 13);

        [ValorTexto(Indice = 8, PosicaoInicial = 65, PosicaoFinal = 71, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string NumeroAvisoDebito { get; } = new string(' ', 6);

        [ValorTexto(Indice = 8, PosicaoInicial = 72, PosicaoFinal = 237, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string FEBRABAN2 { get; } = new string(' ', 165);

        [ValorTexto(Indice = 8, PosicaoInicial = 238, PosicaoFinal = 249, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string CodigoOcorrencias { get; } = new string(' ', 11);


        #endregion

        #region Construtor

        public TrailerLote() : base("") { }
        #endregion


    }
}
