/*
 * Maps one product-item line of a fixed-width export, with fields ordered by Indice and placed by
 * position. Ncm and Concentracao reshape their values on read or write, and the two decimal fields
 * are left-padded with zeros.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Movimentacoes.InternacionalProdutosQuimicos
{
    public class ItensNotaFiscalNF: ConteudoLinha
    {
        public ItensNotaFiscalNF()
            : base("", false, false)
        { }

        /// <summary>
        /// This has no layout attribute, so it takes no position in the line.
        /// </summary>
        public int CodigoLancamento { get; set; }

        private string ncm;
        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 14, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Ncm
        {
            // An 8-character code such as "38249999" is returned as "PC3824.99.99". Any other
            // length is returned unchanged. Reading before a value is set throws, because ncm is
            // still null.
            get
            {
                if (ncm.Length == 8)
                {
                    return string.Format("PC{0}.{1}.{2}", ncm.Substring(0, 4), ncm.Substring(4, 2), ncm.Substring(6, 2));
                }
                else
                    return ncm;
            }
            set { ncm = value; }
        }

        private string concentracao;
        [ValorTexto(Indice = 2, PosicaoInicial = 14, PosicaoFinal = 17, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Concentracao
        {
            get { return concentracao; }
            // A single space becomes three spaces. Anything else is left-padded with zeros, so "5"
            // becomes "005" and "" becomes "000". Longer values stay whole, since PadLeft never
            // truncates.
            set
            {
                if (value.Equals(" "))
                    concentracao = value.PadLeft(3, ' ');
                else
                    concentracao = value.PadLeft(3, '0');
            }
        }

        [ValorDecimal(Indice = 3, PosicaoInicial = 17, PosicaoFinal = 22, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public decimal Densidade { get; set; }

        [ValorDecimal(Indice = 4, PosicaoInicial = 22, PosicaoFinal = 36, LadoPad = LadoPad.Esquerda, CaracterPad = '0', Precisao = 3)]
        public decimal Quantidade { get; set; }

        [ValorTexto(Indice = 5, PosicaoInicial = 37, PosicaoFinal = 38, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string UnidadeMedida { get; set; }
    }
}
