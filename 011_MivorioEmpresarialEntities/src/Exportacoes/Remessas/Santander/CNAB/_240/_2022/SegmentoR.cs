/*
 * Lays out the R segment of the same Santander CNAB 240 batch: a second and a third discount, a
 * fine with its code, date and value, and two 40-position message lines. It carries the same
 * leading constants as the P and Q segments, with the letter R. PosicaoInicial is 0 throughout,
 * and the PosicaoFinal values add up to 240. Reservado02 and Reservado03 have setters, unlike the
 * constant reserved fields elsewhere.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Remessas.Santander.CNAB._240._2022
{
    public class SegmentoR : ConteudoLinha
    {
        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 3, CaracterPad = '0', Indice = 1)]
        public int CodigoBanco => 033;

        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 4, CaracterPad = '0', Indice = 2)]
        public int NumeroLote => 000001;

        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 1, CaracterPad = '0', Indice = 3)]
        public int TipoRegistro => 3;

        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 5, CaracterPad = '0', Indice = 4)]
        public int NumeroSequencial { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 1, Indice = 5)]
        public string TipoOperacao => "R";

        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 2, CaracterPad = '0', Indice = 7)]
        public int CodigoMovimentoRemessa { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 1, CaracterPad = ' ', Indice = 6)]
        public string Reservado01 => string.Empty;

        /// <summary>
        /// CodigoDesconto2 is an int while CodigoDesconto3 is a string, and each takes one position
        /// with '0' padding.
        /// </summary>
        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 1, CaracterPad = '0', Indice = 8)]
        public int CodigoDesconto2 { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 8, CaracterPad = '0', Indice = 9)]
        public string DataDesconto2 { get; set; }

        /// <summary>
        /// Discount and fine amounts are strings here, not decimals as in SegmentoP, so the caller
        /// formats the digits.
        /// </summary>
        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 15, CaracterPad = '0', Indice = 10)]
        public string ValorConcedido2 { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 1, CaracterPad = '0', Indice = 11)]
        public string CodigoDesconto3 { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 8, CaracterPad = '0', Indice = 12)]
        public string DataDesconto3 { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 15, CaracterPad = '0', Indice = 13)]
        public string ValorConcedido3 { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 1, CaracterPad = '0', Indice = 14)]
        public string CodigoMulta { get; set; }

        /// <summary>
        /// This date pads with spaces, while the discount dates pad with '0'.
        /// </summary>
        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 8, CaracterPad = ' ', Indice = 15)]
        public string DataMulta { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 15, CaracterPad = '0', Indice = 16)]
        public string ValorASerAplicado { get; set; }

        /// <summary>
        /// Because the property is settable, its content depends on whatever the caller assigns,
        /// including leaving it unset.
        /// </summary>
        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 10, CaracterPad = ' ', Indice = 17)]
        public string Reservado02 { get; set; }

        /// <summary>
        /// Each message takes 40 positions with space padding and no LadoPad.
        /// </summary>
        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 40, CaracterPad = ' ', Indice = 18)]
        public string Mensagem3 { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 40, CaracterPad = ' ', Indice = 19)]
        public string Mensagem4 { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 61, CaracterPad = ' ', Indice = 20)]
        public string Reservado03 { get; set; }

        public SegmentoR() : base("", false, false)
        {
        }
    }
}
