/*
 * Describes one Segment J detail line of an Ailos DDA export as a fixed-width text record. Each
 * property carries a ValorTexto attribute giving its order (Indice), its start and end positions,
 * the side to pad and the pad character. Get-only properties with initializers are fixed values
 * that are the same on every instance: bank 085, batch 0001, record type 3, segment code J,
 * movement type 0, and zero or blank filler areas. Settable properties hold the per-payment data
 * the caller assigns after construction. No value is formatted or checked here, so each one must
 * already be the text the layout expects.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Ailos
{
    public class SegmentoJ : ConteudoLinha
    {
        #region Atributos

        [ValorTexto(Indice = 1, PosicaoInicial = 0, PosicaoFinal = 3, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string NumeroBanco { get; } = "085";

        [ValorTexto(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string LoteServico { get; } = "0001";

        [ValorTexto(Indice = 3, PosicaoInicial = 9, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string TipoRegistro { get; } = "3";

        #endregion

        #region Prprietades

        [ValorTexto(Indice = 4, PosicaoInicial = 10, PosicaoFinal = 15, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string SequencialRegistroLote { get; set; }

        [ValorTexto(Indice = 5, PosicaoInicial = 16, PosicaoFinal = 16, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoSegmento { get; } = "J";

        [ValorTexto(Indice = 6, PosicaoInicial = 17, PosicaoFinal = 18, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string TipoMovimento { get; } = "0";

        [ValorTexto(Indice = 7, PosicaoInicial = 19, PosicaoFinal = 20, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string CondigoInstrucaoMovimento { get; set; }

        [ValorTexto(Indice = 8, PosicaoInicial = 21, PosicaoFinal = 66, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoBarras { get; set; }

        [ValorTexto(Indice = 9, PosicaoInicial = 67, PosicaoFinal = 97, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeCedente { get; set; }

        [ValorTexto(Indice = 10, PosicaoInicial = 98, PosicaoFinal = 106, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string DataVencimento { get; set; }

        [ValorTexto(Indice = 11, PosicaoInicial = 107, PosicaoFinal = 122, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorTitulo { get; set; }

        [ValorTexto(Indice = 12, PosicaoInicial = 123, PosicaoFinal = 138, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorDescontoAbatimento { get; set; }

        [ValorTexto(Indice = 13, PosicaoInicial = 139, PosicaoFinal = 154, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorMoraMulta { get; set; }

        [ValorTexto(Indice = 14, PosicaoInicial = 154, PosicaoFinal = 164, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string DataPagamento { get; set; }

        [ValorTexto(Indice = 15, PosicaoInicial = 165, PosicaoFinal = 178, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorPagamento { get; set; }

        [ValorTexto(Indice = 16, PosicaoInicial = 179, PosicaoFinal = 195, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string QuantidadeMoeda { get; } = new string('0', 30);

        [ValorTexto(Indice = 17, PosicaoInicial = 196, PosicaoFinal = 215, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string DoctoAtribuidoEmpresa { get; set; }

        [ValorTexto(Indice = 18, PosicaoInicial = 216, PosicaoFinal = 236, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string DoctoAtribuidoBanco { get; } = new string(' ', 30);

        [ValorTexto(Indice = 19, PosicaoInicial = 237, PosicaoFinal = 239, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string CodigoMoeda { get; set; }

        [ValorTexto(Indice = 20, PosicaoInicial = 240, PosicaoFinal = 246, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler { get; } = new string(' ', 6);

        [ValorTexto(Indice = 21, PosicaoInicial = 247, PosicaoFinal = 257, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string CodigosOcorrencias { get; } = new string(' ', 30);

        #endregion

        #region Construtor

        /// <summary>
        /// This is the only constructor, so callers set the settable properties after construction,
        /// for example with an object initializer.
        /// </summary>
        public SegmentoJ() : base("")
        { }


        #endregion

    }
}
