/*
 * Lays out the Santander CNAB 240 lot trailer with constants for bank "033", lot 1 and record type
 * 5, then one caller-set count and 217 reserved positions. The widths are 3+4+1+9+6+217, which
 * totals 240.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Remessas.Santander.CNAB._240._2022
{
    public class TrailerLote : ConteudoLinha
    {
        [ValorTexto(PosicaoInicial = 1, PosicaoFinal = 4, Indice = 1)]
        public string NumeroBanco => "033";

        /// <summary>
        /// The int 1 reaches four positions only through the '0' left padding.
        /// </summary>
        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 4, LadoPad = LadoPad.Esquerdo, CaracterPad = '0', Indice = 2)]
        public int LoteServico => 1;

        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 1, LadoPad = LadoPad.Esquerdo, CaracterPad = '0', Indice = 3)]
        public int TipoRegistro => 5;

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 9, LadoPad = LadoPad.Direito, CaracterPad = ' ', Indice = 4)]
        public string Reservado01 => new string(' ', 1);
     
        /// <summary>
        /// This is the one count in the lot trailer, and its six positions hold up to 999999.
        /// </summary>
        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 6, LadoPad = LadoPad.Esquerdo, CaracterPad = '0', Indice = 5)]
        public int QuantidadeLotes { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 217, LadoPad = LadoPad.Direito, CaracterPad = ' ', Indice = 6)]
        public string Reservado02 => new string(' ', 1);

        public TrailerLote() : base("", false, false)
        {
        }
    }
}
