/*
 * Base for the product integration services. It fixes their service type to Produto and provides
 * three SQL builders. One selects products flagged for ecommerce integration, one selects a
 * product's ecommerce category codes, and one writes a product's ecommerce URL, path and external
 * code back to the ecommerce material table. The product search reads the inherited
 * _configuracaoFilial. It narrows by date only when that configuration holds a last product
 * integration date. These methods only build text; running it is left to the caller.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Data.Linq;

using Mivorio.Ecommerce.Entidades;
using Mivorio.Empresarial.DBO;

namespace Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao.Base
{
    public abstract class ServicoProdutoBase : ServicoBase
    {
        #region Construtores

        /// <summary>
        /// Both constructors pass TipoServicoEcommerce.Produto to the base, so every service
        /// derived from this class is registered as a product service.
        /// </summary>
        protected ServicoProdutoBase(IRepositorioBase repositorioBase, Empresarial.Entities.Faturamento.Pedidos.ConfiguracaoPedido configuracaoFilial, int codigoUsuario) :
            base(repositorioBase, configuracaoFilial, codigoUsuario, Empresarial.Entities.Ecommerce.TipoServicoEcommerce.Produto)
        { }

        protected ServicoProdutoBase(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial, int codigoUsuario) :
            base(repositorioBase, codigoEmpresa, codigoFilial, codigoUsuario, Empresarial.Entities.Ecommerce.TipoServicoEcommerce.Produto)
        { }

        #endregion Construtores

        #region Métodos Privados

        /// <summary>
        /// Single quotes in Url and Caminho are doubled so each value stays inside its literal; for
        /// example, d'agua is written as 'd''agua'. A null Url or Caminho is written as an empty
        /// string, not NULL.
        /// </summary>
        protected string RetornarSqlAtualizacaoProduto(Produto produto)
        {
            StringBuilder query = new StringBuilder();

            query.AppendLine("UPDATE TBL_MATERIAIS_ECOMMERCE ");
            query.AppendLine("   SET DS_URL_ECOMMERCE = '" + (produto.Url ?? string.Empty).Replace("'", "''") + "',");
            query.AppendLine("       DS_CAMINHO_ECOMMERCE = '" + (produto.Caminho ?? string.Empty).Replace("'", "''") + "',");
            // Local server time in the sortable yyyy-MM-ddTHH:mm:ss pattern.
            query.AppendLine("       DT_ATUALIZACAO = '" + DateTime.Now.ToString("s") + "',");
            query.AppendLine(String.Format("       CD_USUARIOAT = {0},", _codigoUsuario));
            query.AppendLine(String.Format("       CD_MATERIAL_ECOMMERCE = {0} ", produto.CodigoExterno));
            query.AppendLine(String.Format(" WHERE CD_MATERIAL = {0}", produto.Codigo));

            return query.ToString();
        }

        /// <summary>
        /// When registrosFiltrar is null, no material-code filter is added. A list [3, 7] adds "AND
        /// TBL_MATERIAIS.CD_MATERIAL in (3,7)".
        /// </summary>
        protected string RetornarSqlPesquisaProdutos(List<int> registrosFiltrar = null)
        {
            StringBuilder sql = new StringBuilder();

            sql.AppendLine("SELECT TBL_MATERIAIS_ECOMMERCE.NR_ALTURA as Altura,");
            // Joins the material code and barcode with an underscore; for example, 15 and 789 give
            // "15_789".
            sql.AppendLine("       CONVERT(VARCHAR,TBL_MATERIAIS.CD_MATERIAL)  + '_' + CONVERT(VARCHAR,TBL_MATERIAIS.CD_CODBARRA) AS Apelido,");
            sql.AppendLine("       TBL_MATERIAIS.X_ATIVO as Ativo,");
            sql.AppendLine("       TBL_MATERIAIS_ECOMMERCE.X_BLOQUEADO as Bloqueado,");
            sql.AppendLine("       DS_CAMINHO_ECOMMERCE AS Caminho,");
            sql.AppendLine("       TBL_MATERIAIS_ECOMMERCE.CD_MATERIAL as Codigo,");
            sql.AppendLine("       DS_CODBARRA as gtin,");
            sql.AppendLine("       TBL_MATERIAIS_ECOMMERCE.CD_MATERIAL_ECOMMERCE as CodigoExterno,");
            sql.AppendLine("       TBL_MATERIAIS_MARCA.DS_URL_ECOMMERCE as CodigoExternoMarca,");
            sql.AppendLine("       TBL_MATERIAIS_ECOMMERCE.DS_DESCRICAO_ECOMMERCE as DescricaoCompleta,");
            sql.AppendLine("       TBL_MATERIAIS_ECOMMERCE.X_DESTAQUE as Destaque,");
            sql.AppendLine("       TBL_MATERIAIS_ECOMMERCE.NR_LARGURA as Largura,");
            sql.AppendLine("       TBL_MATERIAIS_ECOMMERCE.DS_SKU as LocalizacaoEstoque,");
            sql.AppendLine("       DS_MATERIAL as Nome,");
            sql.AppendLine("       TBL_MATERIAIS_NCM.NR_NCM as NumeroNCM,");
            sql.AppendLine("       TBL_MATERIAIS_ECOMMERCE.VL_PESO as Peso,");
            sql.AppendLine("       TBL_MATERIAIS_ECOMMERCE.NR_PROFUNDIDADE as Profundidade,");
            sql.AppendLine("       TBL_MATERIAIS_ECOMMERCE.X_REMOVIDO as removido,");
            sql.AppendLine("       2 as TipoProduto,");
            sql.AppendLine("       TBL_MATERIAIS_ECOMMERCE.DS_URL_ECOMMERCE as Url,");
            sql.AppendLine("       TBL_MATERIAIS_ECOMMERCE.DS_URL_YOUTUBE as UrlYoutube,");
            sql.AppendLine("       TBL_MATERIAIS_ECOMMERCE.X_USADO as Usado,");
            sql.AppendLine("       TBL_MATERIAIS_ECOMMERCE.DT_CADASTRO as DataCriacao,");
            // Takes the later of the two tables' update dates. When they are equal, or either one
            // is NULL, the comparison is not true and the ecommerce table's date is used.
            sql.AppendLine("       iif(TBL_MATERIAIS.DT_ATUALIZACAO > TBL_MATERIAIS_ECOMMERCE.DT_ATUALIZACAO, TBL_MATERIAIS.DT_ATUALIZACAO,TBL_MATERIAIS_ECOMMERCE.DT_ATUALIZACAO)  as DataModificacao");
            sql.AppendLine("FROM TBL_MATERIAIS");
            // The inner join keeps only materials that have an ecommerce row. The left joins keep
            // materials with no brand, CME or NCM, and those columns come back NULL.
            sql.AppendLine("INNER JOIN TBL_MATERIAIS_ECOMMERCE ON TBL_MATERIAIS_ECOMMERCE.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            sql.AppendLine("LEFT JOIN TBL_MATERIAIS_MARCA ON TBL_MATERIAIS_MARCA.CD_MARCA = TBL_MATERIAIS.CD_MARCA");
            sql.AppendLine("LEFT JOIN TBL_CME ON TBL_CME.CD_CME = TBL_MATERIAIS.CD_CME_DUF ");
            sql.AppendLine("LEFT JOIN TBL_MATERIAIS_NCM ON TBL_MATERIAIS_NCM.CD_NCM = TBL_MATERIAIS.CD_NCM");
            sql.AppendLine("WHERE TBL_MATERIAIS_ECOMMERCE.X_INTEGRAR_ECOMMERCE = 1");
            // When there is no filter, this still appends a line of spaces, which SQL ignores.
            sql.AppendLine("      " + (registrosFiltrar == null ? "" : "AND TBL_MATERIAIS.CD_MATERIAL in (" + String.Join(",", registrosFiltrar) + ")"));
            // Incremental filter: this condition returns only products whose later update date is
            // at or after the stored date, using the same NULL rule as DataModificacao. Without a
            // stored date, every flagged product is returned.
            if (_configuracaoFilial.DataUltimaIntegracaoProdutoEcommerce != null)
                sql.AppendLine(String.Format("AND iif(TBL_MATERIAIS.DT_ATUALIZACAO > TBL_MATERIAIS_ECOMMERCE.DT_ATUALIZACAO, TBL_MATERIAIS.DT_ATUALIZACAO,TBL_MATERIAIS_ECOMMERCE.DT_ATUALIZACAO) >= '{0:s}'", (DateTime)_configuracaoFilial.DataUltimaIntegracaoProdutoEcommerce));

            return sql.ToString();
        }

        /// <summary>
        /// Returns the ecommerce category codes linked to one material through its category rows. A
        /// material with no links yields no rows.
        /// </summary>
        protected string RetornarSqlPesquisaCategoriasProduto(long codigoProduto)
        {
            StringBuilder query = new StringBuilder();

            query.AppendLine("SELECT CD_CATEGORIA_ECOMMERCE");
            query.AppendLine("FROM TBL_MATERIAIS_CATEGORIAS");
            query.AppendLine("INNER JOIN TBL_CATEGORIA_MATERIAL ON TBL_CATEGORIA_MATERIAL.CD_CATEGORIA = TBL_MATERIAIS_CATEGORIAS.CD_CATEGORIA");
            query.AppendLine(String.Format("WHERE TBL_MATERIAIS_CATEGORIAS.CD_MATERIAL = {0}", codigoProduto));

            return query.ToString();
        }

        #endregion Métodos Privados
    }
}
