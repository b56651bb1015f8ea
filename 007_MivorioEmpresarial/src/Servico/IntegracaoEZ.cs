/*
 * Reads material groups and subgroups and writes classification text back to the group and
 * subgroup tables. Each method creates its own SQL Server repository over the inherited connection
 * string, runs one statement built with string.Format, and disposes the repository in a finally
 * block whether the statement succeeds or throws. Subgroup reads keep only subgroups that have a
 * web-order-flagged material in the given group, while group reads return every row.
 */
using System;
using System.Collections.Generic;
using Mivorio.Empresarial.DBO.Enumeradoes;
using Mivorio.Empresarial.Dominio.ObjetosDeValor;
using Mivorio.Empresarial.Repositorio;

namespace Mivorio.Empresarial.Servico
{
    public class IntegracaoEZ : ServicoBase
    {
        public IntegracaoEZ(string conexao) : base(conexao)
        {
        }
        
        public IEnumerable<FiltroSubGrupoIntegracaoEZ> BuscarSubGruposIntegrar(int grupo)
        {
            // A fresh repository per call, released in finally, so no repository is shared between
            // methods.
            var repositorio = new RepositorioBase(_conexao, TipoBanco.SqlServer);

            try
            {
                // The inner query lists each subgroup code once, by GROUP BY, among materials with
                // X_INTEGRACAO_PEDIDO_WEB = 1 in group {0}; for grupo 5 only subgroups holding
                // such a material in group 5 come back. The aliases match the filter's property
                // names apart from case.
                return repositorio.BuscarTodosPorQuery<FiltroSubGrupoIntegracaoEZ>(string.Format("SELECT CD_SUBGRUPO AS CDSUBGRUPO, DS_SUBGRUPO AS DSSUBGRUPO, X_ATIVO AS XATIVO " +
                                                                                   "FROM SEL_MATERIAIS_SUBGRUPO " +
                                                                                   "WHERE CD_SUBGRUPO IN( " +
                                                                                        "SELECT CD_SUBGRUPO " +
                                                                                        "FROM SEL_MATERIAIS " +
                                                                                        "WHERE X_INTEGRACAO_PEDIDO_WEB = 1  " +
                                                                                        "AND CD_GRUPO = {0} " +
                                                                                        "GROUP BY CD_SUBGRUPO)", grupo));
            }
            catch (Exception)
            {
                
                // Rethrowing keeps the original exception and stack trace, and the finally still
                // runs.
                throw;
            }
            finally
            {
                repositorio.Dispose();
            }
        }

        public IEnumerable<FiltroGrupoIntegracaoEZ> BuscarGruposIntegrar()
        {
            var repositorio = new RepositorioBase(_conexao, TipoBanco.SqlServer);

            try
            {
                // There is no WHERE clause, so inactive groups are returned too, with XATIVO
                // holding the flag.
                return repositorio.BuscarTodosPorQuery<FiltroGrupoIntegracaoEZ>("SELECT CD_GRUPO AS CDGRUPO, DS_GRUPO AS DSGRUPO, X_ATIVO AS XATIVO FROM SEL_MATERIAIS_GRUPO");
            }
            catch (Exception)
            {
                
                throw;
            }
            finally
            {
                repositorio.Dispose();
            }
        }

        public void GravarClassificacaoGrupo(int grupo, string classificacao)
        {
            var repositorio = new RepositorioBase(_conexao, TipoBanco.SqlServer);

            try
            {
                // A null classification is stored as an empty string, and single quotes are
                // doubled, so d'agua becomes d''agua and stays inside the SQL literal.
                repositorio.Query(string.Format("UPDATE TBL_MATERIAIS_GRUPO SET DS_CLASSIFICACAO = '{0}' WHERE CD_GRUPO = {1}", (classificacao ?? string.Empty).Replace("'", "''"), grupo));
            }
            catch (Exception)
            {
                
                throw;
            }finally
            {
                repositorio.Dispose();
            }
        }

        public void GravarClassificacaoSubGrupo(int subGrupo, string classificacao)
        {
            var repositorio = new RepositorioBase(_conexao, TipoBanco.SqlServer);

            try
            {
                // Same null and quote handling as the group update, keyed by CD_SUBGRUPO instead.
                repositorio.Query(string.Format("UPDATE TBL_MATERIAIS_SUBGRUPO SET DS_CLASSIFICACAO = '{0}' WHERE CD_SUBGRUPO = {1}", (classificacao ?? string.Empty).Replace("'", "''"), subGrupo));
            }
            catch (Exception)
            {
                
                throw;
            }finally
            {
                repositorio.Dispose();
            }
        }
    }
}
