/*
 * Describes the first and last lines of a fixed-width bank file as ConteudoLinha subclasses from
 * Mivorio.GeradorArquivoTexto. Each property carries a ValorTexto or ValorNumerico attribute
 * giving an Indice, a PosicaoInicial and PosicaoFinal, and optionally a LadoPad side and
 * CaracterPad character. Fixed parts are get-only properties with initializers, while account,
 * company, date and count values are left for the caller to assign. Ranges are contiguous, so each
 * field's width is PosicaoFinal minus PosicaoInicial.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.BancoDoBrasil.Arquivo
{
    /// <summary>
    /// Its ranges run without gaps from 1 to 241, 240 positions in all; NumeroBanco fills 1 to 4
    /// with the three characters of "001".
    /// </summary>
    public class HeaderArquivo : ConteudoLinha
    {
        [ValorTexto(Indice = 1, PosicaoFinal = 4, PosicaoInicial = 1)]
        public string NumeroBanco { get; } = "001";
        [ValorTexto(Indice = 2, PosicaoFinal = 8, PosicaoInicial = 4)]
        public string LoteServico { get; } = "0000";
        [ValorTexto(Indice = 3, PosicaoFinal = 9, PosicaoInicial = 8)]
        public int NumeroRegistro
        {
            get;
            set;
        }
        /// <summary>
        /// Filler already holds 9 spaces, exactly the width of positions 9 to 18, so it declares no
        /// padding settings.
        /// </summary>
        [ValorTexto(Indice = 4, PosicaoFinal = 18, PosicaoInicial = 9)]
        public string Filler { get; } = new string(' ', 9);
        [ValorTexto(Indice = 5, PosicaoFinal = 19, PosicaoInicial = 18)]
        public string TipoInscricaoEmpresa
        {
            get;
            set;
        }
        /// <summary>
        /// Fourteen positions, 19 to 33, left-padded with '0': an inscription number "123" becomes
        /// eleven zeros followed by 123.
        /// </summary>
        [ValorTexto(Indice = 6, PosicaoFinal = 33, PosicaoInicial = 19, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroInscricaoEmpresa
        {
            get;
            set;
        }
        [ValorTexto(Indice = 7, PosicaoFinal = 53, PosicaoInicial = 33, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoConvenioBanco
        {
            get;
            set;
        }
        /// <summary>
        /// The agency, its check digit and the account share this zero-left scheme over widths 5, 1
        /// and 12; the account check digit at 71 to 72 has no padding set, and 72 to 73 is a fixed
        /// blank.
        /// </summary>
        [ValorTexto(Indice = 8, PosicaoFinal = 58, PosicaoInicial = 53, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoAgenciaMantenedoraConta
        {
            get;
            set;
        }
        [ValorTexto(Indice = 9, PosicaoFinal = 59, PosicaoInicial = 58, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroDigitoVerificadorAgencia
        {
            get;
            set;
        }
        [ValorTexto(Indice = 10, PosicaoFinal = 71, PosicaoInicial = 59, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroContaCorrente
        {
            get;
            set;
        }
        [ValorTexto(Indice = 11, PosicaoFinal = 72, PosicaoInicial = 71)]
        public string NumeroDigitoVerificadorConta
        {
            get;
            set;
        }
        [ValorTexto(Indice = 12, PosicaoFinal = 73, PosicaoInicial = 72)]
        public string NumeroDigitoVerificadorContaAgencia { get; } = new string(' ', 1);
        [ValorTexto(Indice = 13, PosicaoFinal = 103, PosicaoInicial = 73, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeEmpresa
        {
            get;
            set;
        }
        [ValorTexto(Indice = 14, PosicaoFinal = 133, PosicaoInicial = 103, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeBanco
        {
            get;
            set;
        }
        [ValorTexto(Indice = 15, PosicaoFinal = 143, PosicaoInicial = 133)]
        public string Filler2 { get; } = new string(' ', 10);
        [ValorTexto(Indice = 16, PosicaoFinal = 144, PosicaoInicial = 143)]
        public string CodigoRemessa { get; } = "1";
        /// <summary>
        /// DataGeracao (8 positions, 144 to 152) and HoraGeracao (6 positions, 152 to 158) declare
        /// no padding, unlike the zero-padded Sequencial that follows.
        /// </summary>
        [ValorTexto(Indice = 17, PosicaoFinal = 152, PosicaoInicial = 144)]
        public string DataGeracao
        {
            get;
            set;
        }
        [ValorTexto(Indice = 18, PosicaoFinal = 158, PosicaoInicial = 152)]
        public string HoraGeracao
        {
            get;
            set;
        }
        /// <summary>
        /// Six positions, 158 to 164, padded with '0' on the left: a sequence "7" gives "000007".
        /// </summary>
        [ValorTexto(Indice = 19, PosicaoFinal = 164, PosicaoInicial = 158, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Sequencial
        {
            get;
            set;
        }
        [ValorTexto(Indice = 20, PosicaoFinal = 167, PosicaoInicial = 164)]
        public string VersaoLayout { get; } = "003";
        /// <summary>
        /// Unlike the fixed get-only parts, Densidade has a setter, so its default of five zeros,
        /// the full width of 167 to 172, can be replaced.
        /// </summary>
        [ValorTexto(Indice = 21, PosicaoFinal = 172, PosicaoInicial = 167)]
        public string Densidade
        {
            get;
            set;
        } = new string('0', 5);
        [ValorTexto(Indice = 23, PosicaoFinal = 192, PosicaoInicial = 172)]
        public string UsoReservadoBanco { get; } = new string(' ', 20);
        [ValorTexto(Indice = 24, PosicaoFinal = 212, PosicaoInicial = 192)]
        public string UsoReservadoEmpresa { get; } = new string(' ', 20);
        [ValorTexto(Indice = 25, PosicaoFinal = 223, PosicaoInicial = 212)]
        public string UsoExclusivoFEBRABANCNABl { get; } = new string(' ', 11);
        [ValorTexto(Indice = 26, PosicaoFinal = 226, PosicaoInicial = 223)]
        public string IdentificacaoCobrancaSemPape { get; } = new string(' ', 3);
        [ValorTexto(Indice = 27, PosicaoFinal = 229, PosicaoInicial = 226)]
        public string UsoExclusivoDasVANS { get; } = new string('0', 3);
        [ValorTexto(Indice = 28, PosicaoFinal = 231, PosicaoInicial = 229)]
        public string TipoServico { get; } = new string('0', 2);
        [ValorTexto(Indice = 29, PosicaoFinal = 241, PosicaoInicial = 231)]
        public string Filler3 { get; } = new string(' ', 29);

        public HeaderArquivo() : base("", false, false)
        {
        }
    }
    public class TrailerArquivo : ConteudoLinha
    {
        [ValorTexto(Indice = 1, PosicaoFinal = 4, PosicaoInicial = 1)]
        public string NumeroBanco { get; } = "001";
        /// <summary>
        /// LoteServico and TipoRegistro are the int 9 left-padded with '9', filling 4 to 8 as
        /// "9999" and 8 to 9 as "9".
        /// </summary>
        [ValorNumerico(Indice = 2, PosicaoFinal = 8, PosicaoInicial = 4, LadoPad = LadoPad.Esquerda, CaracterPad = '9')]
        public int LoteServico { get; } = 9;
        [ValorNumerico(Indice = 3, PosicaoFinal = 9, PosicaoInicial = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '9')]
        public int TipoRegistro { get; } = 9;
        /// <summary>
        /// A single space right-padded with spaces fills the 9 positions from 9 to 18; Filler2 uses
        /// the same approach for the 211 positions from 30 to 241.
        /// </summary>
        [ValorTexto(Indice = 4, PosicaoFinal = 18, PosicaoInicial = 9, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Filler { get; } = new string(' ', 1);
        /// <summary>
        /// QuantidadeLotes and QuantidadeRegistroArquivo take six zero-left positions each, so a
        /// count of 3 becomes "000003".
        /// </summary>
        [ValorNumerico(Indice = 5, PosicaoFinal = 24, PosicaoInicial = 18, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int QuantidadeLotes
        {
            get;
            set;
        }
        [ValorNumerico(Indice = 6, PosicaoFinal = 30, PosicaoInicial = 24, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int QuantidadeRegistroArquivo
        {
            get;
            set;
        }
        [ValorTexto(Indice = 8, PosicaoFinal = 241, PosicaoInicial = 30, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Filler2 { get; } = new string(' ', 1);

        public TrailerArquivo() : base("", false, false)
        {
        }
    }
}
