/*
 * Lays out the record that closes a lot, with type 5 and lot number 1 fixed, a caller-set count
 * and value total, and constant filler up to column 241.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Banrisul
{
    public class TrailerLote : ConteudoLinha
    {
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "041";

        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int LoteServico { get; } = 1;

        [ValorTexto(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9)]
        public string TipoRegistro { get; } = "5";

        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 18)]
        public string Filler { get; } = new string(' ', 9);

        /// <summary>
        /// Six zero-padded columns like the file trailer's counts, but here an 18-column value
        /// total follows instead of a record count.
        /// </summary>
        [ValorTexto(Indice = 5, PosicaoInicial = 18, PosicaoFinal = 24, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string QuantidadeLotes { get; set; }

        /// <summary>
        /// The sum is passed as a string, so the caller must total the lot's amounts and format
        /// them as digits before assignment.
        /// </summary>
        [ValorTexto(Indice = 6, PosicaoInicial = 24, PosicaoFinal = 42, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string SomatorioValores { get; set; }

        [ValorTexto(Indice = 7, PosicaoInicial = 42, PosicaoFinal = 60)]
        public string SomatorioMoeda { get; } = new string('0', 18);

        [ValorTexto(Indice = 8, PosicaoInicial = 60, PosicaoFinal = 231)]
        public string Febranban { get; } = new string(' ', 171);

        [ValorTexto(Indice = 9, PosicaoInicial = 231, PosicaoFinal = 241)]
        public string CodigoOcorrencias { get; } = new string(' ', 10);


        public TrailerLote()
            : base("", false, false)
        {

        }
    }
}
