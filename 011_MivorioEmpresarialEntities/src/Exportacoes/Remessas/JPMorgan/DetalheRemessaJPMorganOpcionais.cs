/*
 * Lays out one fixed-width JPMorgan remittance detail record, the optional-data record whose type
 * code is 05, as a ConteudoLinha whose properties each carry a position range, a padding side, a
 * pad character and an Indice. Only EmailPagador and NumeroSequencialRegistro can be set, and
 * every other field is a constant or a get-only property. The ranges run end to start from 1 to
 * 401, so PosicaoFinal minus PosicaoInicial, summed over the fields, comes to 400.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Remessas.JPMorgan
{
    public class DetalheRemessaJPMorganOpcionais : ConteudoLinha
    {
        [ValorNumerico(PosicaoInicial = 1, PosicaoFinal = 2, LadoPad = LadoPad.Esquerdo, CaracterPad = '0', Indice = 1)]
        public int IdentificacaoRegistro => 05;

        [ValorTexto(PosicaoInicial = 2, PosicaoFinal = 122, LadoPad = LadoPad.Direito, CaracterPad = ' ', Indice = 2)]
        public string EmailPagador { get; set; }

        [ValorNumerico(PosicaoInicial = 122, PosicaoFinal = 124, LadoPad = LadoPad.Esquerdo, CaracterPad = '0', Indice = 3)]
        public int CodigoInscricaoSacadorAvalista { get; }

        [ValorNumerico(PosicaoInicial = 124, PosicaoFinal = 138, LadoPad = LadoPad.Esquerdo, CaracterPad = '0', Indice = 4)]
        public int NumeroInscricaoSacadorAvalista { get; }

        [ValorTexto(PosicaoInicial = 138, PosicaoFinal = 178, LadoPad = LadoPad.Direito, CaracterPad = ' ', Indice = 5)]
        public string LogradouroSacadorAvalista => new string(' ', 40);

        [ValorTexto(PosicaoInicial = 178, PosicaoFinal = 190, LadoPad = LadoPad.Direito, CaracterPad = ' ', Indice = 6)]
        public string BairroSacadorAvalista => new string(' ', 12);

        [ValorNumerico(PosicaoInicial = 190, PosicaoFinal = 198, LadoPad = LadoPad.Esquerdo, CaracterPad = '0', Indice = 7)]
        public int CepSacadorAvalista { get; }

        [ValorTexto(PosicaoInicial = 198, PosicaoFinal = 213, LadoPad = LadoPad.Direito, CaracterPad = ' ', Indice = 8)]
        public string CidadeSacadorAvalista => new string(' ', 2);

        [ValorTexto(PosicaoInicial = 213, PosicaoFinal = 215, LadoPad = LadoPad.Direito, CaracterPad = ' ', Indice = 9)]
        public string EstadoSacadorAvalista => new string(' ', 2);

        /// <summary>
        /// The range from 215 to 395 is 180 positions wide, which matches the 180 spaces returned.
        /// </summary>
        [ValorTexto(PosicaoInicial = 215, PosicaoFinal = 395, LadoPad = LadoPad.Direito, CaracterPad = ' ', Indice = 10)]
        public string Brancos => new string(' ', 180);

        [ValorNumerico(PosicaoInicial = 395, PosicaoFinal = 401, LadoPad = LadoPad.Esquerdo, CaracterPad = '0', Indice = 11)]
        public int NumeroSequencialRegistro { get; set; }

        public DetalheRemessaJPMorganOpcionais() : base("", false, false)
        {
        }
    }
}
