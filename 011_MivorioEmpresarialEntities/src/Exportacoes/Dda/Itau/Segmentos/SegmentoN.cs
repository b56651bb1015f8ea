/*
 * Lays out an N segment line: a header over positions 1–18 with fixed CodigoBanco 341,
 * TipoRegistro 3 and Segmento "N", then one DadosTributo string covering 18–196, exactly the range
 * every DadosTributo block class declares, then SeuNumero, NossoNumero and Ocorrencias up to 241.
 * Because DadosTributo is a plain string, the segment is not bound to any one tax-block class.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Itau.Segmentos
{
    public class SegmentoN : ConteudoLinha
    {
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 4)]
        public int CodigoBanco { get; } = 341;

        /// <summary>
        /// LoteServico and NumeroRegistro are ints zero-padded on the left over 4–8 and 9–14.
        /// </summary>
        [ValorTexto(Indice = 2, PosicaoInicial = 4, PosicaoFinal = 8, LadoPad = LadoPad.Esquerdo, CaracterPad = '0')]
        public int LoteServico
        {
            get;
            set;
        }

        [ValorTexto(Indice = 3, PosicaoInicial = 8, PosicaoFinal = 9)]
        public int TipoRegistro { get; } = 3;

        [ValorTexto(Indice = 4, PosicaoInicial = 9, PosicaoFinal = 14, LadoPad = LadoPad.Esquerdo, CaracterPad = '0')]
        public int NumeroRegistro
        {
            get;
            set;
        }

        [ValorTexto(Indice = 5, PosicaoInicial = 14, PosicaoFinal = 15)]
        public string Segmento { get; } = "N";

        [ValorTexto(Indice = 6, PosicaoInicial = 15, PosicaoFinal = 18, LadoPad = LadoPad.Esquerdo, CaracterPad = '0')]
        public int TipoMovimento
        {
            get;
            set;
        }

        /// <summary>
        /// Space-padded on the left when the string is shorter than the 18–196 span.
        /// </summary>
        [ValorTexto(Indice = 7, PosicaoInicial = 18, PosicaoFinal = 196, LadoPad = LadoPad.Esquerdo, CaracterPad = ' ')]
        public string DadosTributo
        {
            get;
            set;
        }

        /// <summary>
        /// SeuNumero is zero-padded while NossoNumero and Ocorrencias are space-padded; these spans
        /// end at 241, where SegmentoO's also end.
        /// </summary>
        [ValorTexto(Indice = 8, PosicaoInicial = 196, PosicaoFinal = 216, LadoPad = LadoPad.Esquerdo, CaracterPad = '0')]
        public string SeuNumero
        {
            get;
            set;
        }

        [ValorTexto(Indice = 9, PosicaoInicial = 216, PosicaoFinal = 231, LadoPad = LadoPad.Esquerdo, CaracterPad = ' ')]
        public string NossoNumero
        {
            get;
            set;
        }

        [ValorTexto(Indice = 10, PosicaoInicial = 231, PosicaoFinal = 241, LadoPad = LadoPad.Esquerdo, CaracterPad = ' ')]
        public string Ocorrencias
        {
            get;
            set;
        }

        public SegmentoN() : base("", false, false)
        {
        }
    }
}
