/*
 * Lays out the header and trailer lines of one lote in the same fixed-width scheme as
 * HeaderArquivo and TrailerArquivo, as ConteudoLinha subclasses whose attributes set order,
 * positions and padding. Indice, not declaration order, numbers the fields: LoteServico is
 * declared first yet carries Indice 2 and positions 4 to 8, after NumeroBanco at 1 to 4. Leading
 * zeros in literals such as 0002 do not change the int values. Both classes cover positions 1 to
 * 241 without gaps.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.BancoDoBrasil.Lote
{
    public class HeaderLote : ConteudoLinha
    {
        [ValorNumerico(Indice = 0002, PosicaoFinal = 0008, PosicaoInicial = 0004, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int LoteServico
        {
            get;
            set;
        }
        [ValorTexto(Indice = 0001, PosicaoFinal = 0004, PosicaoInicial = 0001)]
        public string NumeroBanco { get; } = "001";
        /// <summary>
        /// TipoRegistro "1" and TipoOperacao "C" are fixed, while TipoServico and FormaLancamento
        /// are two-position ints padded with '0', so 5 becomes "05".
        /// </summary>
        [ValorTexto(Indice = 0003, PosicaoFinal = 0009, PosicaoInicial = 0008)]
        public string TipoRegistro { get; } = "1";
        [ValorTexto(Indice = 0004, PosicaoFinal = 0010, PosicaoInicial = 0009)]
        public string TipoOperacao { get; } = "C";
        [ValorNumerico(Indice = 0005, PosicaoFinal = 0012, PosicaoInicial = 0010, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoServico
        {
            get;
            set;
        }
        [ValorNumerico(Indice = 0006, PosicaoFinal = 0014, PosicaoInicial = 0012, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int FormaLancamento
        {
            get;
            set;
        }
        /// <summary>
        /// VersaoLayout is an int with a setter here, unlike the fixed string in HeaderArquivo; the
        /// literal 003 is the value 3, which the three positions 14 to 17, left-padded with '0',
        /// turn back into "003".
        /// </summary>
        [ValorNumerico(Indice = 0007, PosicaoFinal = 0017, PosicaoInicial = 0014, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int VersaoLayout { get; set; } = 003;
        [ValorTexto(Indice = 0008, PosicaoFinal = 0018, PosicaoInicial = 0017)]
        public string Filer { get; } = new string(' ', 1);
        [ValorTexto(Indice = 0009, PosicaoFinal = 0019, PosicaoInicial = 0018)]
        public string TipoInscricaoEmpresa
        {
            get;
            set;
        }
        /// <summary>
        /// The company and account fields repeat HeaderArquivo's positions 19 to 73, except that
        /// the account check digit at 71 to 72 is left-padded with '0' here.
        /// </summary>
        [ValorTexto(Indice = 0010, PosicaoFinal = 0033, PosicaoInicial = 0019, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroInscricaoEmpresa
        {
            get;
            set;
        }
        [ValorTexto(Indice = 0011, PosicaoFinal = 0053, PosicaoInicial = 0033, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoConvenioBanco
        {
            get;
            set;
        }
        [ValorTexto(Indice = 0012, PosicaoFinal = 0058, PosicaoInicial = 0053, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroAgenciaMantenedoraConta
        {
            get;
            set;
        }
        [ValorTexto(Indice = 0013, PosicaoFinal = 0059, PosicaoInicial = 0058, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DigitoVerificadorAgencia
        {
            get;
            set;
        }
        [ValorTexto(Indice = 0014, PosicaoFinal = 0071, PosicaoInicial = 0059, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroContaCorrente
        {
            get;
            set;
        }
        [ValorTexto(Indice = 0015, PosicaoFinal = 0072, PosicaoInicial = 0071, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DigitoVerificadorConta
        {
            get;
            set;
        }
        [ValorTexto(Indice = 0016, PosicaoFinal = 0073, PosicaoInicial = 0072, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string DigitoVerificadorAgenciaConta { get; } = new string(' ', 1);
        [ValorTexto(Indice = 0017, PosicaoFinal = 0103, PosicaoInicial = 0073, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeEmpresa
        {
            get;
            set;
        }
        /// <summary>
        /// Mensagem spans 40 positions, 103 to 143, right-padded with spaces.
        /// </summary>
        [ValorTexto(Indice = 0018, PosicaoFinal = 0143, PosicaoInicial = 0103, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Mensagem
        {
            get;
            set;
        }
        /// <summary>
        /// Address text fields pad with spaces on the right, so short values stay left-aligned.
        /// </summary>
        [ValorTexto(Indice = 0019, PosicaoFinal = 0173, PosicaoInicial = 0143, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Logradouro
        {
            get;
            set;
        }
        /// <summary>
        /// Numero and CEP are zero-left fields of five positions, so a street number "12" becomes
        /// "00012"; ComplementoCep and Estado follow with 3 and 2 space-padded positions.
        /// </summary>
        [ValorTexto(Indice = 0020, PosicaoFinal = 0178, PosicaoInicial = 0173, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Numero
        {
            get;
            set;
        }
        [ValorTexto(Indice = 0021, PosicaoFinal = 0193, PosicaoInicial = 0178, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Complemento
        {
            get;
            set;
        }
        [ValorTexto(Indice = 0022, PosicaoFinal = 0213, PosicaoInicial = 0193, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Cidade
        {
            get;
            set;
        }
        [ValorTexto(Indice = 0023, PosicaoFinal = 0218, PosicaoInicial = 0213, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CEP
        {
            get;
            set;
        }
        [ValorTexto(Indice = 0024, PosicaoFinal = 0221, PosicaoInicial = 0218, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string ComplementoCep
        {
            get;
            set;
        }
        [ValorTexto(Indice = 0025, PosicaoFinal = 0223, PosicaoInicial = 0221, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Estado
        {
            get;
            set;
        }
        /// <summary>
        /// UsoExclusivoFebraban pads one space to the right across the 8 positions 223 to 231;
        /// CodigoOcorrenciaRetorno then pads a single "0" with '0' across 231 to 241, giving ten
        /// zeros.
        /// </summary>
        [ValorTexto(Indice = 0027, PosicaoFinal = 0231, PosicaoInicial = 0223, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string UsoExclusivoFebraban { get; } = new string(' ', 1);
        [ValorTexto(Indice = 0028, PosicaoFinal = 0241, PosicaoInicial = 0231, LadoPad = LadoPad.Direita, CaracterPad = '0')]
        public string CodigoOcorrenciaRetorno { get; } = new string('0', 1);

        public HeaderLote() : base("", false, false)
        {
        }
    }
    /// <summary>
    /// TrailerLote marks its line with TipoRegistro 5 and leaves the counts, the sum and the notice
    /// number to the caller.
    /// </summary>
    public class TrailerLote : ConteudoLinha
    {
        [ValorNumerico(Indice = 0002, PosicaoFinal = 0008, PosicaoInicial = 0004, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int LoteServico
        {
            get;
            set;
        }
        [ValorTexto(Indice = 0001, PosicaoFinal = 0004, PosicaoInicial = 0001)]
        public string NumeroBanco { get; } = "001";
        [ValorNumerico(Indice = 0003, PosicaoFinal = 0009, PosicaoInicial = 0008, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoRegistro { get; } = 5;
        /// <summary>
        /// Filler is one space left-padded with spaces over the 9 positions 9 to 18; Filler2 does
        /// the same over the 165 positions 66 to 231.
        /// </summary>
        [ValorTexto(Indice = 0004, PosicaoFinal = 0018, PosicaoInicial = 0009, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler { get; } = new string(' ', 1);
        /// <summary>
        /// Six zero-left positions, 18 to 24: a lote of 12 registros is written "000012".
        /// </summary>
        [ValorNumerico(Indice = 0005, PosicaoFinal = 0024, PosicaoInicial = 0018, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int QuantidadeRegitrosLote
        {
            get;
            set;
        }
        /// <summary>
        /// SomatoriaValores is a string rather than a number, spread over 18 zero-left positions
        /// from 24 to 42, so "12345" becomes thirteen zeros followed by 12345.
        /// </summary>
        [ValorTexto(Indice = 0006, PosicaoFinal = 0042, PosicaoInicial = 0024, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string SomatoriaValores
        {
            get;
            set;
        }
        /// <summary>
        /// SomatoriaQuantidadeMoedas also has 18 positions but is an int, and a non-negative int
        /// has at most ten digits, which leaves at least eight leading zeros.
        /// </summary>
        [ValorNumerico(Indice = 0007, PosicaoFinal = 0060, PosicaoInicial = 0042, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int SomatoriaQuantidadeMoedas
        {
            get;
            set;
        }
        /// <summary>
        /// NumeroAvisoDebito fills 60 to 66, six positions padded with '0'.
        /// </summary>
        [ValorNumerico(Indice = 0008, PosicaoFinal = 0066, PosicaoInicial = 0060, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int NumeroAvisoDebito
        {
            get;
            set;
        }
        [ValorTexto(Indice = 0009, PosicaoFinal = 0231, PosicaoInicial = 0066, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler2 { get; } = new string(' ', 1);
        [ValorTexto(Indice = 0010, PosicaoFinal = 0241, PosicaoInicial = 0231, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoOcorrenciaRetorno { get; } = new string('0', 1);

        public TrailerLote() : base("", false, false)
        {
        }
    }
}
