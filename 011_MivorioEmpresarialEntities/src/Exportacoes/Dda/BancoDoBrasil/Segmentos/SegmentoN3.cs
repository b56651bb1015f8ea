/*
 * A third variant of the N segment tail, again spanning 111 to 241 with indexes 13 to 24. It
 * identifies the contributor by CPF or CNPJ and carries a DARF Simples code. Those are followed by
 * gross revenue, an accumulated percentage, and the parcel, fine and interest amounts, all as
 * strings the caller formats.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.BancoDoBrasil.Segmentos
{
    public class SegmentoN3 : ConteudoLinha
    {
        [ValorTexto(Indice = 13, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 117, PosicaoInicial = 111)]
        public string CodigoReceitaTributo { get; set; }
        [ValorNumerico(Indice = 14, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 119, PosicaoInicial = 117)]
        public int TipoIdentificacaoEmpresa { get; set; }
        /// <summary>
        /// Same span (119 to 133) and padding as IdentificacaoContribuinte in SegmentoN1 and
        /// SegmentoN2, under another name.
        /// </summary>
        [ValorTexto(Indice = 15, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 133, PosicaoInicial = 119)]
        public string NumeroCpfCnpjEmpresa { get; set; }
        /// <summary>
        /// The other variants declare this 133 to 135 span as right-padded with spaces, but here it
        /// is zero-padded on the left.
        /// </summary>
        [ValorTexto(Indice = 16, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 135, PosicaoInicial = 133)]
        public string CodigoIdentificacaoDarfSimples { get; set; }
        [ValorTexto(Indice = 17, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 143, PosicaoInicial = 135)]
        public string PeriodoApuracao { get; set; }
        [ValorTexto(Indice = 18, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 158, PosicaoInicial = 143)]
        public string ValorReceitaBruta { get; set; }
        /// <summary>
        /// The percentage takes seven positions (158 to 165) as a string, which the caller supplies
        /// already formatted.
        /// </summary>
        [ValorTexto(Indice = 19, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 165, PosicaoInicial = 158)]
        public string PercentualReceitaBrutaAcumulada { get; set; }
        /// <summary>
        /// Parcel, fine and interest each take 15 positions, together covering 165 to 210.
        /// </summary>
        [ValorTexto(Indice = 20, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 180, PosicaoInicial = 165)]
        public string ValorParcela { get; set; }
        [ValorTexto(Indice = 21, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 195, PosicaoInicial = 180)]
        public string ValorMulta { get; set; }
        [ValorTexto(Indice = 22, LadoPad = LadoPad.Left, CaracterPad = '0', PosicaoFinal = 210, PosicaoInicial = 195)]
        public string ValorJuros { get; set; }
        /// <summary>
        /// Filler of 21 positions (210 to 231), three more than in SegmentoN2, because the amounts
        /// here end at 210 rather than 205.
        /// </summary>
        [ValorTexto(Indice = 23, LadoPad = LadoPad.Left, CaracterPad = ' ', PosicaoFinal = 231, PosicaoInicial = 210)]
        public string UsoExclusivoFebraban { get; set; }
        [ValorTexto(Indice = 24, LadoPad = LadoPad.Left, CaracterPad = ' ', PosicaoFinal = 241, PosicaoInicial = 231)]
        public string CodigoOcorrenciasRetorno { get; set; }

        public SegmentoN3() : base(@"", false, false)
        {
        }
    }
}
