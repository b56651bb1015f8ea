/*
 * Sorts the materials produced by one production entry into fabrication, transformation or
 * production lists, then writes the matching type flags for a chosen list back through the
 * repository. The constructor loads and classifies the materials at once, so the three public
 * lists are filled before any caller sees the object.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Enums;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin;
using Mivorio.Empresarial.Repositorio.Exportacoes.Siproquin;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Negocios.Exportacoes.Siproquin
{
    public class ValidacaoTipoProdutoServico
    {
        private readonly SiproquinRepositorio _siproquin;
        /// <summary>
        /// Filled by ValidarProduto; each call appends again, so calling it twice on the same data
        /// repeats material codes.
        /// </summary>
        public readonly List<int> listaFabricacao;
        public readonly List<int> listaProducao;
        public readonly List<int> listaTransformacao;

        public ValidacaoTipoProdutoServico(IRepositorioBase repositorio, int codigoEntrada)
        {
            _siproquin = new SiproquinRepositorio(repositorio);

            listaFabricacao = new List<int>();
            listaProducao = new List<int>();
            listaTransformacao = new List<int>();

            // Classification runs inside the constructor, so the repository is queried as soon as
            // an instance is created.
            ValidarProduto(BuscarProdutosProduzidos(codigoEntrada));
        }

        public List<ProdutoProduzido> BuscarProdutosProduzidos(int codigo)
        {
            return _siproquin.ObterListaProdutosProduzidos(codigo);
        }

        public void ValidarProduto(List<ProdutoProduzido> produtoProduzidos)
        {
            foreach (var produto in produtoProduzidos)
            {
                // The two alternatives differ only in Transformacao, so a product made from a
                // subproduct goes to fabrication whether Transformacao is Nao or Sim.
                if ((produto.TipoProduzido == (int)FichaSubstituicaoTipoProduto.PRODUTO && produto.TipoConsumido == (int)FichaSubstituicaoTipoProduto.SUBPRODUTO && produto.Transformacao == (int)SimNaoNumerico.Nao) ||
                    (produto.TipoProduzido == (int)FichaSubstituicaoTipoProduto.PRODUTO && produto.TipoConsumido == (int)FichaSubstituicaoTipoProduto.SUBPRODUTO && produto.Transformacao == (int)SimNaoNumerico.Sim))
                {
                    listaFabricacao.Add(produto.CodigoMaterial);
                    continue;
                }

                // Product made from product with Transformacao Sim counts as transformation;
                // checked after fabrication, so a case matching both is never reached here.
                if (produto.Transformacao == (int)SimNaoNumerico.Sim && produto.TipoConsumido == (int)FichaSubstituicaoTipoProduto.PRODUTO && produto.TipoProduzido == (int) FichaSubstituicaoTipoProduto.PRODUTO)
                {
                    listaTransformacao.Add(produto.CodigoMaterial);
                    continue;
                }

                // Anything matching neither rule falls to production, including combinations not
                // named above.
                listaProducao.Add(produto.CodigoMaterial);
            }
        }

        public void InserirTipoOrdemProducao(int codigo, List<int> produtos)
        {


            var query = "";

            // Compares list references, not contents: only this instance's own three lists select
            // a column set, and a copy with the same codes matches none.
            if (produtos == listaProducao)
            {
                query = " X_TRANSFORMACAO = 0, X_FABRICACAO = 0, X_PRODUCAO = 1";
            }
     
            else if (produtos == listaFabricacao)
            {
                query = " X_TRANSFORMACAO = 0, X_PRODUCAO = 0, X_FABRICACAO = 1";
            }
            else if (produtos == listaTransformacao)
            {
                query = " X_PRODUCAO = 0, X_FABRICACAO = 0, X_TRANSFORMACAO = 1 ";
            }


            // Issues one update per material code, each setting one flag to 1 and the other two to
            // 0.
            foreach (var codigoMaterial in produtos)
            {
                _siproquin.AlterarTipoOrdemProducao(query, codigo, codigoMaterial);
            }
        }
    }
}
