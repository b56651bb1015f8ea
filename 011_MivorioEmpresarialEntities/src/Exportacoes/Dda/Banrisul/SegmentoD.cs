/*
 * Models one segment D detail line whose caller-set data are the bar code, payment date and
 * payment value. After the shared five-field prefix, every other field is a fixed blank or
 * constant. SequencialRegistroLote stays settable so the caller can number the record within its
 * lot.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Banrisul
{
    public class SegmentoD : ConteudoLinha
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
        public string CodigoSegmento { get; } = "D";

        [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 16)]
        public string TipoMovimento { get; } = "0";

        [ValorTexto(Indice = 7, PosicaoInicial = 16, PosicaoFinal = 18)]
        public string CodigoInstricao { get; } = "00";

        /// <summary>
        /// Forty-eight columns, 18 to 66, declared right-padded with spaces, so a shorter code
        /// keeps its leading characters at column 18.
        /// </summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 18, PosicaoFinal = 66, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string CodigoBarra { get; set; }

        /// <summary>
        /// String date in eight columns; any formatting happens before assignment.
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 66, PosicaoFinal = 74, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string DataPagamento { get; set; }

        /// <summary>
        /// Fifteen-column amount held as a string and declared left zero-padded, so converting the
        /// value to digits is the caller's job.
        /// </summary>
        [ValorTexto(Indice = 10, PosicaoInicial = 74, PosicaoFinal = 89, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public string ValorPagamento { get; set; }

        [ValorTexto(Indice = 11, PosicaoInicial = 89, PosicaoFinal = 110)]
        public string Filler { get; } = "".PadLeft(11);

        /// <summary>
        /// PadLeft(60) yields sixty spaces, matching the 110 to 170 range, so this block is blank.
        /// </summary>
        [ValorTexto(Indice = 12, PosicaoInicial = 110, PosicaoFinal = 170)]
        public string UsoEmpresa { get; } = "".PadLeft(60);

        [ValorTexto(Indice = 13, PosicaoInicial = 170, PosicaoFinal = 174)]
        public string CodigoAgencia { get; } = "".PadLeft(4);

        [ValorTexto(Indice = 14, PosicaoInicial = 174, PosicaoFinal = 178)]
        public string Maquina { get; } = "".PadLeft(4);

        [ValorTexto(Indice = 15, PosicaoInicial = 178, PosicaoFinal = 181)]
        public string Ndu { get; } = "".PadLeft(3);

        [ValorTexto(Indice = 16, PosicaoInicial = 181, PosicaoFinal = 187)]
        public string Nsu { get; } = "".PadLeft(6);

        /// <summary>
        /// Fixed to thirty spaces with no setter, so no name can be written here through this
        /// class.
        /// </summary>
        [ValorTexto(Indice = 17, PosicaoInicial = 187, PosicaoFinal = 217)]
        public string NomeFavorecido { get; } = "".PadLeft(30);

        [ValorTexto(Indice = 18, PosicaoInicial = 217, PosicaoFinal = 226)]
        public string Reservado { get; } = "".PadLeft(9);

        [ValorTexto(Indice = 19, PosicaoInicial = 226, PosicaoFinal = 231)]
        public string ReservadoContasAPagar { get; } = "".PadLeft(5);

        [ValorTexto(Indice = 20, PosicaoInicial = 231, PosicaoFinal = 241)]
        public string CodigoOcorrenciaRetorno { get; } = "".PadLeft(10);

        /// <summary>
        /// Passes fixed arguments to the ConteudoLinha constructor; there is no other setup.
        /// </summary>
        public SegmentoD()
            : base("", false, false)
        {
        }
    }
}
