using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicredi
{
    public class SegmentoNDarfSimples : SegmentoN
    {
        [ValorTexto(Indice = 13, PosicaoInicial = 111, PosicaoFinal = 117, LadoPad = LadoPad.DireitaPreencherCom, CaracterPad = ' ')]
        public string CodigoReceitaTributo { get; } = "6106";
        [ValorTexto(Indice = 14, PosicaoInicial = 117, PosicaoFinal = 119, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string TipoIdentificacaoEmpresa { get; set; }
        [ValorTexto(Indice = 15, PosicaoInicial = 119, PosicaoFinal = 133, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string NumeroCpfCnpjEmpresa { get; set; }
        [ValorTexto(Indice = 16, PosicaoInicial = 133, PosicaoFinal = 135, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string CodigoIdentificacaoTributo { get; set; }
        [ValorTexto(Indice = 17, PosicaoInicial = 135, PosicaoFinal = 143, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string PeriodoApuracao { get; set; }
        /// <summary>
        /// Where SegmentoNDarfNormal has a reference number and a nominal value, this layout has
        /// gross revenue (143 to 158, 15 characters) and a seven-character percentage (158 to 165).
        /// These are followed by the principal at 165 to 180.
        /// </summary>
        [ValorTexto(Indice = 18, PosicaoInicial = 143, PosicaoFinal = 158, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string ValorReceitaBruta { get; set; }
        [ValorTexto(Indice = 19, PosicaoInicial = 158, PosicaoFinal = 165, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string PercentualReceitaBrutaAcumulada { get; set; }
        [ValorTexto(Indice = 20, PosicaoInicial = 165, PosicaoFinal = 180, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string ValorPrincipal { get; set; }
        /// <summary>
        /// Fine and interest have no setter and are fixed at fifteen zeros, one per character of
        /// spans 180 to 195 and 195 to 210.
        /// </summary>
        [ValorTexto(Indice = 21, PosicaoInicial = 180, PosicaoFinal = 195)]
        public string ValorMulta { get; } = new string('0', 15);
        [ValorTexto(Indice = 22, PosicaoInicial = 195, PosicaoFinal = 210, LadoPad = LadoPad.EsquerdaPreencherCom, CaracterPad = '0')]
        public string ValorJurosEncargos { get; } = new string('0', 15);
        [ValorTexto(Indice = 23, PosicaoInicial = 210, PosicaoFinal = 231)]
        public string Febraban { get; } = new string(' ', 12);
    }
}
