using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Banrisul
{
    public class SegmentoI : ConteudoLinha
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
        public string CodigoSegmento { get; } = "I";

        [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 16)]
        public string TipoMovimento { get; } = "0";

        [ValorTexto(Indice = 7, PosicaoInicial = 16, PosicaoFinal = 18)]
        public string CodigoInstricao { get; } = "00";

        /// <summary>
        /// Four columns declared right-padded with spaces, so a code shorter than four characters
        /// is left-aligned.
        /// </summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 18, PosicaoFinal = 22, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoPagamentoInss { get; set; } 

        /// <summary>
        /// Fourteen columns declared left zero-padded, so a shorter identifier gains leading zeros.
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 22, PosicaoFinal = 36, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string IdendtificadorPagamento { get; set; }

        /// <summary>
        /// This date has six columns against eight for DataVencimento, so the caller formats each
        /// one to its own width before assignment.
        /// </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 36, PosicaoFinal = 42, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DataCompetenciaPagamento { get; set; }

        [ValorTexto(Indice = 11, PosicaoInicial = 42, PosicaoFinal = 50, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DataVencimento { get; set; }

        /// <summary>
        /// Amounts in this class are strings declared left zero-padded over fifteen columns each,
        /// so the caller converts values to digits.
        /// </summary>
        [ValorTexto(Indice = 12, PosicaoInicial = 50, PosicaoFinal = 65, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorInss { get; set; }

        [ValorTexto(Indice = 13, PosicaoInicial = 65, PosicaoFinal = 80)]
        public string Filler { get; } = "".PadLeft(15, '0');

        [ValorTexto(Indice = 14, PosicaoInicial = 80, PosicaoFinal = 95)]
        public string Filler2 { get; } = "".PadLeft(15, '0');

        [ValorTexto(Indice = 15, PosicaoInicial = 95, PosicaoFinal = 110, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorEntidade { get; set; }

        /// <summary>
        /// ValorMultaJuros is fixed to fifteen zeros with no setter, so this class cannot carry
        /// that amount.
        /// </summary>
        [ValorTexto(Indice = 16, PosicaoInicial = 110, PosicaoFinal = 125)]
        public string ValorMultaJuros { get; } = "".PadLeft(15, '0');

        /// <summary>
        /// Not computed here from ValorInss, ValorEntidade or ValorMultaJuros; the line carries
        /// whatever the caller assigns.
        /// </summary>
        [ValorTexto(Indice = 17, PosicaoInicial = 125, PosicaoFinal = 140, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string TotalArrecadado { get; set; }

        /// <summary>
        /// A single space, matching the one-column range 140 to 141.
        /// </summary>
        [ValorTexto(Indice = 18, PosicaoInicial = 140, PosicaoFinal = 141)]
        public string Filler3 { get; } = " ";

        [ValorTexto(Indice = 19, PosicaoInicial = 141, PosicaoFinal = 145)]
        public string AgenciaCobradora { get; } = "".PadLeft(5);

        [ValorTexto(Indice = 20, PosicaoInicial = 145, PosicaoFinal = 149)]
        public string NumeroMaquina { get; } = "".PadLeft(2);

        [ValorTexto(Indice = 21, PosicaoInicial = 149, PosicaoFinal = 152)]
        public string Ndu { get; } = "".PadLeft(3);

        [ValorTexto(Indice = 22, PosicaoInicial = 152, PosicaoFinal = 157)]
        public string Nsu { get; } = "".PadLeft(5);

        /// <summary>
        /// Fixed to thirty spaces, matching the 157 to 187 range, so no contributor name is written
        /// through this class.
        /// </summary>
        [ValorTexto(Indice = 23, PosicaoInicial = 157, PosicaoFinal = 187)]
        public string NomeContribuinte { get; } = "".PadLeft(30);

        [ValorTexto(Indice = 24, PosicaoInicial = 187, PosicaoFinal = 193)]
        public string NduArquivoRetorno { get; } = "".PadLeft(6);

        [ValorTexto(Indice = 25, PosicaoInicial = 193, PosicaoFinal = 210)]
        public string SeuNumero { get; } = "".PadLeft(17);

        [ValorTexto(Indice = 26, PosicaoInicial = 210, PosicaoFinal = 226)]
        public string Reservado { get; } = "".PadLeft(16);

        [ValorTexto(Indice = 26, PosicaoInicial = 226, PosicaoFinal = 231)]
        public string ReservadoContasAPagar { get; } = "".PadLeft(15);

        [ValorTexto(Indice = 26, PosicaoInicial = 231, PosicaoFinal = 241)]
        public string CodigoOcorrenciaRetorno { get; } = "".PadLeft(10);

        /// <summary>
        /// Passes fixed arguments to the ConteudoLinha constructor; the property initializers
        /// supply everything else.
        /// </summary>
        public SegmentoI()
            : base("", false, false)
        {
        }
    }
}
