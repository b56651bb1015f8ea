/*
 * Manages the group permission records of a purchase configuration, with every query and every new
 * record limited to the company and branch given at construction. Each record has a CodigoItem
 * position within its linked configuration. New records take the current count plus one, and
 * ReordenarSequencialCodigosItens renumbers the records as 1..n in Codigo order. Updates find a
 * record by that position, while deletion finds it by Codigo.
 */
using System.Linq;
using System.Collections.Generic;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.GerenciadorEmpresa;
using Mivorio.Empresarial.BD.Tabelas.Compras;
using System;

namespace Mivorio.Empresarial.Negocios.Compras
{
    public class CompraConfiguracaoServico
    {
        /// <summary>
        /// The company and branch codes filter every lookup and delete, so records of other
        /// branches are never seen through this instance.
        /// </summary>
        private readonly BancoContextoBase _contexto;
        /// <summary>
        /// The user code is stamped as both creator and last updater on new records only.
        /// </summary>
        private readonly int _codigoUsuario;
        private readonly int _codigoFilial;
        private readonly int _codigoEmpresa;

        public CompraConfiguracaoServico(BancoContextoBase contexto, int codigoUsuario, int codigoFilial, int codigoEmpresa)
        {
            _contexto = contexto;
            _codigoUsuario = codigoUsuario;
            _codigoFilial = codigoFilial;
            _codigoEmpresa = codigoEmpresa;
        }

        public void AtualizarPermissaoGrupo(int codigoConfiguracaoVinculada, int codigoItem, int codigoGrupo)
        {
            // The record is found by its position within the configuration, not by its Codigo. If
            // there is no record or no such group, the method does nothing and gives no signal.
            var grupoPermissao = BuscarPermissaoGrupoPorCodigoItem(codigoConfiguracaoVinculada, codigoItem);
            if (grupoPermissao != null)
            {
                var grupo = _contexto.BuscarTodosRegistros<UsuarioGrupo>(x => x.CodigoGrupo == codigoGrupo).FirstOrDefault();
                if (grupo != null)
                {
                    grupoPermissao.CodigoGrupo = codigoGrupo;
                    // The group's description is copied onto the permission row, so the row keeps
                    // a stored copy rather than a live reference.
                    grupoPermissao.DescricaoGrupo = grupo.DescricaoGrupo;
                    grupoPermissao.DataAtualizacao = DateTime.Now;
                    _contexto.Atualizar<ConfiguracaoCompraPermissaoGrupo>(grupoPermissao);
                }
            }
        }

        public ConfiguracaoCompraPermissaoGrupo InserirNovaPermissaoGrupo(int codigoConfiguracaoVinculada, int codigoGrupo)
        {
            try
            {
                // The group lookup is not filtered by company or branch, unlike the permission
                // queries.
                var grupo = _contexto.BuscarTodosRegistros<UsuarioGrupo>(x => x.CodigoGrupo == codigoGrupo).FirstOrDefault();
                if (grupo != null)
                {
                    var novoItem = NovaPermissaoGrupo(codigoConfiguracaoVinculada, codigoGrupo, grupo.DescricaoGrupo);
                    _contexto.Inserir(novoItem);

                    // The inserted object is not returned. The list is re-read and the row with
                    // the highest Codigo is taken as the new one.
                    return BuscarListaPermissaoGrupo(codigoConfiguracaoVinculada).OrderByDescending(x => x.Codigo).FirstOrDefault();
                }
                return null;
            }
            catch { return null; }
        }

        /// <summary>
        /// Only the first configuration for this company and branch is returned, or null if there
        /// is none.
        /// </summary>
        public ConfiguracaoCompra BuscarConfiguracaoCompras() => _contexto.BuscarTodosRegistros<ConfiguracaoCompra>(x => x.CodigoEmpresa == _codigoEmpresa && x.CodigoFilial == _codigoFilial).FirstOrDefault();

        public List<ConfiguracaoCompraPermissaoGrupo> BuscarListaPermissaoGrupo(int codigoConfiguracaoVinculada) => _contexto.BuscarTodosRegistros<ConfiguracaoCompraPermissaoGrupo>(x => x.CodigoComprasConfiguracao == codigoConfiguracaoVinculada && x.CodigoFilial == _codigoFilial && x.CodigoEmpresa == _codigoEmpresa).ToList();

        public ConfiguracaoCompraPermissaoGrupo BuscarPermissaoGrupo(int codigoConfiguracaoVinculada, int codigoGrupo) => _contexto.BuscarTodosRegistros<ConfiguracaoCompraPermissaoGrupo>(x => x.CodigoComprasConfiguracao == codigoConfiguracaoVinculada && x.CodigoGrupo == codigoGrupo && x.CodigoEmpresa == _codigoEmpresa && x.CodigoFilial == _codigoFilial).FirstOrDefault();

        public ConfiguracaoCompraPermissaoGrupo BuscarPermissaoGrupoPorCodigoItem(int codigoConfiguracaoVinculada, int codigoItem) => _contexto.BuscarTodosRegistros<ConfiguracaoCompraPermissaoGrupo>(x => x.CodigoComprasConfiguracao == codigoConfiguracaoVinculada && x.CodigoItem == codigoItem && x.CodigoEmpresa == _codigoEmpresa && x.CodigoFilial == _codigoFilial).FirstOrDefault();

        public void DeletarRegistroById(int codigo) => _contexto.Deletar<ConfiguracaoCompraPermissaoGrupo>(_contexto.BuscarTodosRegistros<ConfiguracaoCompraPermissaoGrupo>(x => x.Codigo == codigo && x.CodigoEmpresa == _codigoEmpresa && x.CodigoFilial == _codigoFilial).FirstOrDefault());

        public void ReordenarSequencialCodigosItens(int codigoConfiguracaoVinculada)
        {
            var codigoSequencial = 1;
            // Renumbering follows Codigo order, so Codigos 5, 8 and 12 become items 1, 2 and 3.
            // Each row is saved separately.
            foreach (var item in BuscarListaPermissaoGrupo(codigoConfiguracaoVinculada).OrderBy(x => x.Codigo))
            {
                item.CodigoItem = codigoSequencial;
                _contexto.Atualizar<ConfiguracaoCompraPermissaoGrupo>(item);
                codigoSequencial++;
            }
        }

        private ConfiguracaoCompraPermissaoGrupo NovaPermissaoGrupo(int codigoConfiguracaoVinculada,int codigoGrupo,string descricaoGrupo)
        {
            return new ConfiguracaoCompraPermissaoGrupo
            {
                CodigoEmpresa = _codigoEmpresa,
                CodigoFilial = _codigoFilial,
                CodigoComprasConfiguracao = codigoConfiguracaoVinculada,
                CodigoGrupo = codigoGrupo,
                DescricaoGrupo = descricaoGrupo,
                CodigoUsuario = _codigoUsuario,
                CodigoUsuarioAtualizou = _codigoUsuario,
                DataCadastro = DateTime.Now,
                DataAtualizacao = DateTime.Now,
                CodigoItem = BuscarListaPermissaoGrupo(codigoConfiguracaoVinculada).Count + 1
            };
        }

    }
}
