/*
 * Describes the lot header line of a Santander DDA export, with each property tagged with its
 * order, columns and padding for fixed-width output. The bank "033", record type "1" and operation
 * "C" are constants. VersaoLayout starts at 31 but may be changed, and the lot number, service
 * type, launch form, company identity, account, message and address come from the caller.
 * LoteServico, TipoServico, FormaLancamento and VersaoLayout are ints padded on the left with '0',
 * so 31 over 3 columns is meant to read 031. Spans run contiguously from column 1 to 241.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Santander.Lote
{
    public class HeaderLote : ConteudoLinha
    {
        public HeaderLote() : base("", false, false)
        {
        }

        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "033";
        /// <summary>
        /// HeaderArquivo fixes this value at "0000", but here the lot number is set by the caller.
        /// A value of 1 over 4 columns is meant to appear as 0001.
        /// </summary>
        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int LoteServico { get; set; }
        [ValorTexto(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9)]
        public string TipoRegistro { get; } = "1";
        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 10)]
        public string TipoOperacao { get; } = "C";
        /// <summary>
        /// TipoServico and FormaLancamento take 2 columns each, so a value of 3 is meant to appear
        /// as 03.
        /// </summary>
        [ValorNumerico(Indice = 5, PosicaoInicial = 10, PosicaoFinal = 12, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoServico { get; set; }
        [ValorNumerico(Indice = 6, PosicaoInicial = 12, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int FormaLancamento { get; set; }
        [ValorNumerico(Indice = 7, PosicaoInicial = 14, PosicaoFinal = 17, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int VersaoLayout { get; set; } = 31;
        [ValorTexto(Indice = 8, PosicaoInicial = 17, PosicaoFinal = 18)]
        public string Filer { get; } = new string(' ', 1);
        [ValorTexto(Indice = 9, PosicaoInicial = 18, PosicaoFinal = 19, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string TipoInscricaoEmpresa { get; set; }
        /// <summary>
        /// The block from column 19 to 73 uses the same spans as HeaderArquivo's company and
        /// account fields: 14, 20, 5, 1, 12, 1 and 1 columns.
        /// </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 19, PosicaoFinal = 33, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroInscricaoEmpresa { get; set; }
        [ValorTexto(Indice = 11, PosicaoInicial = 33, PosicaoFinal = 53, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CodigoConvenioBanco { get; set; }
        [ValorTexto(Indice = 12, PosicaoInicial = 53, PosicaoFinal = 58, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroAgenciaMantenedoraConta { get; set; }
        [ValorTexto(Indice = 13, PosicaoInicial = 58, PosicaoFinal = 59, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DigitoVerificadorAgencia { get; set; }
        [ValorTexto(Indice = 14, PosicaoInicial = 59, PosicaoFinal = 71, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroContaCorrente { get; set; }
        [ValorTexto(Indice = 15, PosicaoInicial = 71, PosicaoFinal = 72, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DigitoVerificadorConta { get; set; }
        [ValorTexto(Indice = 16, PosicaoInicial = 72, PosicaoFinal = 73, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string DigitoVerificadorAgenciaConta { get; } = new string(' ', 1);
        [ValorTexto(Indice = 17, PosicaoInicial = 73, PosicaoFinal = 103, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeEmpresa { get; set; }
        /// <summary>
        /// Mensagem takes 40 columns, from 103 to 143, and is right-padded with spaces.
        /// </summary>
        [ValorTexto(Indice = 18, PosicaoInicial = 103, PosicaoFinal = 143, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Mensagem { get; set; }
        /// <summary>
        /// The address text is padded on the right with spaces, like the company name and message
        /// above.
        /// </summary>
        [ValorTexto(Indice = 19, PosicaoInicial = 143, PosicaoFinal = 173, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Logradouro { get; set; }
        /// <summary>
        /// Numero and CEP are strings padded on the left with '0', so a house number "12" is meant
        /// to fill its 5 columns as 00012. The text fields around them pad on the right with
        /// spaces.
        /// </summary>
        [ValorTexto(Indice = 20, PosicaoInicial = 173, PosicaoFinal = 178, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Numero { get; set; }
        [ValorTexto(Indice = 21, PosicaoInicial = 178, PosicaoFinal = 193, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Complemento { get; set; }
        [ValorTexto(Indice = 22, PosicaoInicial = 193, PosicaoFinal = 213, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Cidade { get; set; }
        [ValorTexto(Indice = 23, PosicaoInicial = 213, PosicaoFinal = 218, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CEP { get; set; }
        /// <summary>
        /// ComplementoCep (3 columns) and Estado (2 columns) are right-padded with spaces.
        /// </summary>
        [ValorTexto(Indice = 24, PosicaoInicial = 218, PosicaoFinal = 221, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string ComplementoCep { get; set; }
        [ValorTexto(Indice = 25, PosicaoInicial = 221, PosicaoFinal = 223, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Estado { get; set; }
        /// <summary>
        /// The last two fields are one-space constants in spans of 8 and 10 columns, and right
        /// padding with spaces fills them out to column 241.
        /// </summary>
        [ValorTexto(Indice = 27, PosicaoInicial = 223, PosicaoFinal = 231, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string UsoExclusivoFebraban { get; } = new string(' ', 1);
        [ValorTexto(Indice = 28, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoOcorrenciaRetorno { get; } = new string(' ', 1);
    }
}
