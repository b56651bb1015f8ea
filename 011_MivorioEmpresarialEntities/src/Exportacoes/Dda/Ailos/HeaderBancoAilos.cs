/*
 * Describes one fixed-width text line, the file header of an Ailos DDA export, as a ConteudoLinha.
 * Each property carries a ValorTexto attribute that gives its order index, start and end column,
 * the side to pad on and the pad character. Read-only properties hold constant content set by
 * their initializers. The caller fills only the settable ones: company registration, account data,
 * names, remittance code, date, time and sequence. This line is marked as lot 0000 with record
 * type 0, while HeaderLoteBancoAilos uses 0001 and 1.
 */
namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Ailos
{
    using Mivorio.GeradorArquivoTexto;

    /// <summary>
    /// A field padded on the Esquerda side gets fill characters before the value, which
    /// right-aligns it, while Direita appends them after the value, which left-aligns it. So
    /// numeric codes such as CNPJ and the account use '0' on the left, and names use spaces on the
    /// right.
    /// </summary>
    public class HeaderBancoAilos : ConteudoLinha
    {
        #region Propriedades

        [ValorTexto(Indice = 1, PosicaoInicial = 0, PosicaoFinal = 3, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string NumeroBanco { get; } = "085";

        [ValorTexto(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string LoteServico { get; } = "0000";

        [ValorTexto(Indice = 3, PosicaoInicial = 9, PosicaoFinal = 9, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string TipoRegistro { get; } = "0";

        [ValorTexto(Indice = 4, PosicaoInicial = 10, PosicaoFinal = 19, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string FEBRABAN { get; } = new string(' ', 9);

        [ValorTexto(Indice = 5, PosicaoInicial = 20, PosicaoFinal = 20, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string TipoInscricaoFavorecido { get; set; }

        [ValorTexto(Indice = 6, PosicaoInicial = 21, PosicaoFinal = 35, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CNPJ { get; set; }

        [ValorTexto(Indice = 7, PosicaoInicial = 36, PosicaoFinal = 56, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string ConvenioBanco { get; } = "1";

        [ValorTexto(Indice = 8, PosicaoInicial = 56, PosicaoFinal = 61, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string AgenciaEmpresa { get; set; }

        [ValorTexto(Indice = 9, PosicaoInicial = 62, PosicaoFinal = 62, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string AgenciaDvEmpresa { get; set; }

        [ValorTexto(Indice = 10, PosicaoInicial = 63, PosicaoFinal = 75, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ContaCorrenteEmpresa { get; set; }

        [ValorTexto(Indice = 11, PosicaoInicial = 76, PosicaoFinal = 76, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string ContaCorrenteDvEmpresa { get; set; }

        [ValorTexto(Indice = 12, PosicaoInicial = 77, PosicaoFinal = 77, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string VerificadorAgencia { get; } = " ";

        [ValorTexto(Indice = 13, PosicaoInicial = 78, PosicaoFinal = 108, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeEmpresa { get; set; }

        [ValorTexto(Indice = 14, PosicaoInicial = 109, PosicaoFinal = 139, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeBanco { get; set; }

        [ValorTexto(Indice = 15, PosicaoInicial = 140, PosicaoFinal = 150, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler { get; } = new string(' ', 10);

        [ValorTexto(Indice = 16, PosicaoInicial = 151, PosicaoFinal = 151, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string CodigoRemessa { get; set; }

        /// <summary>
        /// Date and time are plain strings here, not DateTime values with a ValorData format, so
        /// the caller must format them as digits before setting them. The zero fill only pads a
        /// value that is too short.
        /// </summary>
        [ValorTexto(Indice = 17, PosicaoInicial = 152, PosicaoFinal = 160, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DataAtual { get; set; }

        [ValorTexto(Indice = 18, PosicaoInicial = 161, PosicaoFinal = 167, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string HoraAtual { get; set; }

        /// <summary>
        /// The caller sets this for each file; nothing in this class increments it.
        /// </summary>
        [ValorTexto(Indice = 19, PosicaoInicial = 168, PosicaoFinal = 174, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Sequencial { get; set; }

        [ValorTexto(Indice = 20, PosicaoInicial = 175, PosicaoFinal = 178, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string VersaoLayout { get; } = "088";

        [ValorTexto(Indice = 21, PosicaoInicial = 179, PosicaoFinal = 184, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string DensidadeGravacaoArquivo { get; } = "01600";

        [ValorTexto(Indice = 22, PosicaoInicial = 180, PosicaoFinal = 200, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string UsoReservadoBanco { get; } = new string(' ', 20);

        [ValorTexto(Indice = 23, PosicaoInicial = 201, PosicaoFinal = 220, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string UsoReservadoEmpresa { get; } = new string(' ', 20);

        [ValorTexto(Indice = 24, PosicaoInicial = 221, PosicaoFinal = 251, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Filler2 { get; } = new string(' ', 28);

        #endregion Propriedades

        public HeaderBancoAilos() : base("", false, false)
        {
        }
    }
}
