using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicredi
{
    public class SegmentoNDarfNormal : SegmentoN
    {
        [ValorTexto(Indice = 13, PosicaoInicial = 111, PosicaoFinal = 117, LadoPad = LadoPad.DireitaPreencherCom, CaracterPad = ' ')]
        public string CodigoReceitaTributo { get; set; }
        [ValorTexto(Indice = 14, PosicaoInicial = 117, PosicaoFinal = 119, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string TipoIdentificacaoEmpresa { get; set; }
        [ValorTexto(Indice = 15, PosicaoInicial = 119, PosicaoFinal = 133, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string NumeroCpfCnpjEmpresa { get; set; }         
        [ValorTexto(Indice = 16, PosicaoInicial = 133, PosicaoFinal = 135, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string CodigoIdentificacaoTributo { get; set; }   
        [ValorTexto(Indice = 17, PosicaoInicial = 135, PosicaoFinal = 143, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string PeriodoApuracao { get; set; }
        /// <summary>
        /// From position 143 this layout differs from SegmentoNDarfSimples. Here a 17-character
        /// reference number (143 to 160) comes first, then the nominal value, fine and interest,
        /// and finally the due date at 205 to 213.
        /// </summary>
        [ValorTexto(Indice = 18, PosicaoInicial = 143, PosicaoFinal = 160, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string NumeroReferenciaTributo { get; set; }      
        [ValorTexto(Indice = 19, PosicaoInicial = 160, PosicaoFinal = 175, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string ValorNominalTitulo { get; set; }
        /// <summary>
        /// ValorMulta and ValorJurosEncargos have no setter and no padding arguments. Fifteen zeros
        /// already fill each 15-character span (175 to 190 and 190 to 205).
        /// </summary>
        [ValorTexto(Indice = 20, PosicaoInicial = 175, PosicaoFinal = 190)]
        public string ValorMulta { get; } = new string('0', 15);
        [ValorTexto(Indice = 21, PosicaoInicial = 190, PosicaoFinal = 205)]
        public string ValorJurosEncargos { get; } = new string('0', 15);
        [ValorTexto(Indice = 22, PosicaoInicial = 205, PosicaoFinal = 213, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string DataVencimento { get; set; }           
        /// <summary>
        /// Eighteen spaces fill span 213 to 231, which ends where SegmentoN's occurrence code
        /// begins.
        /// </summary>
        [ValorTexto(Indice = 23, PosicaoInicial = 213, PosicaoFinal = 231)]
        public string Febraban { get; } = new string(' ', 18);
    }
}
