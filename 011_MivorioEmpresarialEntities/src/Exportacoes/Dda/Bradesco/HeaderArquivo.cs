/*
 * Describes the file header line of a fixed-width export as a ConteudoLinha whose properties each
 * carry a ValorTexto attribute giving an order (Indice) and a column span. Get-only properties
 * with initializers hold constant content, and settable ones are filled in by the caller before
 * the line is rendered. The spans abut, each PosicaoFinal being the next field's PosicaoInicial,
 * so the record runs from column 1 to 241. NumeroBanco, for example, takes columns 1 to 4 for its
 * three characters.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Bradesco
{
    public class HeaderArquivo : ConteudoLinha
    {
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "237";

        [ValorTexto(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8)]
        public string LoteServico { get; } = "0000";

        /// <summary>
        /// This int has no initializer, so it is 0 unless set, and it takes the single column 8 to
        /// 9.
        /// </summary>
        [ValorTexto(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9)]
        public int NumeroRegistro { get; set; }

        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 18)]
        public string Filler { get; } = new string(' ', 9);

        /// <summary>
        /// This field is one column wide and declares no padding, so the caller supplies exactly
        /// one character.
        /// </summary>
        [ValorTexto(Indice = 5, PosicaoInicial = 18, PosicaoFinal = 19)]
        public string TipoInscricaoEmpresa { get; set; }

        /// <summary>
        /// The 14-column span is zero-padded on the left, so an 11-digit inscription gets three
        /// leading zeros.
        /// </summary>
        [ValorTexto(Indice = 6, PosicaoInicial = 19, PosicaoFinal = 33, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroInscricaoEmpresa { get; set; }

        /// <summary>
        /// Text is left-aligned and space-filled to the 20 columns 33 to 53.
        /// </summary>
        [ValorTexto(Indice = 7, PosicaoInicial = 33, PosicaoFinal = 53, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoConvenioBanco { get; set; }

        [ValorTexto(Indice = 8, PosicaoInicial = 53, PosicaoFinal = 58, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoAgenciaMantenedoraConta { get; set; }

        [ValorTexto(Indice = 9, PosicaoInicial = 58, PosicaoFinal = 59, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroDigitoVerificadorAgencia { get; set; }

        [ValorTexto(Indice = 10, PosicaoInicial = 59, PosicaoFinal = 71, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroContaCorrente { get; set; }

        [ValorTexto(Indice = 11, PosicaoInicial = 71, PosicaoFinal = 72)]
        public string NumeroDigitoVerificadorConta { get; set; }

        /// <summary>
        /// This is a constant single space in column 72 to 73, and it cannot be set.
        /// </summary>
        [ValorTexto(Indice = 12, PosicaoInicial = 72, PosicaoFinal = 73)]
        public string NumeroDigitoVerificadorContaAgencia { get; } = new string(' ', 1);

        [ValorTexto(Indice = 13, PosicaoInicial = 73, PosicaoFinal = 103, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeEmpresa { get; set; }

        [ValorTexto(Indice = 14, PosicaoInicial = 103, PosicaoFinal = 133, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeBanco { get; set; }

        [ValorTexto(Indice = 15, PosicaoInicial = 133, PosicaoFinal = 143)]
        public string Filler2 { get; } = new string(' ', 10);

        [ValorTexto(Indice = 16, PosicaoInicial = 143, PosicaoFinal = 144)]
        public string CodigoRemessa { get; } = "1";

        /// <summary>
        /// Neither the date nor the time declares padding, so the strings set here are what fill
        /// the 8 columns 144 to 152 and the 6 columns 152 to 158.
        /// </summary>
        [ValorTexto(Indice = 17, PosicaoInicial = 144, PosicaoFinal = 152)]
        public string DataGeracao { get; set; }

        [ValorTexto(Indice = 18, PosicaoInicial = 152, PosicaoFinal = 158)]
        public string HoraGeracao { get; set; }

        /// <summary>
        /// The value is zero-padded on the left to 6 columns, so a sequence of "42" is written as
        /// "000042".
        /// </summary>
        [ValorTexto(Indice = 19, PosicaoInicial = 158, PosicaoFinal = 164, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Sequencial { get; set; }

        [ValorTexto(Indice = 20, PosicaoInicial = 164, PosicaoFinal = 167)]
        public string VersaoLayout { get; } = "089";

        /// <summary>
        /// It defaults to five zeros, exactly the width of columns 167 to 172, and the caller may
        /// overwrite it.
        /// </summary>
        [ValorTexto(Indice = 21, PosicaoInicial = 167, PosicaoFinal = 172)]
        public string Densidade { get; set; } = new string('0', 5);

        [ValorTexto(Indice = 22, PosicaoInicial = 172, PosicaoFinal = 175)]
        public string FormaPagamento { get; set; } = new string(' ', 20);

        [ValorTexto(Indice = 23, PosicaoInicial = 175, PosicaoFinal = 192)]
        public string UsoReservadoBanco { get; } = new string(' ', 20);

        [ValorTexto(Indice = 24, PosicaoInicial = 192, PosicaoFinal = 212)]
        public string UsoReservadoEmpresa { get; } = new string(' ', 20);

        [ValorTexto(Indice = 25, PosicaoInicial = 212, PosicaoFinal = 241)]
        public string Filler3 { get; } = new string(' ', 28);
    }
}
