/*
 * Reads users and user groups from the database context and manages links between a user and a
 * mobile seller code for each company and branch. Links are never deleted here. Removal sets
 * VinculoSistema to false and records the date, reason and remover. Insertion and reactivation set
 * it back to true and clear those removal fields. Lookups of active links filter on
 * VinculoSistema, and where one result is chosen, the newest DataIntegracao wins, with ties going
 * to the highest Codigo. A private query builder joins links to users and projects them into
 * UsuarioVinculoMobile rows, optionally narrowed to one company and branch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.GerenciadorEmpresa;
using Mivorio.Empresarial.Entities.Integracoes.Mercos;

namespace Mivorio.Empresarial.Repositorio.ConfiguracoesEmpresa
{
    public class BuscarUsuarioServico
    {
        /// <summary>
        /// Every method reads and writes through this context.
        /// </summary>
        private readonly BancoContextoBase _contexto;

        public BuscarUsuarioServico(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }

        #region usuario
        /// <summary>
        /// Returns the first user whose CodigoMobile equals the given code, or null when none
        /// matches. No ordering is applied, so with duplicates the row returned is not fixed by
        /// this code.
        /// </summary>
        public Usuario BuscarUsuarioIdMobile(int codigoVendedorMercos)
        {
            return _contexto.Usuarios
                .Where(usuario => usuario.CodigoMobile == codigoVendedorMercos)
                .FirstOrDefault();
        }
        /// <summary>
        /// Identity projection that returns the whole group set as an unexecuted query, so callers
        /// can add filters before it runs.
        /// </summary>
        public IQueryable<UsuarioGrupo> BuscarTodosUsuariosGrupos()
        {
            return _contexto.UsuariosGrupos.Select(grupo => grupo);
        }

        public Usuario BuscarUsuarioId(int codigoUsuario)
        {
            return _contexto.Usuarios
                .Where(usuario => usuario.Codigo == codigoUsuario)
                .FirstOrDefault();
        }
        #endregion usuario

        #region vendedor mobile

        /// <summary>
        /// Marks the link active and clears the removal fields before inserting, so an object still
        /// carrying old removal data goes in as an active link.
        /// </summary>
        public void AdicionarUsuarioMobile(UsuarioIdMobile usuario)
        {
            usuario.VinculoSistema = true;
            usuario.DataRemocaoVinculo = null;
            usuario.MotivoRemocaoVinculo = null;
            usuario.CodigoUsuarioRemocaoVinculo = null;

            _contexto.Inserir<UsuarioIdMobile>(usuario);
        }

        /// <summary>
        /// Saves the link as given, leaving VinculoSistema and the removal fields untouched.
        /// </summary>
        public void AtualizarUsuarioMobile(UsuarioIdMobile usuario)
        {
            _contexto.Atualizar<UsuarioIdMobile>(usuario);
        }


        /// <summary>
        /// Gives the newest active link for the user in that company and branch, or null when there
        /// is none.
        /// </summary>
        public UsuarioIdMobile ObterUsuarioMobile(int codigoEmpresa, int codigoFilial, int codigoUsuario)
        {
            return _contexto
                .BuscarTodosRegistros<UsuarioIdMobile>(x => x.VinculoSistema && x.CodigoEmpresa == codigoEmpresa && x.CodigoFilial == codigoFilial && x.CodigoEntidade == codigoUsuario)
                .OrderByDescending(x => x.DataIntegracao)
                .ThenByDescending(x => x.Codigo)
                .FirstOrDefault();
        }

        /// <summary>
        /// Matches on CodigoMobileApi instead of the user code. The join with Usuarios keeps only
        /// links whose CodigoEntidade matches an existing user, so a link without a user is never
        /// returned.
        /// </summary>
        public UsuarioIdMobile ObterUsuarioMobileCodigoMercos(int codigoEmpresa, int codigoFilial, int codigoVendedorMercos)
        {
            return _contexto.BuscarTodosRegistros<UsuarioIdMobile>()
                .Join(_contexto.Usuarios, vinculo => vinculo.CodigoEntidade, usuario => usuario.Codigo, (vinculo,usuario) => new { vinculo, usuario })
                .Where(h => h.vinculo.VinculoSistema && h.vinculo.CodigoEmpresa == codigoEmpresa && h.vinculo.CodigoFilial == codigoFilial && h.vinculo.CodigoMobileApi == codigoVendedorMercos)
                .OrderByDescending(h => h.vinculo.DataIntegracao)
                .ThenByDescending(h => h.vinculo.Codigo)
                .Select(h => h.vinculo)
                .FirstOrDefault();
        }

        /// <summary>
        /// Returns the user's active links across every company and branch, in no set order.
        /// </summary>
        public List<UsuarioIdMobile> ObterUsuarioMobileTodasFiliais(int codigoUsuario)
        {
            return _contexto
                .BuscarTodosRegistros<UsuarioIdMobile>(x => x.VinculoSistema && x.CodigoEntidade == codigoUsuario)
                .ToList();
        }

        #endregion

        #region vínculo mobile

        /// <summary>
        /// Returns every active link in all companies and branches, newest first.
        /// </summary>
        public List<UsuarioVinculoMobile> BuscarUsuariosVinculadosIdMobile()
        {
            return MontarConsultaVinculosMobile().ToList();
        }

        public List<UsuarioVinculoMobile> BuscarVinculosMobileUsuario(int codigoUsuario)
        {
            return MontarConsultaVinculosMobile()
            .Where(x => x.CodigoUsuario == codigoUsuario)
            .ToList();
        }
        public List<UsuarioVinculoMobile> BuscarVinculosMobileUsuarioFilial(int codigoEmpresa, int codigoFilial, int codigoUsuario)
        {
            return MontarConsultaVinculosMobile(codigoEmpresa, codigoFilial)
            .Where(x => x.CodigoUsuario == codigoUsuario)
            .ToList();
        }

        /// <summary>
        /// The long seller code is compared with CodigoMobileApi.
        /// </summary>
        public List<UsuarioVinculoMobile> BuscarVinculosMobileIdMobileFilial(int codigoEmpresa, int codigoFilial, long codigoVendedorMercos)
        {
            return MontarConsultaVinculosMobile(codigoEmpresa, codigoFilial)
                .Where(x => x.CodigoMobileApi == codigoVendedorMercos)
                .ToList();
        }

        /// <summary>
        /// Searches only inactive links that match all four keys and returns the one with the
        /// highest Codigo, which ReativarVinculoMobile can bring back.
        /// </summary>
        public UsuarioIdMobile ObterVinculoMobileInativo(int codigoEmpresa, int codigoFilial, int codigoUsuario, long codigoVendedorMercos)
        {
            return _contexto
                .BuscarTodosRegistros<UsuarioIdMobile>(x => !x.VinculoSistema && x.CodigoEmpresa == codigoEmpresa && x.CodigoFilial == codigoFilial && x.CodigoEntidade == codigoUsuario && x.CodigoMobileApi == codigoVendedorMercos)
                .OrderByDescending(x => x.Codigo)
                .FirstOrDefault();
        }

        /// <summary>
        /// DataIntegracao is set to now, so the reactivated link sorts first in the newest-first
        /// lookups.
        /// </summary>
        public void ReativarVinculoMobile(UsuarioIdMobile vinculo)
        {
            vinculo.VinculoSistema = true;
            vinculo.DataIntegracao = DateTime.Now;
            vinculo.DataRemocaoVinculo = null;
            vinculo.MotivoRemocaoVinculo = null;
            vinculo.CodigoUsuarioRemocaoVinculo = null;
            _contexto.Atualizar<UsuarioIdMobile>(vinculo);
        }

        /// <summary>
        /// Loads the matching active links into a list first, so each one can be updated in turn.
        /// Returns how many were deactivated, for example 0 when none was active.
        /// </summary>
        public int RemoverVinculosMobileUsuarioFilial(int codigoEmpresa, int codigoFilial, int codigoUsuario, string motivo, int codigoUsuarioRemocao)
        {
            var vinculos = _contexto
                .BuscarTodosRegistros<UsuarioIdMobile>(x => x.VinculoSistema && x.CodigoEmpresa == codigoEmpresa && x.CodigoFilial == codigoFilial && x.CodigoEntidade == codigoUsuario)
                .ToList();

            return RemoverVinculosMobile(vinculos, motivo, codigoUsuarioRemocao);
        }

        /// <summary>
        /// DateTime.Now is read on each pass, so links in one call can get slightly different
        /// removal times. The returned count is the size of the list passed in.
        /// </summary>
        private int RemoverVinculosMobile(List<UsuarioIdMobile> vinculos, string motivo, int codigoUsuarioRemocao)
        {
            foreach (var vinculo in vinculos)
            {
                vinculo.VinculoSistema = false;
                vinculo.DataRemocaoVinculo = DateTime.Now;
                vinculo.MotivoRemocaoVinculo = motivo;
                vinculo.CodigoUsuarioRemocaoVinculo = codigoUsuarioRemocao;
                _contexto.Atualizar<UsuarioIdMobile>(vinculo);
            }
            return vinculos.Count;
        }

        /// <summary>
        /// A null company or branch turns that filter off. With both null, every active link is
        /// included. NomeUsuario and CodigoMobileUsuario come from the user row and the other
        /// fields come from the link. The result stays an IQueryable, so callers can add Where
        /// clauses before ToList.
        /// </summary>
        private IQueryable<UsuarioVinculoMobile> MontarConsultaVinculosMobile(int? codigoEmpresa = null, int? codigoFilial = null)
        {
            return _contexto.BuscarTodosRegistros<UsuarioIdMobile>()
                .Join(_contexto.Usuarios, vinculo => vinculo.CodigoEntidade, usuario => usuario.Codigo, (vinculo, usuario) => new { vinculo, usuario })
                .Where(h => h.vinculo.VinculoSistema && (codigoEmpresa == null || h.vinculo.CodigoEmpresa == codigoEmpresa) && (codigoFilial == null || h.vinculo.CodigoFilial == codigoFilial))
                .OrderByDescending(h => h.vinculo.DataIntegracao)
                .ThenByDescending(h => h.vinculo.Codigo)
                .Select(h => new UsuarioVinculoMobile()
                {
                    Codigo = h.vinculo.Codigo,
                    CodigoMobileApi = h.vinculo.CodigoMobileApi,
                    CodigoUsuario = h.usuario.Codigo,
                    NomeUsuario = h.usuario.NomeUsuario,
                    CodigoEmpresa = h.vinculo.CodigoEmpresa,
                    CodigoFilial = h.vinculo.CodigoFilial,
                    DataIntegracao = h.vinculo.DataIntegracao,
                    CodigoMobileUsuario = h.usuario.CodigoMobile
                });
        }

        #endregion
    }
}
