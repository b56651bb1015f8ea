/*
 * Queries and removes MaterialConsumo records, the materials consumed by production orders,
 * through a shared BancoContextoBase. Consumption rows are tied to an order by CodigoLancamento,
 * which the pending-order queries join against OrdemProducao.Codigo to keep only orders whose
 * Status equals EOrdemProducaoStatus.Aberto. The deletion method reuses the item-and-order lookup,
 * so both filter the same rows.
 */
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Industria;
using Mivorio.Empresarial.BD.Tabelas.Materiais;

namespace Mivorio.Empresarial.Repositorio.Estoque.Industria
{
    public class BuscaOrdemProducaoServico
    {
        readonly BancoContextoBase _contexto;

        public BuscaOrdemProducaoServico(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }

        /// <summary>
        /// codigoOrdem is compared with CodigoLancamento, the same column joined to
        /// OrdemProducao.Codigo below; returns an empty list when nothing matches.
        /// </summary>
        public List<MaterialConsumo> BuscarOrdemProducaoConsumo(int codigoItemProduzido, int codigoOrdem)
        {
            return _contexto.MaterialConsumo.Where(material => material.CodigoItemProduzido == codigoItemProduzido && material.CodigoLancamento == codigoOrdem).ToList();
        }

        public List<MaterialConsumo> BuscarMateriaisConsumoOrdensProducaoPendente(int codigoMaterial)
        {
            // Inner join, so consumption rows without a matching order are dropped; Status is
            // stored as an int, hence the enum cast.
            return (from materialConsumo in _contexto.MaterialConsumo
                    join ordemProducao in _contexto.OrdemProducao on materialConsumo.CodigoLancamento equals ordemProducao.Codigo
                    where ordemProducao.Status == (int)EOrdemProducaoStatus.Aberto && materialConsumo.CodigoMaterial == codigoMaterial
                    select materialConsumo).ToList();
        }

        public List<MaterialConsumo> BuscarMateriaisConsumoOrdensProducaoPendenteLote(int codigoMaterial, int codigoLote)
        {
            return (from materialConsumo in _contexto.MaterialConsumo
                    join ordemProducao in _contexto.OrdemProducao on materialConsumo.CodigoLancamento equals ordemProducao.Codigo
                    where ordemProducao.Status == (int)EOrdemProducaoStatus.Aberto
                        && materialConsumo.CodigoMaterial == codigoMaterial
                        && materialConsumo.CodigoLote == codigoLote
                    select materialConsumo).ToList();
        }

        public MaterialConsumo BuscarMaterialConsumoOrdemProducao(int codigoOrdemProducao, int codigoMaterial, int codigoItem)
        {
            // Returns null when no row matches all three codes.
            return _contexto.MaterialConsumo.Where(material => material.CodigoLancamento == codigoOrdemProducao
                && material.CodigoMaterial == codigoMaterial && material.CodigoItem == codigoItem).FirstOrDefault();
        }

        public ConfiguracaoOrdemProducao BuscarConfiguracaoOrdemProducao(int codigoEmpresa, int codigoFilial)
        {
            return _contexto.ConfiguracaoOrdemProducao.Where(configuracao => configuracao.CodigoEmpresa == codigoEmpresa && configuracao.CodigoFilial == codigoFilial).FirstOrDefault();
        }

        public void ExcluirProdutosProduzidosOrdemProducao(int codigoItemProduzido, int codigoOrdemProducao)
        {
            // The query is materialized into a list first, then Deletar is called once per loaded
            // row; no rows means no calls.
            BuscarOrdemProducaoConsumo(codigoItemProduzido, codigoOrdemProducao).ForEach(x => _contexto.Deletar(x));
        }
    }
}
