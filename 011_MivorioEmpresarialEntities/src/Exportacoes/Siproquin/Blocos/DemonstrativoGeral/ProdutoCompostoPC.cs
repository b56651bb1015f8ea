using System.Collections.Generic;
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.DemonstrativoGeral
{
    /// <summary>
    /// Fixed-width PC line of the general statement: a composite product (one with a formula), followed in the file by its SC lines.
    /// </summary>
    public class ProdutoCompostoPC : ConteudoLinha
    {
        private string _ncmComercialProduto;
        [ValorTexto(Indice = 2, PosicaoInicial = 3, PosicaoFinal = 16, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NcmComercialProduto
        {
            // Eight digits become a PC-prefixed dotted code, as in the other blocks; other lengths pass through.
            get
            {
                if (_ncmComercialProduto.Length == 8)
                    return $"PC{_ncmComercialProduto.Substring(0, 4)}.{_ncmComercialProduto.Substring(4, 2)}.{_ncmComercialProduto.Substring(6, 2)}";
                else
                    return _ncmComercialProduto;
            }
            set { _ncmComercialProduto = value; }
        }

        [ValorTexto(Indice = 3, PosicaoInicial = 16, PosicaoFinal = 86, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string NomeComercialProduto { get; set; }

        [ValorDecimal(Indice = 4, PosicaoInicial = 86, PosicaoFinal = 91, LadoPad = LadoPad.Esquerda, CaracterPad = '0', Precisao = 2)]
        public decimal Densidade { get; set; }

        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 3, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Tipo { get; } = "PC";

        /// <summary>
        /// Material code that links the SubstanciaControladaSC lines written under this one; not written to the file.
        /// </summary>
        public int CodigoProduto { get; set; }

        public IEnumerable<SubstanciaControladaSC> SubstanciasControladasSC { get; set; } = new List<SubstanciaControladaSC>();

        public ProdutoCompostoPC() : base("")
        {
        }
    }
}
