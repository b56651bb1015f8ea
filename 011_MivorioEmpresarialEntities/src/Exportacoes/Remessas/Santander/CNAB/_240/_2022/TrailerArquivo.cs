/*
 * Lays out the Santander CNAB 240 file trailer with constants for bank "033", lot 9999 and record
 * type 9, followed by the caller-set counts of lots and of records in the file. The widths are
 * 3+4+1+9+6+6+211, which totals 240.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Remessas.Santander.CNAB._240._2022
{
    public class TrailerArquivo : ConteudoLinha
    {
        /// <summary>
        /// Because this is a string literal, "033" keeps its leading zero, unlike the int
        /// CodigoBanco in the segments.
        /// </summary>
        [ValorTexto(PosicaoInicial = 1, PosicaoFinal = 4, Indice = 1)]
        public string NumeroBanco => "033";

        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 4, LadoPad = LadoPad.Esquerdo, CaracterPad = '9', Indice = 2)]
        public int LoteServico => 9999;

        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 1, LadoPad = LadoPad.Esquerdo, CaracterPad = '9', Indice = 3)]
        public int TipoRegistro => 9;

        /// <summary>
        /// The property returns one space but spans nine positions.
        /// </summary>
        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 9, LadoPad = LadoPad.Direito, CaracterPad = ' ', Indice = 4)]
        public string Reservado01 => new string(' ', 1);

        /// <summary>
        /// Both counts are set by the caller, and their six positions hold up to 999999.
        /// </summary>
        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 6, LadoPad = LadoPad.Esquerdo, CaracterPad = '0', Indice = 5)]
        public int QuantidadeLotes { get; set; }

        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 6, LadoPad = LadoPad.Esquerdo, CaracterPad = '0', Indice = 6)]
        public int QuantidadeRegistroArquivo { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 211, LadoPad = LadoPad.Direito, CaracterPad = ' ', Indice = 7)]
        public string Reservado02 => new string(' ', 1);

        public TrailerArquivo() : base("", false, false)
        {
        }
    }
}
