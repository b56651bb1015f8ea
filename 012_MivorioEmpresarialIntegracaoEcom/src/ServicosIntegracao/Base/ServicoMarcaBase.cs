/*
 * Builds the SQL text for the brand integration service. One query reads the brands in
 * TBL_MATERIAIS_MARCA that are flagged for e-commerce, optionally limited by change date and by
 * brand codes. One statement writes the platform's brand data back into the row.
 * _dataInicialPadrao and _codigoUsuario come from ServicoBase. Each constructor passes
 * TipoServicoEcommerce.Marca.
 */
using Mivorio.Ecommerce.Entidades;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.Entities.Ecommerce;
using System;
using System.Collections.Generic;
using System.Text;

namespace Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao.Base
{
    /// <summary>
    /// Classe abstrata base para o serviço de marca
    /// </summary>
    public abstract class ServicoMarcaBase : ServicoBase
    {
        /// <summary>
        /// Construtor padrão
        /// </summary>
        /// <param name="repositorioBase"></param>
        /// <param name="configuracaoFilial"></param>
        /// <param name="codigoUsuario"></param>
        public ServicoMarcaBase(IRepositorioBase repositorioBase, ConfiguracaoPedido configuracaoFilial, int codigoUsuario)
            : base(repositorioBase, configuracaoFilial, codigoUsuario, TipoServicoEcommerce.Marca)
        { }

        /// <summary>
        /// Construtor padrão com empresa e filial
        /// </summary>
        /// <param name="repositorioBase"></param>
        /// <param name="codigoEmpresa"></param>
        /// <param name="codigoFilial"></param>
        /// <param name="codigoUsuario"></param>
        public ServicoMarcaBase(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial, int codigoUsuario)
            : base(repositorioBase, codigoEmpresa, codigoFilial, codigoUsuario, TipoServicoEcommerce.Marca)
        { }

        /// <summary>
        /// Retorna o sql para atualizar uma marca
        /// </summary>
        /// <param name="marca"></param>
        /// <returns></returns>
        protected string RetornarSqlAtualizacaoMarca(Marca marca)
        {
            var query = new StringBuilder();
            query.AppendLine("UPDATE TBL_MATERIAIS_MARCA ");
            // Each text field doubles its single quotes. A null field is written as an empty
            // literal ''.
            query.AppendLine("   SET DS_MARCA = '" + marca.Nome?.Replace("'", "''") + "',");
            query.AppendLine("       DS_URL_ECOMMERCE = '" + marca.Caminho?.Replace("'", "''") + "',");
            query.AppendLine("       DS_URL_IMAGEM = '" + marca.CaminhoImagem?.Replace("'", "''") + "',");
            // .Value requires CodigoExterno and, further down, Codigo to have values. If either is
            // null, .Value throws an InvalidOperationException before any SQL is returned.
            query.AppendLine(string.Format("       CD_MARCA_ECOMMERCE = {0},", marca.CodigoExterno.Value));
            query.AppendLine("       DS_DESCRICAO_ECOMMERCE = '" + marca.Descricao?.Replace("'", "''") + "',");
            // The local time is written in the sortable "s" format, as in the category update.
            query.AppendLine("       DT_ATUALIZACAO = '" + System.DateTime.Now.ToString("s") + "',");
            query.AppendLine(string.Format("       CD_USUARIOAT = {0}", _codigoUsuario));
            // The row is found by the internal brand code.
            query.AppendLine(string.Format("WHERE CD_MARCA = {0}", marca.Codigo.Value));

            return query.ToString();
        }

        /// <summary>
        /// Retorna o SQL realiza a consulta de marcas
        /// </summary>
        /// <param name="registrosFiltrar"></param>
        protected string RetornarSqlPesquisaMarcas(List<int> registrosFiltrar = null)
        {
            // A null list means no code filter. A non-empty list restricts the query. An empty
            // list falls through to the empty-string return, so asking for no codes fetches
            // nothing instead of everything.
            if (registrosFiltrar == null || registrosFiltrar.Count > 0)
            {
                var query = new StringBuilder();
                query.AppendLine("SELECT");
                // The alias is built in SQL: lowercase, with spaces replaced by underscores. For
                // example, "Marca Nova" becomes "marca_nova".
                query.AppendLine("	LOWER(REPLACE(DS_MARCA, ' ', '_')) as Apelido,");
                query.AppendLine("       DS_URL_ECOMMERCE as Caminho,");
                query.AppendLine("       DS_URL_IMAGEM as CaminhoImagem,");
                query.AppendLine("       CD_MARCA as Codigo,");
                query.AppendLine("       CD_MARCA_ECOMMERCE as CodigoExterno,");
                query.AppendLine("       DS_DESCRICAO_ECOMMERCE as Descricao,");
                query.AppendLine("       DS_MARCA as Nome");
                query.AppendLine("FROM TBL_MATERIAIS_MARCA");
                query.AppendLine("WHERE X_INTEGRAR_ECOMMERCE = 1");
                // The date filter is applied only when _dataInicialPadrao has a value. Otherwise a
                // blank line is added.
                query.AppendLine(" " + (!_dataInicialPadrao.HasValue ? "" : "AND DT_ATUALIZACAO > '" + _dataInicialPadrao.Value.ToString("s") + "'"));
                // The codes are joined with AND, so the list narrows the flagged, date-filtered
                // brands. For [3, 7] this adds AND CD_MARCA IN (3,7).
                query.AppendLine("      " + (registrosFiltrar == null ? "" : "AND CD_MARCA IN (" + string.Join(",", registrosFiltrar) + ")"));

                return query.ToString();
            }

            // Callers get an empty string when an empty list was passed, and must test for it
            // before running the query.
            return "";
        }
    }
}
