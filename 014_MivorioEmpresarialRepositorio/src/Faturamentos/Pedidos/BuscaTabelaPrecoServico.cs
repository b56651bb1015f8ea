/*
 * Reads and writes price lists, their items and their API-integration records through one shared
 * database context. Query methods filter by company and branch, by price-list code or by entity
 * code, and return either a materialized list or the first match (null when there is none). Write
 * methods hand the entity straight to the context's Inserir, Atualizar or Deletar. API item
 * records point at their API price list through CodigoIdTabelaPrecoApi, which matches
 * TabelaPrecoApi.Codigo, so the joins on that link drop items whose list row is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Estoque.TabelaPreco;
using Mivorio.Empresarial.BD.Tabelas.MercosMobile;

namespace Mivorio.Empresarial.Repositorio.Faturamentos.Pedidos
{
    public class BuscaTabelaPrecoServico
    {
        /// <summary>
        /// Injected through the constructor and used by every query and write, so all of them work
        /// against the same context instance.
        /// </summary>
        private readonly BancoContextoBase _contexto;

        public BuscaTabelaPrecoServico(BancoContextoBase contexto)
        {
            this._contexto = contexto;
        }

        /// <summary>
        /// Unlike BuscarTabelasPrecoItens, this joins each item to its material, so it drops items
        /// with no material row and keeps only materials with IntegracaoPedidoWeb set.
        /// </summary>
        public List<TabelaPrecoItem> BuscarTodosItensTabelasPrecos(int codigoTabelaPreco)
        {
            return (from tabelasPrecoItens in _contexto.TabelasPrecosItens
                    join material in _contexto.Materiais on tabelasPrecoItens.CodigoMaterial equals material.Codigo
                    where tabelasPrecoItens.CodigoTabelaPreco == codigoTabelaPreco
                    where material.IntegracaoPedidoWeb
                    select tabelasPrecoItens).ToList();
        }

        public List<TabelaPreco> BuscarTabelasPreco(int codigoEmpresa, int codigoFilial)
        {
            return _contexto.TabelasPrecos.Where(tabelasPreco => tabelasPreco.CodigoEmpresa == codigoEmpresa && tabelasPreco.CodigoFilial == codigoFilial).ToList();
        }

        public List<TabelaPrecoItem> BuscarTabelasPrecoItens(int codigoTabelaPreco)
        {
            return _contexto.TabelasPrecosItens.Where(tabelasPrecoItens => tabelasPrecoItens.CodigoTabelaPreco == codigoTabelaPreco).ToList();
        }

        /// <summary>
        /// Casting to int? makes Max return null instead of throwing on an empty set, and ?? turns
        /// that null into zero; items coded 1, 2 and 5 give 5.
        /// </summary>
        public int ObterProximoCodigoItemTabelaPrecoItem(int codigoTabelaPreco)
        {
            // A price list with no items gives zero; despite the name, this returns the current
            // highest item code, and callers add one themselves.
            return _contexto.TabelasPrecosItens.Where(tabelasPrecoItens => tabelasPrecoItens.CodigoTabelaPreco == codigoTabelaPreco).Max(x => (int?)x.CodigoItem) ?? 0;
        }

        public List<EntidadeTabelasPreco> BuscarTabelasPrecoEntidade(int codigoEntidade)
        {
            return _contexto.EntidadeTabelasPreco.Where(tabelasPreco => tabelasPreco.Entidade == codigoEntidade).ToList();
        }

        /// <summary>
        /// Matches on the local price-list code. The query has no OrderBy, so if several rows
        /// match, it does not fix which one comes back.
        /// </summary>
        public TabelaPrecoApi BuscarTabelaPrecoIntegracaoApi(int codigoEmpresa, int codigoFilial, int codigoTabelaPreco)
        {
            return _contexto.TabelasPrecoApi.Where(tabelasPrecoApi => (tabelasPrecoApi.CodigoEmpresa == codigoEmpresa) &&
                                                                      (tabelasPrecoApi.CodigoFilial == codigoFilial) &&
                                                                      (tabelasPrecoApi.CodigoTabelaPreco == codigoTabelaPreco)).
                                                  FirstOrDefault();
        }

        /// <summary>
        /// Same as the method above, but it matches the API record's own key (Codigo) instead of
        /// the local price-list code.
        /// </summary>
        public TabelaPrecoApi BuscarTabelaPrecoIntegracaoApiId(int codigoEmpresa, int codigoFilial, long codigoId)
        {
            return _contexto.TabelasPrecoApi.Where(tabelasPrecoApi => (tabelasPrecoApi.CodigoEmpresa == codigoEmpresa) &&
                                                                      (tabelasPrecoApi.CodigoFilial == codigoFilial) &&
                                                                      (tabelasPrecoApi.Codigo == codigoId)).
                                                  FirstOrDefault();
        }

        /// <summary>
        /// The flag picks between two mismatches of the Excluido marks. With true, it returns items
        /// still marked excluded whose API price list is not excluded, as after a list is
        /// reactivated. With false, it returns items not marked excluded whose list is excluded.
        /// </summary>
        public List<TabelaPrecoItemApi> BuscarItensTabelasPrecoExcluidasReativadasApi(int codigoEmpresa, int codigoFilial, bool buscarReativadas)
        {
            return (from tabelasPrecoApi in _contexto.TabelasPrecoApi
                    join integracaoTabelaPrecoItem in _contexto.TabelasPrecosItensApi on tabelasPrecoApi.Codigo equals integracaoTabelaPrecoItem.CodigoIdTabelaPrecoApi
                    where (tabelasPrecoApi.CodigoEmpresa == codigoEmpresa)
                    where (tabelasPrecoApi.CodigoFilial == codigoFilial)
                    where buscarReativadas ? integracaoTabelaPrecoItem.Excluido && !tabelasPrecoApi.Excluido : !integracaoTabelaPrecoItem.Excluido && tabelasPrecoApi.Excluido
                    select integracaoTabelaPrecoItem).ToList();
        }

        /// <summary>
        /// Company and branch are checked on the item row and not on the joined list. The join
        /// requires the list row to exist, so an item whose CodigoIdTabelaPrecoApi has no matching
        /// list gives null even when the IDs match.
        /// </summary>
        public TabelaPrecoItemApi BuscarTabelaPrecoItemIntegracaoApi(int codigoEmpresa, int codigoFilial, long codigoIdMaterialApi, long codigoIdTabelaPreco)
        {
            return (from tabelasPrecoItensApi in _contexto.TabelasPrecosItensApi
                    join tabelasPreco in _contexto.TabelasPrecoApi on tabelasPrecoItensApi.CodigoIdTabelaPrecoApi equals tabelasPreco.Codigo
                    where (tabelasPrecoItensApi.CodigoEmpresa == codigoEmpresa) &&
                          (tabelasPrecoItensApi.CodigoFilial == codigoFilial) &&
                          (tabelasPrecoItensApi.CodigoIdMaterialApi == codigoIdMaterialApi) &&
                          (tabelasPreco.Codigo == codigoIdTabelaPreco)
                    select tabelasPrecoItensApi).FirstOrDefault();
        }

        /// <summary>
        /// Returns the API items for a company and branch. The inner join leaves out items whose
        /// linked API price list no longer exists.
        /// </summary>
        public List<TabelaPrecoItemApi> BuscarTabelaPrecoItensIntegracaoApi(int codigoEmpresa, int codigoFilial)
        {
            var dados = (from tabelasPrecoItensApi in _contexto.TabelasPrecosItensApi
                         join tabelasPreco in _contexto.TabelasPrecoApi on tabelasPrecoItensApi.CodigoIdTabelaPrecoApi equals tabelasPreco.Codigo
                         where (tabelasPrecoItensApi.CodigoEmpresa == codigoEmpresa) && (tabelasPrecoItensApi.CodigoFilial == codigoFilial)
                         select tabelasPrecoItensApi);

            return dados.ToList();
        }

        /// <summary>
        /// Gives the first released-price-lists record for the entity, or null when it has none; no
        /// ordering is applied.
        /// </summary>
        public EntidadeTabelaPrecosLiberadasApi BuscarTabelaPrecoLiberadasIntegracaoApi(int codigoEntidade)
        {
            var dados = _contexto.EntidadeTabelasPrecosLiberadas.Where(entidadeTabelaPrecoLiberada => entidadeTabelaPrecoLiberada.CodigoEntidade == codigoEntidade);

            return dados.FirstOrDefault();
        }

        public void ExcluirItensTabelaPreco(int codigoTabelaPreco)
        {
            // ToList collects the matching items first, so Deletar is not called while the source
            // sequence is still being enumerated. A price list with no items deletes nothing.
            _contexto.BuscarTodosRegistros<TabelaPrecoItem>().Where(x => x.CodigoTabelaPreco == codigoTabelaPreco).ToList().ForEach(x => _contexto.Deletar(x));
        }

        public void InserirTabelaPrecoIntegracaoApi(TabelaPrecoApi entidade)
        {
            _contexto.Inserir(entidade);
        }

        public void AtualizarTabelaPrecoIntegracaoApi(TabelaPrecoApi entidade)
        {
            _contexto.Atualizar(entidade);
        }

        public void InserirTabelaPrecoItemIntegracaoApi(TabelaPrecoItemApi entidade)
        {
            _contexto.Inserir(entidade);
        }

        public void AtualizarTabelaPrecoItemIntegracaoApi(TabelaPrecoItemApi entidade)
        {
            _contexto.Atualizar(entidade);
        }

        public void InserirTabelasPrecoEntidadeIntegracaoApi(TabelaPrecoApi entidade)
        {
            _contexto.Inserir(entidade);
        }

        public void InserirEntidadeTabelasPrecosLiberadasIntegracaoApi(EntidadeTabelaPrecosLiberadasApi entidade)
        {
            _contexto.Inserir(entidade);
        }

        public void AtualizarEntidadeTabelasPrecosLiberadasIntegracaoApi(EntidadeTabelaPrecosLiberadasApi entidade)
        {
            _contexto.Atualizar(entidade);
        }

        public void InserirTabelaPrecoItem(TabelaPrecoItem entidade)
        {
            _contexto.Inserir(entidade);
        }

        /// <summary>
        /// Merges a local item and its API price list into one DadosTabelaPrecoItem. The pricing,
        /// cost, margin, discount and audit fields come from the item, and Codigo and
        /// CodigoTabelaPrecoApi come from the API list.
        /// </summary>
        private DadosTabelaPrecoItem PopularBuscarTabelasPrecoIntegracaoApi(TabelaPrecoItem tabelaPrecoItem, TabelaPrecoApi tabelaPrecoApi)
        {
            return new DadosTabelaPrecoItem
            {
                CodigoTabelaPreco = tabelaPrecoItem.CodigoTabelaPreco,
                CodigoItem = tabelaPrecoItem.CodigoItem,
                CodigoMaterial = tabelaPrecoItem.CodigoMaterial,
                CodigoUsuario = tabelaPrecoItem.CodigoUsuario,
                CodigoUsuarioAtualizou = tabelaPrecoItem.CodigoUsuarioAtualizou,
                DataCadastro = tabelaPrecoItem.DataCadastro,
                DataAtualizacao = tabelaPrecoItem.DataAtualizacao,
                ValorUnitario = tabelaPrecoItem.ValorUnitario,
                DescricaoMaterial = tabelaPrecoItem.DescricaoMaterial,
                DescricaoUnidadeMedida = tabelaPrecoItem.DescricaoUnidadeMedida,
                ValorCusto = tabelaPrecoItem.ValorCusto,
                ValorMargem = tabelaPrecoItem.ValorMargem,
                PencentualComissao = tabelaPrecoItem.PercentualComissao,
                ValorBaseTabela = tabelaPrecoItem.ValorBaseTabela,
                ValorMinimo = tabelaPrecoItem.ValorMinimo,
                PercentualLucroEstimado = tabelaPrecoItem.PercentualLucroEstimado,
                PercentualLucroMinimoEstimado = tabelaPrecoItem.PercentualLucroMinimoEstimado,
                DescontoAdicional = tabelaPrecoItem.DescontoAdicional,
                DescontoPromocional = tabelaPrecoItem.DescontoPromocional,
                CodigoFormaPagamento = Convert.ToInt32(tabelaPrecoItem.CodigoFormaPagamento),
                Codigo = tabelaPrecoApi.Codigo,
                CodigoTabelaPrecoApi = tabelaPrecoApi.CodigoTabelaPrecoApi
            };
        }
    }
}
