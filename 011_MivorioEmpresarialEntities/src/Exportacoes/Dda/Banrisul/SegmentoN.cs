/*
 * Holds the fields common to the N detail records: the header columns, the payment reference, the
 * company name, the payment date and amount, and the closing return-code block. Indices jump from
 * 12 to 24 because subclasses declare fields 13 to 23 over columns 111 to 231. The class is
 * abstract with a protected constructor, so only a subclass can be instantiated to produce a
 * complete line.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Banrisul
{
    public abstract class SegmentoN : ConteudoLinha
    {
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "041";

        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int LoteServico { get; } = 1;

        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9)]
        public int TipoRegistro { get; } = 3;

        /// <summary>
        /// Unlike in the J records, the sequence here is an int, so the caller assigns a number
        /// rather than preformatted text.
        /// </summary>
        [ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public int SequencialRegistroLote { get; set; }

        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15)]
        public string CodigoSegmento { get; } = "N";

        [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 16)]
        public string TipoMovimento { get; } = "0";

        [ValorTexto(Indice = 7, PosicaoInicial = 16, PosicaoFinal = 18)]
        public string CodigoInstricao { get; } = "00";

        [ValorTexto(Indice = 8, PosicaoInicial = 18, PosicaoFinal = 38, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string SeuNumero { get; set; }

        /// <summary>
        /// The default of 20 spaces already fills its 20 columns.
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 38, PosicaoFinal = 58, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string NumeroDocumentoBanco { get; } = new string(' ', 20);

        [ValorTexto(Indice = 10, PosicaoInicial = 58, PosicaoFinal = 88, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeEmpresa { get; set; }

        [ValorTexto(Indice = 11, PosicaoInicial = 88, PosicaoFinal = 96, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DataPagamento { get; set; }

        [ValorTexto(Indice = 12, PosicaoInicial = 96, PosicaoFinal = 111, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorPagmaneto { get; set; }


        /// <summary>
        /// Kept in the base class so every subclass line ends with the same ten blank columns.
        /// </summary>
        [ValorTexto(Indice = 24, PosicaoInicial = 231, PosicaoFinal = 241)]
        public string CodigoOcorrenciaRetorno { get; } = new string(' ', 10);

        protected SegmentoN()
            :base("", false, false)
        {
            
        }
    }
}
