/*
 * Models one segment B detail line, which carries the supplier's registration, address, due date
 * and nominal value in fixed column ranges declared by ValorTexto and ValorNumerico attributes.
 * The first five fields mirror the other segment classes except for the letter B, and
 * SequencialRegistroLote is left for the caller to number. Address parts are declared right-padded
 * with spaces, while identifiers, postal code parts, the date and the value are declared
 * left-padded with zeros. ValorAbatimento, ValorDesconto, ValorMora and ValorMulta are fixed
 * fifteen-zero strings with no setter, so this class cannot carry those amounts.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Banrisul
{
    public class SegmentoB : ConteudoLinha
    {
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "041";

        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int LoteServico { get; } = 1;

        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9)]
        public int TipoRegistro { get; } = 3;

        [ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int SequencialRegistroLote { get; set; }

        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15)]
        public string CodigoSegmento { get; } = "B";

        [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 18)]
        public string Febraban { get; } = "".PadLeft(15);

        /// <summary>
        /// Unlike the registration number that follows, this one-column field declares no padding.
        /// </summary>
        [ValorTexto(Indice = 7, PosicaoInicial = 18, PosicaoFinal = 19)]
        public string TipoInscricao { get; set; }

        [ValorTexto(Indice = 8, PosicaoInicial = 19, PosicaoFinal = 33, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroCpfCnpjFornecedor { get; set; }

        /// <summary>
        /// Thirty columns, 33 to 63; with the declared right padding, a twenty-character street
        /// gets ten trailing spaces.
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 33, PosicaoFinal = 63, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string EnderecoFornecedor { get; set; }

        [ValorTexto(Indice = 10, PosicaoInicial = 63, PosicaoFinal = 68, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NumeroEnderecoFornecedor { get; set; }

        [ValorTexto(Indice = 11, PosicaoInicial = 68, PosicaoFinal = 83, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string ComplementoFornecedor { get; set; }

        [ValorTexto(Indice = 12, PosicaoInicial = 83, PosicaoFinal = 98, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string BairroFornecedor { get; set; }

        [ValorTexto(Indice = 13, PosicaoInicial = 98, PosicaoFinal = 118, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CidadeFornecedor { get; set; }

        /// <summary>
        /// The postal code is split across two fields: five columns here and three in
        /// CepComplementoFornecedor, each declared left zero-padded.
        /// </summary>
        [ValorTexto(Indice = 14, PosicaoInicial = 118, PosicaoFinal = 123, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CepFornecedor { get; set; }

        [ValorTexto(Indice = 15, PosicaoInicial = 123, PosicaoFinal = 126, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CepComplementoFornecedor { get; set; }

        [ValorTexto(Indice = 16, PosicaoInicial = 126, PosicaoFinal = 128, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string UfFornecedor { get; set; }

        [ValorTexto(Indice = 17, PosicaoInicial = 128, PosicaoFinal = 136, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DataVencimento { get; set; }

        /// <summary>
        /// String amount, left zero-padded over fifteen columns, so the caller converts the value
        /// to digits first.
        /// </summary>
        [ValorTexto(Indice = 18, PosicaoInicial = 136, PosicaoFinal = 151, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorNominal { get; set; }

        [ValorTexto(Indice = 19, PosicaoInicial = 151, PosicaoFinal = 166)]
        public string ValorAbatimento { get; } = "".PadLeft(15, '0');

        [ValorTexto(Indice = 20, PosicaoInicial = 166, PosicaoFinal = 181)]
        public string ValorDesconto { get; } = "".PadLeft(15, '0');

        [ValorTexto(Indice = 22, PosicaoInicial = 181, PosicaoFinal = 196)]
        public string ValorMora { get; } = "".PadLeft(15, '0');

        [ValorTexto(Indice = 23, PosicaoInicial = 196, PosicaoFinal = 211)]
        public string ValorMulta { get; } = "".PadLeft(15, '0');

        /// <summary>
        /// A second settable registration field, separate from NumeroCpfCnpjFornecedor, so the
        /// caller must assign it too or it stays null.
        /// </summary>
        [ValorTexto(Indice = 24, PosicaoInicial = 211, PosicaoFinal = 226, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CpfCnpjFornecedor2 { get; set; }

        [ValorTexto(Indice = 25, PosicaoInicial = 226, PosicaoFinal = 227)]
        public string CodigoAvisoFornecedor { get; } = "0";

        [ValorTexto(Indice = 26, PosicaoInicial = 227, PosicaoFinal = 233)]
        public string Siape { get; } = "".PadLeft(6, '0');

        [ValorTexto(Indice = 27, PosicaoInicial = 233, PosicaoFinal = 241)]
        public string CodigoIspbBancoDestinatario { get; } = "".PadLeft(8, '0');

        /// <summary>
        /// Passes fixed arguments to the ConteudoLinha constructor; all constants come from the
        /// property initializers.
        /// </summary>
        public SegmentoB()
            : base("", false, false)
        {
        }
    }
}
