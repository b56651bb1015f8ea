using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicredi
{
    public class SegmentoN : ConteudoLinha
    {
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public string NumeroBanco { get; } = "748";
        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public int LoteServico { get; } = 1;
        /// <summary>
        /// Several fields here carry no LadoPad or CaracterPad. Their fixed values already match
        /// their spans, as "N" does its single character at 14 to 15.
        /// </summary>
        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9)]
        public int TipoRegistro { get; } = 3;
        [ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public int SequencialRegistroLote { get; set; }
        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15)]
        public string CodigoSegmento { get; } = "N";
        [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 16)]
        public string TipoMovimento { get; } = "0";
        [ValorTexto(Indice = 7, PosicaoInicial = 16, PosicaoFinal = 18)]
        public string CodigoInstricao { get; } = "00";
        [ValorTexto(Indice = 8, PosicaoInicial = 18, PosicaoFinal = 38 , LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string SeuNumero { get; set; }
        /// <summary>
        /// NumeroDocumentoBanco is fixed at 20 spaces, the full width of span 38 to 58.
        /// </summary>
        [ValorTexto(Indice = 9, PosicaoInicial = 38, PosicaoFinal = 58, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string NumeroDocumentoBanco { get; } = new string(' ',20);
        [ValorTexto(Indice = 10, PosicaoInicial = 58, PosicaoFinal = 88, LadoPad = LadoPad.DireitaPreencherCom, CaracterPad = ' ')]
        public string NomeEmpresa { get; set; }
        [ValorTexto(Indice = 11, PosicaoInicial = 88, PosicaoFinal = 96, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string DataPagamento { get; set; }
        [ValorTexto(Indice = 12, PosicaoInicial = 96, PosicaoFinal = 111, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string ValorPagmaneto { get; set; }
        /// <summary>
        /// Index 24 jumps past 13 to 23 so that derived classes can place their fields between
        /// positions 111 and 231.
        /// </summary>
        [ValorTexto(Indice = 24, PosicaoInicial = 231, PosicaoFinal = 241)]
        public string CodigoOcorrenciaRetorno { get; }= new string(' ',10);

        /// <summary>
        /// Both derived DARF classes declare no constructor, so they reach this one through their
        /// implicit parameterless constructors.
        /// </summary>
        public SegmentoN() : base("", false, false)
        {
        }
    }
}
