/*
 * Lays out the P segment of a Santander CNAB 240 remittance batch as a ConteudoLinha: one detail
 * line with the title's account data, document number, due and issue dates, nominal value,
 * interest, discount, abatement, protest and write-off settings. PosicaoInicial is 0 throughout,
 * and the PosicaoFinal values add up to 240. The bank, lot, record type, segment letter, species
 * and acceptance fields are constants, and the caller fills the rest, including NumeroSequencial
 * for each line. Indice numbers do not always follow declaration order.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Remessas.Santander.CNAB._240._2022
{
    public class SegmentoP : ConteudoLinha
    {
        /// <summary>
        /// 033 is the decimal int 33, because C# has no octal literals, so the third character has
        /// to come from the '0' pad character.
        /// </summary>
        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 3, CaracterPad = '0', Indice = 1)]
        public int CodigoBanco => 033;

        /// <summary>
        /// 000001 is likewise just 1, padded out to four positions.
        /// </summary>
        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 4, CaracterPad = '0', Indice = 2)]
        public int NumeroLote => 000001;

        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 1, CaracterPad = '0', Indice = 3)]
        public int TipoRegistro => 3;

        /// <summary>
        /// This is set by the caller for each line, and its five positions hold up to 99999.
        /// </summary>
        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 5, CaracterPad = '0', Indice = 4)]
        public int NumeroSequencial { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 1, Indice = 5)]
        public string TipoOperacao => "P";

        /// <summary>
        /// This field is declared before Reservado01, yet its Indice is 7 and Reservado01's is 6,
        /// so the Indice sequence puts Reservado01 first.
        /// </summary>
        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 2, CaracterPad = '0', Indice = 7)]
        public int CodigoMovimentoRemessa { get; set; }

        /// <summary>
        /// The property returns an empty string, so its single position can only come from the ' '
        /// pad character.
        /// </summary>
        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 1, CaracterPad = ' ', Indice = 6)]
        public string Reservado01 => string.Empty;

        /// <summary>
        /// The bank and account numbers are held as text with '0' padding, so any leading zeros the
        /// caller supplies are kept.
        /// </summary>
        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 4, CaracterPad = '0', Indice = 8)]
        public string AgenciaDestinatario { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 1, CaracterPad = '0', Indice = 9)]
        public string AgenciaDestinatarioDigitoVerificador { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 9, CaracterPad = '0', Indice = 10)]
        public string NumeroContaCorrente { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 1, CaracterPad = '0', Indice = 11)]
        public string NumeroContaCorrenteDigitoVerificador { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 9, CaracterPad = '0', Indice = 12)]
        public string ContaCobrancaDestinatario { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 1, CaracterPad = '0', Indice = 13)]
        public string ContaCobrancaDestinatarioDigitoVerificador { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 2, CaracterPad = ' ', Indice = 14)]
        public string Reservado02 => string.Empty;

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 13, CaracterPad = '0', Indice = 15)]
        public string IdentificacaoBoletoBanco { get; set; }

        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 1, CaracterPad = '0', Indice = 16)]
        public int TipoCobranca { get; set; }

        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 1, CaracterPad = '0', Indice = 17)]
        public int FormaCadastramento => 1;

        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 1, CaracterPad = '0', Indice = 18)]
        public int TipoDocumento => 1;

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 1, CaracterPad = ' ', Indice = 19)]
        public string Reservado03 => string.Empty;

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 1, CaracterPad = ' ', Indice = 20)]
        public string Reservado04 => string.Empty;

        /// <summary>
        /// An int holds at most 10 digits (2147483647), so at least five of these 15 positions
        /// always come from padding.
        /// </summary>
        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 15, CaracterPad = '0', Indice = 21)]
        public int NumeroDocumento { get; set; }

        /// <summary>
        /// The date is kept as text with no pad character, so the caller formats it before
        /// assigning, and nothing here converts a DateTime.
        /// </summary>
        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 8, Indice = 22)]
        public string DataVencimento { get; set; }

        /// <summary>
        /// Money amounts in this segment are decimals in 15 positions with '0' padding, apart from
        /// ValorMora.
        /// </summary>
        [ValorDecimal(PosicaoInicial = 0, PosicaoFinal = 15, CaracterPad = '0', UsarCaraterDecimal = false, Indice = 23)]
        public decimal ValorNominal { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 4, CaracterPad = '0', Indice = 24)]
        public string AgenciaCobrancaFIDC { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 1, CaracterPad = '0', Indice = 25)]
        public string AgenciaCobrancaFIDCDigitoVerificador { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 1, CaracterPad = ' ', Indice = 26)]
        public string Reservado05 => string.Empty;

        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 2, CaracterPad = '0', Indice = 27)]
        public int EspecieBoleto => 2;

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 1, CaracterPad = ' ', Indice = 28)]
        public string IdentificacaoAceite => "N";

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 8, Indice = 29)]
        public string DataEmissao { get; set; }

        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 1, CaracterPad = '0', Indice = 30)]
        public int CodigoJurosMora { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 8, Indice = 31)]
        public string DataJurosMora { get; set; }

        /// <summary>
        /// Unlike ValorDesconto and ValorAbatimento, this is a string, so the caller formats its
        /// digits before assigning them.
        /// </summary>
        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 15, CaracterPad = '0', Indice = 32)]
        public string ValorMora { get; set; }

        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 1, CaracterPad = '0', Indice = 33)]
        public int CodigoDesconto { get; set; }

        /// <summary>
        /// This date pads with '0', whereas DataVencimento, DataEmissao and DataJurosMora set no
        /// pad character.
        /// </summary>
        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 8, CaracterPad = '0', Indice = 34)]
        public string DataDesconto { get; set; }

        [ValorDecimal(PosicaoInicial = 0, PosicaoFinal = 15, CaracterPad = '0', UsarCaraterDecimal = false, Indice = 35)]
        public decimal ValorDesconto { get; set; }

        [ValorDecimal(PosicaoInicial = 0, PosicaoFinal = 15, CaracterPad = '0', UsarCaraterDecimal = false, Indice = 36)]
        public decimal PercentualIOF { get; set; }

        [ValorDecimal(PosicaoInicial = 0, PosicaoFinal = 15, CaracterPad = '0', UsarCaraterDecimal = false, Indice = 37)]
        public decimal ValorAbatimento { get; set; }

        /// <summary>
        /// The value is fixed as empty across 25 positions, so nothing the caller does reaches this
        /// field.
        /// </summary>
        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 25, CaracterPad = ' ', Indice = 38)]
        public string IdentificacaoBoleto => string.Empty;

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 1, CaracterPad = ' ', Indice = 39)]
        public string CodigoProtesto { get; set; }

        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 2, CaracterPad = '0', Indice = 40)]
        public int NumeroDiasProtesto { get; set; }

        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 1, CaracterPad = ' ', Indice = 41)]
        public string CodigoBaixa { get; set; }

        /// <summary>
        /// Unlike the other reserved fields, this one returns "0" instead of an empty string.
        /// </summary>
        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 1, CaracterPad = '0', Indice = 42)]
        public string Reservado06 => "0";

        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 2, CaracterPad = '0', Indice = 43)]
        public int NumeroDiasBaixa { get; set; }

        /// <summary>
        /// There is no setter and no initializer, so CodigoMoeda is always 0.
        /// </summary>
        [ValorNumerico(PosicaoInicial = 0, PosicaoFinal = 2, CaracterPad = '0', Indice = 44)]
        public int CodigoMoeda { get; }

        /// <summary>
        /// These 11 positions close the line and bring the widths to 240.
        /// </summary>
        [ValorTexto(PosicaoInicial = 0, PosicaoFinal = 11, CaracterPad = ' ', Indice = 45)]
        public string Reservado07 => string.Empty;

        /// <summary>
        /// The constructor takes no parameters, so an instance is created first and then filled
        /// through its setters.
        /// </summary>
        public SegmentoP() : base("", false, false)
        {
        }
    }
}
