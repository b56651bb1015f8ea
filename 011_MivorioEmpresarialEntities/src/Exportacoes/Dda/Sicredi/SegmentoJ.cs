using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicredi
{
    /// <summary>
    /// Segment J carries a barcode bill payment as one 240-column detail line. Movement type and
    /// instruction are fixed at zero.
    /// </summary>
    public class SegmentoJ : ConteudoLinha
    {
        /// <summary>
        /// Unlike segment A, the bank code here is numeric and zero-padded. Both forms still
        /// produce three characters for 748.
        /// </summary>
        [ValorNumerico(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public int NumeroBanco { get; }= 748;
        [ValorNumerico(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public int NumeroLote { get; } = 1;
        /// <summary>
        /// The property name differs, but the value 3 holds the record type, as in segment A.
        /// </summary>
        [ValorNumerico(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public int NumeroRegistro { get; } = 3;
        [ValorNumerico(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public int NumeroSequencialRegistroLote { get; set; }
        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15, LadoPad = LadoPad.DireitaPreencherCom, CaracterPad = ' ')]
        public string CodigoSegmentoRegistroDetalhe { get; } = "J";
        [ValorNumerico(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 16, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public int TipoMovimento { get; }= 0;
        [ValorNumerico(Indice = 7, PosicaoInicial = 16, PosicaoFinal = 18, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public int CodigoInstrucaoMovimento { get; } = 0;
        /// <summary>
        /// The barcode occupies 44 columns (18 to 62) and is zero-filled on the left. A shorter
        /// value therefore gains leading zeros.
        /// </summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 18, PosicaoFinal = 62, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string CodigoBarras { get; set; }
        [ValorTexto(Indice = 9, PosicaoInicial = 62, PosicaoFinal = 92, LadoPad = LadoPad.DireitaPreencherCom, CaracterPad = ' ')]
        public string NomeBeneficiario { get; set; }
        [ValorTexto(Indice = 10, PosicaoInicial = 92, PosicaoFinal = 100, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string DataVencimento { get; set; }
        [ValorTexto(Indice = 11, PosicaoInicial = 100, PosicaoFinal = 115, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string ValorTitulo { get; set; }
        /// <summary>
        /// Discount, interest and currency quantity have no setter. They are always written as
        /// fifteen zeros.
        /// </summary>
        [ValorNumerico(Indice = 12, PosicaoInicial = 115, PosicaoFinal = 130, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public int ValorDesconto { get; }
        [ValorNumerico(Indice = 13, PosicaoInicial = 130, PosicaoFinal = 145, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public int ValorMora { get;}
        [ValorTexto(Indice = 14, PosicaoInicial = 145, PosicaoFinal = 153, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string DataPagamento { get; set; }
        [ValorTexto(Indice = 15, PosicaoInicial = 153, PosicaoFinal = 168, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string ValorPagamento { get; set; }
        [ValorNumerico(Indice = 16, PosicaoInicial = 168, PosicaoFinal = 183, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public int QuantidadeMoeda { get; }
        [ValorTexto(Indice = 17, PosicaoInicial = 183, PosicaoFinal = 203, LadoPad = LadoPad.DireitaPreencherCom, CaracterPad = ' ')]
        public string NumeroDocumentoEmpresa { get; set; }
        /// <summary>
        /// The bank's document number is always twenty spaces, since it has no setter.
        /// </summary>
        [ValorTexto(Indice = 18, PosicaoInicial = 203, PosicaoFinal = 223, LadoPad = LadoPad.DireitaPreencherCom, CaracterPad = ' ')]
        public string NumeroDocumentoBanco { get; } = new string(' ',20);
        [ValorTexto(Indice = 19, PosicaoInicial = 223, PosicaoFinal = 225, LadoPad = LadoPad.DireitaPreencherCom, CaracterPad = ' ')]
        public string CodigoMoeda { get; } = "09";
        [ValorTexto(Indice = 20, PosicaoInicial = 225, PosicaoFinal = 231, LadoPad = LadoPad.DireitaPreencherCom, CaracterPad = ' ')]
        public string CnabFebraban { get; } = new string(' ', 6);
        /// <summary>
        /// The return code defaults to ten spaces so that the line reaches column 240 even when
        /// nothing is assigned.
        /// </summary>
        [ValorTexto(Indice = 21, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.DireitaPreencherCom, CaracterPad = ' ')]
        public string CodigoOcorrencia { get; set; } = new string(' ', 10);

        /// <summary>
        /// The base constructor is given an empty string and two false flags, as in the other
        /// segments.
        /// </summary>
        public SegmentoJ() : base("", false, false)
        {
        }
    }
}
