/*
 * Lays out one fixed-width header line as a set of properties, each tagged with a ValorTexto or
 * ValorNumerico attribute that gives an index, a start and end position, and a padding side and
 * character. The class derives from ConteudoLinha in the text-file generator library. Get-only
 * properties hold constants that are the same on every header. Settable ones must be filled by the
 * caller before the line is produced.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Bradesco.Lote
{
    /// <summary>
    /// The attribute ranges chain from position 1 to 241 with no gaps, each field ending where the
    /// next begins. The record-type constant here is "1"; the segment classes use 3 and the trailer
    /// uses 5.
    /// </summary>
    public class HeaderLote : ConteudoLinha
    {
        /// <summary>
        /// The attribute has no padding settings, so the constant "237" must fill positions 1 to 4
        /// by itself.
        /// </summary>
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "237";

        /// <summary>
        /// The caller sets this value, while SegmentoN and SegmentoJ52 fix their lot number at 1,
        /// so the two disagree if anything else is set here.
        /// </summary>
        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad ='0')]
        public int LoteServico { get; set; }

        [ValorTexto(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9)]
        public string TipoRegistro { get; } = "1";

        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 10)]
        public string TipoOperacao { get; } = "C";

        /// <summary>
        /// Left padding with '0' over positions 10 to 12 turns a value such as 3 into "03".
        /// </summary>
        [ValorNumerico(Indice = 5, PosicaoInicial = 10, PosicaoFinal = 12, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int TipoServico { get; set; }

        [ValorNumerico(Indice = 6, PosicaoInicial = 12, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int FormaLancamento { get; set; }

        /// <summary>
        /// Defaults to 45 and may be overwritten; over three positions it is written as "045".
        /// </summary>
        [ValorNumerico(Indice = 7, PosicaoInicial = 14, PosicaoFinal = 17, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int VersaoLayout { get; set; } = 45;

        /// <summary>
        /// A single space fills the one position from 17 to 18.
        /// </summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 17, PosicaoFinal = 18)]
        public string Filer { get; } = new string(' ', 1);

        [ValorTexto(Indice = 9, PosicaoInicial = 18, PosicaoFinal = 19, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string TipoInscricaoEmpresa { get; set; }

        /// <summary>
        /// Fourteen positions, so a shorter number is filled with zeros on the left.
        /// </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 19, PosicaoFinal = 33, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroInscricaoEmpresa { get; set; }

        /// <summary>
        /// Padded with spaces on the right, which keeps the text left-aligned across positions 33
        /// to 53.
        /// </summary>
        [ValorTexto(Indice = 11, PosicaoInicial = 33, PosicaoFinal = 53, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoConvenioBanco { get; set; }

        [ValorTexto(Indice = 12, PosicaoInicial = 53, PosicaoFinal = 58, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroAgenciaMantenedoraConta { get; set; }

        [ValorTexto(Indice = 13, PosicaoInicial = 58 , PosicaoFinal = 59, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DigitoVerificadorAgencia { get; set; }

        [ValorTexto(Indice = 14, PosicaoInicial = 59, PosicaoFinal = 71, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroContaCorrente { get; set; }

        [ValorTexto(Indice = 15, PosicaoInicial = 71, PosicaoFinal = 72, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DigitoVerificadorConta { get; set; }

        /// <summary>
        /// Fixed to one space and never set by the caller.
        /// </summary>
        [ValorTexto(Indice = 16, PosicaoInicial = 72, PosicaoFinal = 73, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string DigitoVerificadorAgenciaConta { get; } = new string(' ', 1);

        /// <summary>
        /// Thirty positions, filled with spaces on the right.
        /// </summary>
        [ValorTexto(Indice = 17, PosicaoInicial = 73, PosicaoFinal = 103, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeEmpresa { get; set; }

        [ValorTexto(Indice = 18, PosicaoInicial = 103, PosicaoFinal = 143, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Mensagem { get; set; }
        [ValorTexto(Indice = 19, PosicaoInicial = 143, PosicaoFinal = 173, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Logradouro { get; set; }
        [ValorTexto(Indice = 20, PosicaoInicial = 173, PosicaoFinal = 178, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string Numero { get; set; }
        [ValorTexto(Indice = 21, PosicaoInicial = 178, PosicaoFinal = 193, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Complemento { get; set; }

        [ValorTexto(Indice = 22, PosicaoInicial = 193, PosicaoFinal = 213, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Cidade { get; set; }

        [ValorTexto(Indice = 23, PosicaoInicial = 213, PosicaoFinal = 218, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string CEP { get; set; }

        [ValorTexto(Indice = 24, PosicaoInicial = 218, PosicaoFinal = 221, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string ComplementoCep { get; set; }

        [ValorTexto(Indice = 25, PosicaoInicial = 221, PosicaoFinal = 223, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Estado { get; set; }

        /// <summary>
        /// Fixed to "01", which fills positions 223 to 225 exactly.
        /// </summary>
        [ValorTexto(Indice = 25, PosicaoInicial = 223, PosicaoFinal = 225, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string FormaPagamentoServico { get; } = "01";

        /// <summary>
        /// Holds one space but spans positions 225 to 231, so the space padding supplies the other
        /// five.
        /// </summary>
        [ValorTexto(Indice = 27, PosicaoInicial = 225, PosicaoFinal = 231, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string UsoExclusivoFebraban { get; } = new string(' ', 1);

        /// <summary>
        /// The last field, ending the line at 241. Like the field above it, a single space is
        /// padded out to the full width.
        /// </summary>
        [ValorTexto(Indice = 28, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoOcorrenciaRetorno { get; } = new string(' ', 1);
    }
}
