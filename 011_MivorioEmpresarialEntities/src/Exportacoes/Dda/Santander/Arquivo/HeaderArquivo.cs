/*
 * Describes the file header line of a Santander DDA export as a ConteudoLinha subclass, with one
 * property per field. Each property is tagged with its order and its start and end column, plus a
 * pad side and character where a field may be shorter than its span. Constants such as the bank
 * number "033", the lot "0000", CodigoRemessa "1" and VersaoLayout "060" are get-only
 * initializers. Company, account and generation data are set by the caller. Spans are contiguous
 * from column 1 to 241, so changing one width shifts every later field.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Santander.Arquivo
{
    public class HeaderArquivo : ConteudoLinha
    {
        public HeaderArquivo() : base("", false, false)
        {
        }

        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "033";
        [ValorTexto(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8)]
        public string LoteServico { get; } = "0000";
        [ValorTexto(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9)]
        public int NumeroRegistro { get; set; }
        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 18)]
        public string Filler { get; } = new string(' ', 9);
        [ValorTexto(Indice = 5, PosicaoInicial = 18, PosicaoFinal = 19)]
        public string TipoInscricaoEmpresa { get; set; }
        /// <summary>
        /// The company's registration number gets 14 columns, 19 to 33, left-padded with '0'.
        /// CodigoConvenioBanco gets the next 20 columns in the same way.
        /// </summary>
        [ValorTexto(Indice = 6, PosicaoInicial = 19, PosicaoFinal = 33, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroInscricaoEmpresa { get; set; }
        [ValorTexto(Indice = 7, PosicaoInicial = 33, PosicaoFinal = 53, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoConvenioBanco { get; set; }
        [ValorTexto(Indice = 8, PosicaoInicial = 53, PosicaoFinal = 58, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoAgenciaMantenedoraConta { get; set; }
        [ValorTexto(Indice = 9, PosicaoInicial = 58, PosicaoFinal = 59, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroDigitoVerificadorAgencia { get; set; }
        /// <summary>
        /// NumeroContaCorrente is left-padded with '0' across 12 columns, 59 to 71. The
        /// single-column check digit follows it.
        /// </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 59, PosicaoFinal = 71, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroContaCorrente { get; set; }
        [ValorTexto(Indice = 11, PosicaoInicial = 71, PosicaoFinal = 72)]
        public string NumeroDigitoVerificadorConta { get; set; }
        [ValorTexto(Indice = 12, PosicaoInicial = 72, PosicaoFinal = 73)]
        public string NumeroDigitoVerificadorContaAgencia { get; } = new string(' ', 1);
        /// <summary>
        /// NomeEmpresa and NomeBanco are each right-padded with spaces over 30 columns.
        /// </summary>
        [ValorTexto(Indice = 13, PosicaoInicial = 73, PosicaoFinal = 103, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeEmpresa { get; set; }
        [ValorTexto(Indice = 14, PosicaoInicial = 103, PosicaoFinal = 133, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeBanco { get; set; }
        [ValorTexto(Indice = 15, PosicaoInicial = 133, PosicaoFinal = 143)]
        public string Filler2 { get; } = new string(' ', 10);
        [ValorTexto(Indice = 16, PosicaoInicial = 143, PosicaoFinal = 144)]
        public string CodigoRemessa { get; } = "1";
        /// <summary>
        /// DataGeracao and HoraGeracao set no pad side or character, and their spans are 8 and 6
        /// columns.
        /// </summary>
        [ValorTexto(Indice = 17, PosicaoInicial = 144, PosicaoFinal = 152)]
        public string DataGeracao { get; set; }
        [ValorTexto(Indice = 18, PosicaoInicial = 152, PosicaoFinal = 158)]
        public string HoraGeracao { get; set; }
        /// <summary>
        /// Sequencial is a string over 6 columns, left-padded with '0', so "12" is meant to appear
        /// as 000012.
        /// </summary>
        [ValorTexto(Indice = 19, PosicaoInicial = 158, PosicaoFinal = 164, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Sequencial { get; set; }
        [ValorTexto(Indice = 20, PosicaoInicial = 164, PosicaoFinal = 167)]
        public string VersaoLayout { get; } = "060";
        /// <summary>
        /// Densidade can be set, but it starts as five '0' characters, which exactly fill its
        /// 5-column span.
        /// </summary>
        [ValorTexto(Indice = 21, PosicaoInicial = 167, PosicaoFinal = 172)]
        public string Densidade { get; set; } = new string('0', 5);
        /// <summary>
        /// The three trailing constants are 20, 20 and 29 spaces, each matching its span, and they
        /// close the line at column 241.
        /// </summary>
        [ValorTexto(Indice = 23, PosicaoInicial = 172, PosicaoFinal = 192)]
        public string UsoReservadoBanco { get; } = new string(' ', 20);
        [ValorTexto(Indice = 24, PosicaoInicial = 192, PosicaoFinal = 212)]
        public string UsoReservadoEmpresa { get; } = new string(' ', 20);
        [ValorTexto(Indice = 25, PosicaoInicial = 212, PosicaoFinal = 241)]
        public string Filler3 { get; } = new string(' ', 29);
    }
}
