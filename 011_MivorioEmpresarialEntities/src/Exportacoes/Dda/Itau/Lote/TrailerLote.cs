/*
 * Describes the trailer line that closes a lot in the second layout. It carries the lot number,
 * the record count and the summed amount set by the caller, with constant fields around them.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Itau.Lote
{
    public class TrailerLote : ConteudoLinha
    {
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "341";

        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int LoteServico { get; set; }

        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoRegistro { get; } = 5;

        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 18, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler { get; } = new string(' ', 1);

        /// <summary>
        /// The count is zero-padded to six columns, so 12 records become "000012".
        /// </summary>
        [ValorNumerico(Indice = 5, PosicaoInicial = 18, PosicaoFinal = 24, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int QuantidadeRegitrosLote { get; set; }

        /// <summary>
        /// The sum is held as text and zero-padded on the left to 18 columns, so "1050" becomes
        /// eighteen characters ending in "1050".
        /// </summary>
        [ValorTexto(Indice = 6, PosicaoInicial = 24, PosicaoFinal = 42, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string SomatoriaValores { get; set; }

        /// <summary>
        /// This property has no initializer or setter, so it stays 0. Padded on the left with '0',
        /// it fills columns 42 to 60 with zeros.
        /// </summary>
        [ValorNumerico(Indice = 7, PosicaoInicial = 42, PosicaoFinal = 60, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int Zeros { get; } 

        [ValorTexto(Indice = 9, PosicaoInicial = 60, PosicaoFinal = 231, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler2 { get; } = new string(' ', 1);

        [ValorTexto(Indice = 10, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string CodigoOcorrenciaRetorno { get; } = new string(' ', 1);
    }
}
