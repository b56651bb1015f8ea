using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.DemonstrativoGeral
{
    /// <summary>
    /// Fixed-width RB line: a controlled residue in the formula of an RS product and its concentration.
    /// </summary>
    public class ResiduoControladoRB : ConteudoLinha
    {
        private string _ncm;
        [ValorTexto(Indice = 2, PosicaoInicial = 3, PosicaoFinal = 16, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Ncm
        {
            // Eight digits become a PC-prefixed dotted code, as in the other blocks; other lengths pass through.
            get
            {
                if (_ncm.Length == 8)
                    return $"PC{_ncm.Substring(0, 4)}.{_ncm.Substring(4, 2)}.{_ncm.Substring(6, 2)}";
                else
                    return _ncm;
            }
            set { _ncm = value; }
        }

        [ValorDecimal(Indice = 3, PosicaoInicial = 16, PosicaoFinal = 19, LadoPad = LadoPad.Esquerda, CaracterPad = '0', Precisao = 0)]
        public decimal Concentracao { get; set; }

        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 3, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Tipo { get; } = "RB";

        /// <summary>
        /// The component (CodigoProduto) and the material it composes (CodigoProdutoProduzido, the
        /// RS's CodigoProduto); neither is written to the file.
        /// </summary>
        public int CodigoProduto { get; set; }
        public int CodigoProdutoProduzido { get; set; }

        public ResiduoControladoRB() : base("")
        {
        }
    }
}
