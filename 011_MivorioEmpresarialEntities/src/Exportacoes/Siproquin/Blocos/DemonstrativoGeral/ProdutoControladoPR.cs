using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.DemonstrativoGeral
{
    /// <summary>
    /// Fixed-width PR line of the general statement: a controlled product with no formula, its name, concentration and density.
    /// </summary>
    public class ProdutoControladoPR : ConteudoLinha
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

        [ValorTexto(Indice = 3, PosicaoInicial = 16, PosicaoFinal = 86, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeComercialProduto { get; set; }

        [ValorDecimal(Indice = 4, PosicaoInicial = 86, PosicaoFinal = 89, LadoPad = LadoPad.Esquerda, CaracterPad = '0', Precisao = 0)]
        public decimal Concentracao { get; set; }

        [ValorDecimal(Indice = 5, PosicaoInicial = 89, PosicaoFinal = 94, LadoPad = LadoPad.Esquerda, CaracterPad = '0', Precisao = 2)]
        public decimal Densidade { get; set; }

        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 3, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Tipo { get; } = "PR";

        public ProdutoControladoPR() : base("")
        {
        }
    }
}
