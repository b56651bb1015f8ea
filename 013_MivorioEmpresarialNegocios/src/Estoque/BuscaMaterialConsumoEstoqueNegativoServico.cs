/*
 * Finds the first consumption material of a production order whose stock in its own warehouse is
 * zero or below. It loads the order's material list through MaterialRepositorio, then checks each
 * item's stock record one at a time.
 */
using Mivorio.Empresarial.Bibliotecas.ExtensoesHelper;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Estoque;
using Mivorio.Empresarial.Entities.Materiais;
using Mivorio.Empresarial.Entities.Ordens;
using Mivorio.Empresarial.Entities.Producao;
using Mivorio.Empresarial.Repositorio.Estoque;
using Mivorio.Empresarial.Repositorio.EventosAcoes;
using Mivorio.Empresarial.Repositorio.Materiais;
using Mivorio.Empresarial.Repositorio.Ordens;
using Mivorio.Empresarial.Repositorio.Ordens.Entidades;
using Mivorio.Empresarial.Repositorio.Pedidos.Entidades;
using Mivorio.Empresarial.Repositorio.Pedidos.VendaPedido;

namespace Mivorio.Empresarial.Negocios.Estoque
{
    public class BuscaMaterialConsumoEstoqueNegativoServico
    {
        private readonly IRepositorioBase _repositorioBase;
        private readonly MaterialRepositorio _materialRepositorio;

        public BuscaMaterialConsumoEstoqueNegativoServico(IRepositorioBase repositorioBase)
        {
            _repositorioBase = repositorioBase;
            _materialRepositorio = new MaterialRepositorio(_repositorioBase);
        }

        public MaterialConsumo Buscar(int codigoOrdemProducao)
        {
            var produtos = _materialRepositorio.ObterListaMaterialConsumo(codigoOrdemProducao);

            foreach (var produto in produtos)
            {
                var materialEstoqueNegativo = _materialRepositorio.ObterNumeroEstoqueMaterial(produto.CodigoMaterial, produto.CodigoAlmoxarifado);

                // A missing stock record or a null NumeroEstoque falls back to 1 and counts as
                // positive. NumeroEstoque 0 or -3 returns the product at once, and 5 moves on to
                // the next one.
                if ((materialEstoqueNegativo?.NumeroEstoque ?? 1) <= 0)
                {
                    return produto;
                }
            }

            // Null means no listed material is at zero or negative stock, which includes an order
            // with an empty material list.
            return null;
        }
    }
}
