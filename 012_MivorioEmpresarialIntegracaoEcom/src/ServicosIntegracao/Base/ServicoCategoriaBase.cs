/*
 * Builds the SQL text that the category integration service runs against TBL_CATEGORIA_MATERIAL:
 * one statement reads the categories marked for e-commerce, and another writes back the external
 * code and URL of a category after it is synchronised. Both methods only return strings and run
 * nothing. They read state set up by ServicoBase: _codigoUsuario stamps the update, and
 * _dataInicialPadrao, when set, limits the read to rows changed after that moment. Each
 * constructor passes TipoServicoEcommerce.Categoria to the base, so every instance of a subclass
 * is tied to the category service type.
 */
using Mivorio.Ecommerce.Entidades;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.Entities.Ecommerce;
using System.Collections.Generic;
using System.Text;

namespace Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao.Base
{
    /// <summary>
    /// Classe base para o serviço de categoria
    /// </summary>
    public abstract class ServicoCategoriaBase : ServicoBase
    {
        /// <summary>
        /// Construtor padrão
        /// </summary>
        /// <param name="repositorioBase"></param>
        /// <param name="configuracaoFilial"></param>
        /// <param name="codigoUsuario"></param>
        protected ServicoCategoriaBase(IRepositorioBase repositorioBase, ConfiguracaoPedido configuracaoFilial, int codigoUsuario)
            : base(repositorioBase, configuracaoFilial, codigoUsuario, TipoServicoEcommerce.Categoria)
        { }

        /// <summary>
        /// Construtor padrão com empresa e filial
        /// </summary>
        /// <param name="repositorioBase"></param>
        /// <param name="codigoEmpresa"></param>
        /// <param name="codigoFilial"></param>
        /// <param name="codigoUsuario"></param>
        protected ServicoCategoriaBase(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial, int codigoUsuario)
            : base(repositorioBase, codigoEmpresa, codigoFilial, codigoUsuario, TipoServicoEcommerce.Categoria)
        { }
        /// <summary>
        /// Construtor padrão
        /// </summary>
        /// <param name="repositorioBase"></param>
        protected ServicoCategoriaBase(IRepositorioBase repositorioBase) : base(repositorioBase) { }

        /// <summary>
        /// Retorna o sql para atualizar a categoria
        /// </summary>
        /// <param name="categoria"></param>
        /// <returns></returns>
        protected string RetornarSqlAtualizaCategoria(Mivorio.Ecommerce.Entidades.Categoria categoria)
        {
            // 159 is only the starting capacity of the builder, and it grows if the statement is
            // longer.
            var query = new StringBuilder(159);
            query.AppendLine("UPDATE TBL_CATEGORIA_MATERIAL ");
            query.AppendLine(string.Format("   SET CD_CATEGORIA_ECOMMERCE = {0},", categoria.CodigoExterno));
            // Single quotes are doubled so the path stays inside the SQL literal, so "a'b" becomes
            // 'a''b'. When Caminho is null, the ?. gives null and the concatenation writes an
            // empty literal ''.
            query.AppendLine("       DS_URL_ECOMMERCE = '" + categoria.Caminho?.Replace("'", "''") + "',");
            // The "s" format gives the sortable local time, such as 2024-01-31T14:05:00, which SQL
            // Server parses the same way whatever the culture.
            query.AppendLine("       DT_ATUALIZACAO = '" + System.DateTime.Now.ToString("s") + "',");
            query.AppendLine(string.Format("       CD_USUARIOAT = {0}", _codigoUsuario));
            // The row is found by the internal category code, while the external code is written
            // into it.
            query.AppendLine(string.Format(" WHERE CD_CATEGORIA = {0}", categoria.Codigo));
            return query.ToString();
        }

        /// <summary>
        /// Retorna o sql para pesquisar as categorias
        /// </summary>
        protected string RetornarSqlConsultaCategoria(List<int> registrosFiltrar = null)
        {
            var query = new StringBuilder();

            // The aliases use the category property names. Apelido, Descricao and Nome all repeat
            // DS_CATEGORIA.
            query.AppendLine("SELECT TBL_CATEGORIA_MATERIAL.DS_CATEGORIA as Apelido,");
            query.AppendLine("       TBL_CATEGORIA_MATERIAL.DS_URL_ECOMMERCE as Caminho,");
            query.AppendLine("	    TBL_CATEGORIA_MATERIAL.CD_CATEGORIA as Codigo,");
            query.AppendLine("	    TBL_CATEGORIA_MATERIAL.CD_CATEGORIA_ECOMMERCE as CodigoExterno,");
            query.AppendLine("	    CATEGORIA_PAI.CD_CATEGORIA_ECOMMERCE as CodigoExternoPai,");
            query.AppendLine("	    CATEGORIA_PAI.CD_CATEGORIA as CodigoCategoriaPai,");
            query.AppendLine("	    TBL_CATEGORIA_MATERIAL_ECOMMERCE_DESCRICAO.CD_ECOMMERCE_DESCRICAO as CodigoExternoSEO,");
            query.AppendLine("	    TBL_CATEGORIA_MATERIAL.DS_CATEGORIA as Descricao,");
            query.AppendLine("	    TBL_CATEGORIA_MATERIAL.DS_CATEGORIA as Nome,");
            query.AppendLine("	    TBL_CATEGORIA_MATERIAL.X_ATIVO as Ativo");
            query.AppendLine("FROM TBL_CATEGORIA_MATERIAL");
            // The self join reads the parent row. It is a LEFT JOIN, so top-level categories still
            // come back, with a null CodigoExternoPai and CodigoCategoriaPai.
            query.AppendLine("LEFT JOIN TBL_CATEGORIA_MATERIAL CATEGORIA_PAI ON CATEGORIA_PAI.CD_CATEGORIA = TBL_CATEGORIA_MATERIAL.CD_CATEGORIA_PAI");
            // Categories with no SEO description row still appear, with a null CodigoExternoSEO. A
            // category with several description rows appears once for each row.
            query.AppendLine("LEFT JOIN TBL_CATEGORIA_MATERIAL_ECOMMERCE_DESCRICAO ON TBL_CATEGORIA_MATERIAL_ECOMMERCE_DESCRICAO.CD_CATEGORIA = TBL_CATEGORIA_MATERIAL.CD_CATEGORIA");
            query.AppendLine("WHERE TBL_CATEGORIA_MATERIAL.X_INTEGRAR_ECOMMERCE = 1");
            // When no start date is set, only a blank line is added and every category flagged for
            // integration is returned.
            query.AppendLine(" " + (!_dataInicialPadrao.HasValue ? "" : "AND TBL_CATEGORIA_MATERIAL.DT_ATUALIZACAO > '" + _dataInicialPadrao.Value.ToString("s") + "'"));
            // AND binds tighter than OR, so the filter reads (flagged AND changed after the date)
            // OR code in the list. Listed codes are returned even when they are not flagged or not
            // recently changed.
            query.AppendLine("      " + (registrosFiltrar == null ? "" : "or TBL_CATEGORIA_MATERIAL.CD_CATEGORIA in (" + string.Join(",", registrosFiltrar) + ")"));

            return query.ToString();
        }
    }
}
