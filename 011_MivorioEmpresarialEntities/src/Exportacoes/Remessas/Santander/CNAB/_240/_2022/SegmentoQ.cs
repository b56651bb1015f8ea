/*
 * Lays out the Q segment of the same Santander CNAB 240 batch: the payer's inscription, name and
 * address, and the final beneficiary's inscription and name. It shares the P segment's leading
 * constants (bank 33, lot 1, record type 3) but carries the letter Q. PosicaoInicial is 0
 * throughout, and the PosicaoFinal values add up to 240. Indice values 17 to 19 are declared after
 * 20 to 24, so declaration order is not field order.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Remessas.Santander.CNAB._240._2022
{
    public class SegmentoQ : ConteudoLinha
    {
        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 3, CaracterPad = '0', Indice = 1)]
        public int CodigoBanco => 033;

        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 4, CaracterPad = '0', Indice = 2)]
        public int NumeroLote => 000001;

        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 1, CaracterPad = '0', Indice = 3)]
        public int TipoRegistro => 3;

        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 5, CaracterPad = '0', Indice = 4)]
        public int NumeroSequencial { get; set; }

        /// <summary>
        /// This segment letter is the only one of the leading constants that differs from SegmentoP
        /// and SegmentoR.
        /// </summary>
        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 1, Indice = 5)]
        public string TipoOperacao => "Q";

        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 2, CaracterPad = '0', Indice = 7)]
        public int CodigoMovimentoRemessa { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 1, CaracterPad = ' ', Indice = 6)]
        public string Reservado01 => string.Empty;

        /// <summary>
        /// The inscription type is a one-digit int, while the number is 15 positions of text padded
        /// with '0'.
        /// </summary>
        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 1, CaracterPad = '0', Indice = 8)]
        public int TipoIncricaoPagador { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 15, CaracterPad = '0', Indice = 9)]
        public string NumeroInscricaoPagador { get; set; }

        /// <summary>
        /// Names and address parts pad on the right with spaces, which keeps the text left-aligned.
        /// The CEP and UF fields leave LadoPad unset.
        /// </summary>
        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 40, LadoPad = LadoPad.Direito, CaracterPad = ' ', Indice = 10)]
        public string NomePagador { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 40, LadoPad = LadoPad.Direito, CaracterPad = ' ', Indice = 11)]
        public string EnderecoPagador { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 15, LadoPad = LadoPad.Direito, CaracterPad = ' ', Indice = 12)]
        public string BairroPagador { get; set; }

        /// <summary>
        /// The postal code is split into a five-position part and a three-position suffix, so the
        /// caller divides it: 01234567 becomes "01234" and "567".
        /// </summary>
        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 5, CaracterPad = ' ', Indice = 13)]
        public string CepPagador { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 3, CaracterPad = ' ', Indice = 14)]
        public string SufixoCepPagador { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 15, LadoPad = LadoPad.Direito, CaracterPad = ' ', Indice = 15)]
        public string CidadePagador { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 2, CaracterPad = ' ', Indice = 16)]
        public string UnidadeFederacaoPagador { get; set; }

        /// <summary>
        /// Each of the four reserved fields from here returns "0" in three positions with '0'
        /// padding.
        /// </summary>
        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 3, CaracterPad = '0', Indice = 20)]
        public string Reservado02 => "0";

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 3, CaracterPad = '0', Indice = 21)]
        public string Reservado03 => "0";

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 3, CaracterPad = '0', Indice = 22)]
        public string Reservado04 => "0";

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 3, CaracterPad = '0', Indice = 23)]
        public string Reservado05 => "0";

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 19, CaracterPad = ' ', Indice = 24)]
        public string Reservado06 => string.Empty;
        
        /// <summary>
        /// These fields are declared last but numbered 17 to 19, so by Indice they sit between
        /// UnidadeFederacaoPagador (16) and Reservado02 (20).
        /// </summary>
        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 1, CaracterPad = '0', Indice = 17)]
        public int TipoInscricaoBeneficiarioFinal { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 15, CaracterPad = '0', Indice = 18)]
        public string NumeroInscricaoBeneficiarioFinal { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 40, LadoPad = LadoPad.Direito, CaracterPad = ' ', Indice = 19)]
        public string NomeBeneficiarioFinal { get; set; }

        public SegmentoQ() : base("", false, false)
        {
        }
    }
}
