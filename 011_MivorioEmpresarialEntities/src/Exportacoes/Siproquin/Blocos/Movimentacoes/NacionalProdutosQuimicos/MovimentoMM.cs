/*
 * Maps one MM product line of a fixed-width export, with fields in Indice order. Ncm is
 * reformatted on read and Concentracao on write, while Densidade and Quantidade are left-padded
 * with zeros.
 */
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Movimentacoes.NacionalProdutosQuimicos
{
    public class MovimentoMM : ConteudoLinha
    {
        public MovimentoMM()
            : base("", false, false)
        { }

        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 3, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Tipo { get; } = "MM";

        /// <summary>
        /// These have no layout attribute, so neither takes a position in the line.
        /// </summary>
        public int CodigoLancamento { get; set; }
        public int Origem { get; set; }

        private string _ncm;
        [ValorTexto(Indice = 2, PosicaoInicial = 3, PosicaoFinal = 16, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Ncm
        {
            // An 8-character value such as "29051100" is returned as "PC2905.11.00", which fits
            // the span from 3 to 16. Other lengths pass through unchanged, and null throws.
            get
            {
                if(_ncm.Length == 8)
                {
                    return string.Format("PC{0}.{1}.{2}", _ncm.Substring(0, 4), _ncm.Substring(4, 2), _ncm.Substring(6, 2));
                }
                else
                    return _ncm;
            }
            set { _ncm = value; }
        }

        private string _concentracao;
        [ValorTexto(Indice = 3, PosicaoInicial = 16, PosicaoFinal = 19, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string Concentracao
        {
            get
            {
                return _concentracao;
            }
            // " " becomes "   ", keeping the three-position field blank. Otherwise the value is
            // zero-padded on the left, so "42" becomes "042".
            set
            {
                if (value.Equals(" "))
                    _concentracao = "   ";
                else
                    _concentracao = value.PadLeft(3, '0');
            }
        }

        [ValorDecimal(Indice = 4, PosicaoInicial = 19, PosicaoFinal = 24, LadoPad = LadoPad.Esquerda, CaracterPad = '0')]
        public decimal Densidade { get; set; }

        [ValorDecimal(Indice = 5, PosicaoInicial = 24, PosicaoFinal = 39, LadoPad = LadoPad.Esquerda, CaracterPad = '0', Precisao = 3)]
        public decimal Quantidade { get; set; }

        [ValorTexto(Indice = 6, PosicaoInicial = 39, PosicaoFinal = 40, LadoPad = LadoPad.Esquerda, CaracterPad = ' ')]
        public string UnidadeMedida { get; set; }     
    }
}
