using System.Collections.Generic;
using Mivorio.GeradorArquivoTexto;

namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.DemonstrativoGeral
{
    /// <summary>
    /// DG line that opens the general statement; the PR, PC (with SC), RC and RS (with RB) lines
    /// written under it are held here.
    /// </summary>
    public class DemonstrativoGeralDG : ConteudoLinha
    {
        public DemonstrativoGeralDG() : base("", false, false)
        {
        }

        [ValorTexto(Indice = 1, PosicaoInicial = 1, PosicaoFinal = 3, LadoPad = LadoPad.Direita, CaracterPad = ' ')]
        public string Tipo { get; } = "DG";

        public IEnumerable<ProdutoCompostoPC> ProdutosCompostosPC { get; set; }

        public IEnumerable<ProdutoControladoPR> ProdutosControladosPR { get; set; }

        public IEnumerable<ResiduoControladoRC> ResiduosControladosRC { get; set; }

        public IEnumerable<ResiduoControladoRS> ResiduosControladosRS { get; set; }
    }
}
