/*
 * Loads one user when the object is built and answers questions about that user from the database
 * context. The user and the context are kept in fields that every method shares. The methods mark
 * a notice as seen, decide which warehouses the user may use, and fetch e-mail settings. Warehouse
 * access rules defined for the user's group take precedence over those defined for the user.
 */
using LinqToDB;
using Ninject;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Administracao.Email;
using Mivorio.Empresarial.BD.Tabelas.GerenciadorEmpresa;
using Mivorio.Empresarial.Repositorio.Estoque.Almoxarifado;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Mivorio.Empresarial.Negocios.Usuarios
{
    public class UsuarioServico
    {
        private readonly Usuario _usuario;
        private readonly BancoContextoBase _contexto;
        private readonly BuscaAlmoxarifadoServico _buscaAlmoxarifadoServico;

        /// <summary>
        /// Throws as soon as no user has the given code, so every later method can assume _usuario
        /// is set.
        /// </summary>
        public UsuarioServico(int codigoUsuario)
        {
            _contexto = IoC.Kernel.Get<BancoContexto>();
            _usuario = _contexto.BuscarTodosRegistros<Usuario>(x => x.Codigo == codigoUsuario).FirstOrDefault();
            _buscaAlmoxarifadoServico = new BuscaAlmoxarifadoServico(_contexto);

            if (_usuario == null)
            {
                throw new Exception("Usuário inexistente!");
            }
        }

        public void VisualizouAvisoStone()
        {
            // Code 0 is skipped and nothing is written.
            if (_usuario.Codigo == 0) return;

            _usuario.VisualizouAvisoStone = true;
            // Updates both the in-memory flag and the table row. The row is updated with a direct
            // SQL command rather than through the entity.
            _contexto.ExecutarComando($"UPDATE TBL_USUARIOS SET X_VISUALIZOU_AVISO_STONE = 1 WHERE CD_CODUSUARIO = {_usuario.Codigo}");
        }

        /// <summary>
        /// A non-empty group list decides alone. With group entries {2,5}, warehouse 5 is allowed
        /// and 7 is refused, whatever the user's own list holds. When both lists are empty, every
        /// warehouse is allowed.
        /// </summary>
        public bool ValidarPermissaoAlmoxarifado(int codigoAlmoxarifado)
        {
            var acessoAlmoxarifadoDoUsuario = _buscaAlmoxarifadoServico.BuscarAlmoxarifadosAcessos(_usuario.Codigo);
            // A user without a group is looked up as group 0.
            var acessoAlmoxarifadoDoGrupo = _buscaAlmoxarifadoServico.BuscarAlmoxarifadosGrupoAcessos(_usuario.CodigoGrupo ?? 0);

            if (acessoAlmoxarifadoDoGrupo.Count == 0)
            {
                if (acessoAlmoxarifadoDoUsuario.Count == 0)
                {
                    return true;
                }

                return acessoAlmoxarifadoDoUsuario.Select(x => x.CodigoAlmoxarifado).Contains(codigoAlmoxarifado);
            }

            return acessoAlmoxarifadoDoGrupo.Select(x => x.CodigoAlmoxarifado).Contains(codigoAlmoxarifado);
        }

        /// <summary>
        /// Follows the same group-first order as ValidarPermissaoAlmoxarifado. Here, however, two
        /// empty lists yield an empty list.
        /// </summary>
        public List<int> RetornarCodigoAlmoxarifadoPermitidos()
        {
            var acessoAlmoxarifado = _buscaAlmoxarifadoServico.BuscarAlmoxarifadosGrupoAcessos(_usuario.CodigoGrupo ?? 0);
            if (acessoAlmoxarifado.Count != 0)
            {
                return acessoAlmoxarifado.Select(x => x.CodigoAlmoxarifado).ToList();
            }

            return _buscaAlmoxarifadoServico.BuscarAlmoxarifadosAcessos(_usuario.Codigo).Select(x => x.CodigoAlmoxarifado).ToList();
        }

        /// <summary>
        /// Works from its parameters, not from the loaded user. The join keeps only rows whose
        /// configuration exists, and the result is null when none match.
        /// </summary>
        public UsuarioEmail ObterDadosUsuarioEmail(int codigoUsuario, int codigoFilial)
        {
            return (
                from usuarioEmail in _contexto.UsuarioEmail
                join configuracao in _contexto.ConfiguracoesEmails on usuarioEmail.CodigoConfiguracaoEmail equals configuracao.CodigoConfiguracao
                where usuarioEmail.CodigoUsuario == codigoUsuario && usuarioEmail.CodigoFilial == codigoFilial
                select usuarioEmail
            ).FirstOrDefault();
        }
    }
}
