/*
 * Builds SQL text for the price and promotion integration. It covers list prices of products
 * flagged for e-commerce, active promotions reached by category, subgroup or single product,
 * promotions that ended after their last integration, and the update that stamps promotions as
 * integrated. The methods only return strings and leave execution to subclasses. Several builders
 * add an update-date filter only when the inherited _dataInicialPadrao has a value. Code lists
 * become IN or NOT IN clauses, and promotional values fall back to a percentage of VL_VENDA when
 * no fixed value is set.
 */
namespace Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao.Base
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using Mivorio.Empresarial.DBO;
    using Mivorio.Empresarial.Entities.Ecommerce;
    using Mivorio.Empresarial.Entities.Faturamento.Pedidos;

    #endregion

    /// <summary>
    /// Serviço base de preços e promoções.
    /// </summary>
    public abstract class ServicoPrecoBase : ServicoBase
    {
        #region Constructors and Destructors

        /// <summary>
        /// Both constructors tag the base with TipoServicoEcommerce.PrecoProduto. This one takes an
        /// already loaded branch configuration.
        /// </summary>
        public ServicoPrecoBase(IRepositorioBase repositorioBase, ConfiguracaoPedido configuracaoFilial, int codigoUsuario)
            : base(repositorioBase, configuracaoFilial, codigoUsuario, TipoServicoEcommerce.PrecoProduto)
        {
        }

        /// <summary>
        /// This constructor takes company and branch codes instead of a configuration object.
        /// </summary>
        public ServicoPrecoBase(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial, int codigoUsuario)
            : base(repositorioBase, codigoEmpresa, codigoFilial, codigoUsuario, TipoServicoEcommerce.PrecoProduto)

        {
        }

        #endregion
        
        #region Sql

        protected string RetornarSqlAtualizacaoPromocoes(List<int> codigosPromocoes)
        {
            var query = new StringBuilder();
            query.AppendLine("UPDATE TBL_PROMOCAO_ECOMMERCE ");
            // DT_INTEGRACAO gets the database server's clock. For an ended promotion this makes
            // DT_INTEGRACAO later than DT_FIM, which removes it from
            // RetornarSqlPesquisaPromocoesAcabadas.
            query.AppendLine("   SET DT_INTEGRACAO = CURRENT_TIMESTAMP ");
            query.AppendLine(" WHERE CD_PROMOCAO in(" + string.Join(",", codigosPromocoes) + ")");

            return query.ToString();
        }

        /// <summary>
        /// registrosFiltrar is matched against CD_PRECO_ECOMMERCE, not CD_MATERIAL. A null list
        /// adds no filter.
        /// </summary>
        protected string RetornarSqlPesquisaPrecos(List<int> registrosFiltrar = null)
        {
            var query = new StringBuilder();
            // The price-table item wins only when it is above zero. A missing row (NULL through
            // the LEFT JOINs, turned into 0 by COALESCE) or a 0 falls back to VL_VENDA, while
            // 49.90 in the table gives 49.90.
            query.AppendLine("SELECT iif(COALESCE(TBL_TABELA_PRECOS_ITENS.VL_UNITARIO,0) > 0, TBL_TABELA_PRECOS_ITENS.VL_UNITARIO, VL_VENDA) as ValorCheio,");
            query.AppendLine("       VL_CUSTO_FINAL as ValorCusto,");
            query.AppendLine("       TBL_MATERIAIS_ECOMMERCE.CD_MATERIAL_ECOMMERCE as CodigoExternoProduto,");
            query.AppendLine("       TBL_MATERIAIS.CD_MATERIAL as CodigoProduto");
            query.AppendLine("FROM TBL_MATERIAIS");
            query.AppendLine("JOIN TBL_MATERIAIS_ECOMMERCE ON TBL_MATERIAIS_ECOMMERCE.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            query.AppendLine("LEFT JOIN TBL_TABELA_PRECOS ON TBL_TABELA_PRECOS.CD_TABELA_PRECO = TBL_MATERIAIS_ECOMMERCE.CD_TABELA_PRECO");
            query.AppendLine("LEFT JOIN TBL_TABELA_PRECOS_ITENS ON TBL_TABELA_PRECOS_ITENS.CD_TABELA_PRECO = TBL_TABELA_PRECOS.CD_TABELA_PRECO AND TBL_TABELA_PRECOS_ITENS.CD_MATERIAL = TBL_MATERIAIS_ECOMMERCE.CD_MATERIAL");
            query.AppendLine("WHERE TBL_MATERIAIS_ECOMMERCE.X_INTEGRAR_ECOMMERCE = 1 ");
            query.AppendLine("      " + (registrosFiltrar == null ? "" : "AND TBL_MATERIAIS_ECOMMERCE.CD_PRECO_ECOMMERCE IN (" + string.Join(",", registrosFiltrar) + ")"));
            // Only the date part of _dataInicialPadrao is sent, so anything changed after midnight
            // of that day counts. A change to either the material or its e-commerce record
            // qualifies.
            query.AppendLine("      " + (
                _dataInicialPadrao == null ? "" : string.Format("AND (TBL_MATERIAIS.DT_ATUALIZACAO > CONVERT (DATETIME, '{0:yyyy-MM-dd}', 102) OR TBL_MATERIAIS_ECOMMERCE.DT_ATUALIZACAO > CONVERT (DATETIME, '{1:yyyy-MM-dd}', 102))", _dataInicialPadrao.Value, _dataInicialPadrao.Value)));

            return query.ToString();
        }

        /// <summary>
        /// Finds price codes of products whose promotion has ended (DT_FIM in the past) and was
        /// last integrated no later than its end. These are reached through a category, a subgroup
        /// or a direct product link.
        /// </summary>
        protected string RetornarSqlPesquisaPromocoesAcabadas()
        {
            var query = new StringBuilder(1443);
            query.AppendLine("SELECT  CD_PRECO_ECOMMERCE as CodigoExterno");
            query.AppendLine("FROM TBL_PROMOCAO_ECOMMERCE_ITENS");
            query.AppendLine("INNER JOIN TBL_PROMOCAO_ECOMMERCE ON TBL_PROMOCAO_ECOMMERCE.CD_PROMOCAO = TBL_PROMOCAO_ECOMMERCE_ITENS.CD_PROMOCAO");
            query.AppendLine("INNER JOIN TBL_CATEGORIA_MATERIAL ON TBL_CATEGORIA_MATERIAL.CD_CATEGORIA = TBL_PROMOCAO_ECOMMERCE_ITENS.CD_CATEGORIA");
            query.AppendLine("INNER JOIN TBL_MATERIAIS_CATEGORIAS ON TBL_MATERIAIS_CATEGORIAS.CD_CATEGORIA = TBL_CATEGORIA_MATERIAL.CD_CATEGORIA");
            query.AppendLine("INNER JOIN TBL_MATERIAIS_ECOMMERCE ON TBL_MATERIAIS_ECOMMERCE.CD_MATERIAL = TBL_MATERIAIS_CATEGORIAS.CD_MATERIAL");
            // Once RetornarSqlAtualizacaoPromocoes stamps DT_INTEGRACAO after DT_FIM, this
            // condition fails and the promotion is no longer returned.
            query.AppendLine("WHERE DT_FIM < CURRENT_TIMESTAMP AND DT_INTEGRACAO <= DT_FIM");
            query.AppendLine("UNION");
            query.AppendLine("SELECT TBL_MATERIAIS_ECOMMERCE.CD_PRECO_ECOMMERCE as CodigoExterno");
            query.AppendLine("FROM TBL_PROMOCAO_ECOMMERCE_ITENS");
            query.AppendLine("INNER JOIN TBL_PROMOCAO_ECOMMERCE ON TBL_PROMOCAO_ECOMMERCE.CD_PROMOCAO = TBL_PROMOCAO_ECOMMERCE_ITENS.CD_PROMOCAO");
            query.AppendLine("INNER JOIN TBL_MATERIAIS_SUBGRUPO ON TBL_MATERIAIS_SUBGRUPO.CD_SUBGRUPO = TBL_PROMOCAO_ECOMMERCE_ITENS.CD_SUBGRUPO");
            query.AppendLine("INNER JOIN TBL_MATERIAIS ON TBL_MATERIAIS.CD_SUBGRUPO = TBL_MATERIAIS_SUBGRUPO.CD_SUBGRUPO");
            query.AppendLine("INNER JOIN TBL_MATERIAIS_ECOMMERCE ON TBL_MATERIAIS_ECOMMERCE.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            query.AppendLine("WHERE DT_FIM < CURRENT_TIMESTAMP AND DT_INTEGRACAO <= DT_FIM");
            query.AppendLine("UNION");
            query.AppendLine("SELECT TBL_MATERIAIS_ECOMMERCE.CD_PRECO_ECOMMERCE as CodigoExterno");
            query.AppendLine("FROM TBL_PROMOCAO_ECOMMERCE_ITENS");
            query.AppendLine("INNER JOIN TBL_PROMOCAO_ECOMMERCE ON TBL_PROMOCAO_ECOMMERCE.CD_PROMOCAO = TBL_PROMOCAO_ECOMMERCE_ITENS.CD_PROMOCAO");
            query.AppendLine("INNER JOIN TBL_MATERIAIS_ECOMMERCE ON TBL_MATERIAIS_ECOMMERCE.CD_MATERIAL = TBL_PROMOCAO_ECOMMERCE_ITENS.CD_MATERIAL");
            // Each SELECT carries the same WHERE, as a WHERE belongs only to its own part of the
            // UNION. UNION also removes duplicate codes across the three parts.
            query.AppendLine("WHERE DT_FIM < CURRENT_TIMESTAMP AND");
            query.AppendLine("      DT_INTEGRACAO <= DT_FIM ");
            return query.ToString();
        }

        /// <summary>
        /// Lists materials in categories covered by a promotion that has not yet ended. The columns
        /// are aliased for mapping.
        /// </summary>
        protected string RetornarSqlPesquisaPromocoesCategoria()
        {
            var query = new StringBuilder();
            query.AppendLine("SELECT TBL_MATERIAIS.CD_MATERIAL as CodigoMaterial,");
            // A fixed VL_PROMOCIONAL is used when present. Otherwise the value is
            // (VL_VENDA/100)*PR_DESCONTO, so VL_VENDA 200 and PR_DESCONTO 10 give 2*10 = 20.
            query.AppendLine("       ISNULL(TBL_PROMOCAO_ECOMMERCE_ITENS.VL_PROMOCIONAL,(VL_VENDA/100)*TBL_PROMOCAO_ECOMMERCE_ITENS.PR_DESCONTO) as ValorPromocional,");
            query.AppendLine("       TBL_PROMOCAO_ECOMMERCE_ITENS.CD_PROMOCAO as CodigoPromocao");
            query.AppendLine("FROM TBL_PROMOCAO_ECOMMERCE_ITENS");
            query.AppendLine("INNER JOIN TBL_PROMOCAO_ECOMMERCE ON TBL_PROMOCAO_ECOMMERCE.CD_PROMOCAO = TBL_PROMOCAO_ECOMMERCE_ITENS.CD_PROMOCAO");
            query.AppendLine("INNER JOIN TBL_CATEGORIA_MATERIAL ON TBL_CATEGORIA_MATERIAL.CD_CATEGORIA = TBL_PROMOCAO_ECOMMERCE_ITENS.CD_CATEGORIA");
            query.AppendLine("INNER JOIN TBL_MATERIAIS_CATEGORIAS ON TBL_MATERIAIS_CATEGORIAS.CD_CATEGORIA = TBL_CATEGORIA_MATERIAL.CD_CATEGORIA");
            query.AppendLine("INNER JOIN TBL_MATERIAIS ON TBL_MATERIAIS.CD_MATERIAL = TBL_MATERIAIS_CATEGORIAS.CD_MATERIAL");
            // DT_FIM is compared with today's date at midnight, so a promotion ending at any time
            // later than the start of today is still active.
            query.AppendLine("WHERE TBL_PROMOCAO_ECOMMERCE.DT_FIM > CONVERT(DATE,CURRENT_TIMESTAMP)  ");
            // The "s" format sends the full date and time, unlike the date-only filter in
            // RetornarSqlPesquisaPrecos.
            query.AppendLine("      " + (_dataInicialPadrao.HasValue ? "AND TBL_PROMOCAO_ECOMMERCE_ITENS.DT_ATUALIZACAO > '" + _dataInicialPadrao.Value.ToString("s") + "'" : ""));
            return query.ToString();
        }

        /// <summary>
        /// Promotions linked directly to single materials. Unlike the category and subgroup
        /// queries, these columns carry no aliases.
        /// </summary>
        protected string RetornarSqlPesquisaPromocoesProdutos(List<int> registrosFiltrar = null)
        {
            var query = new StringBuilder();
            query.AppendLine("SELECT TBL_MATERIAIS.CD_MATERIAL,");
            query.AppendLine("       ISNULL(TBL_PROMOCAO_ECOMMERCE_ITENS.VL_PROMOCIONAL,(VL_VENDA/100)*TBL_PROMOCAO_ECOMMERCE_ITENS.PR_DESCONTO),");
            query.AppendLine("       TBL_PROMOCAO_ECOMMERCE_ITENS.CD_PROMOCAO");
            query.AppendLine("FROM TBL_PROMOCAO_ECOMMERCE_ITENS");
            query.AppendLine("INNER JOIN TBL_PROMOCAO_ECOMMERCE ON TBL_PROMOCAO_ECOMMERCE.CD_PROMOCAO = TBL_PROMOCAO_ECOMMERCE_ITENS.CD_PROMOCAO");
            query.AppendLine("INNER JOIN TBL_MATERIAIS ON TBL_MATERIAIS.CD_MATERIAL = TBL_PROMOCAO_ECOMMERCE_ITENS.CD_MATERIAL");
            query.AppendLine("WHERE TBL_PROMOCAO_ECOMMERCE.DT_FIM > CONVERT(DATE,CURRENT_TIMESTAMP)");
            query.AppendLine("      " + (_dataInicialPadrao.HasValue ? "AND TBL_PROMOCAO_ECOMMERCE_ITENS.DT_ATUALIZACAO > '" + _dataInicialPadrao.Value.ToString("s") + "'" : ""));
            // Listed materials are excluded. Only null skips this clause here, while the subgroup
            // query also skips it for an empty list.
            query.AppendLine("      " + (registrosFiltrar == null ? "" : "AND TBL_MATERIAIS.CD_MATERIAL NOT IN (" + string.Join(",", registrosFiltrar) + ")"));
            return query.ToString();
        }

        /// <summary>
        /// Promotions reached through a material's subgroup, using the same promotional value rule
        /// and active-date test as the category query.
        /// </summary>
        protected string RetornarSqlPesquisaPromocoesSubGrupo(List<int> registrosFiltrar = null)
        {
            var query = new StringBuilder();
            query.AppendLine("SELECT TBL_MATERIAIS.CD_MATERIAL as CodigoProduto,");
            query.AppendLine("       ISNULL(TBL_PROMOCAO_ECOMMERCE_ITENS.VL_PROMOCIONAL,(VL_VENDA/100)*TBL_PROMOCAO_ECOMMERCE_ITENS.PR_DESCONTO) as ValorPromocional,");
            query.AppendLine("       TBL_PROMOCAO_ECOMMERCE_ITENS.CD_PROMOCAO as CodigoPromocao");
            query.AppendLine("FROM TBL_PROMOCAO_ECOMMERCE_ITENS");
            query.AppendLine("INNER JOIN TBL_PROMOCAO_ECOMMERCE ON TBL_PROMOCAO_ECOMMERCE.CD_PROMOCAO = TBL_PROMOCAO_ECOMMERCE_ITENS.CD_PROMOCAO");
            query.AppendLine("INNER JOIN TBL_MATERIAIS_SUBGRUPO ON TBL_MATERIAIS_SUBGRUPO.CD_SUBGRUPO = TBL_PROMOCAO_ECOMMERCE_ITENS.CD_SUBGRUPO");
            query.AppendLine("INNER JOIN TBL_MATERIAIS ON TBL_MATERIAIS.CD_SUBGRUPO = TBL_MATERIAIS_SUBGRUPO.CD_SUBGRUPO");
            query.AppendLine("WHERE TBL_PROMOCAO_ECOMMERCE.DT_FIM > CONVERT(DATE,CURRENT_TIMESTAMP)");
            // A null or empty list adds no clause. Otherwise materials in the list are excluded,
            // for example [5, 8] gives "NOT IN (5,8)".
            query.AppendLine("      " + ((registrosFiltrar == null || registrosFiltrar.Count <= 0) ? "" : "AND TBL_MATERIAIS.CD_MATERIAL NOT IN (" + string.Join(",", registrosFiltrar) + ")"));
            query.AppendLine("      " + (_dataInicialPadrao.HasValue ? "AND TBL_PROMOCAO_ECOMMERCE_ITENS.DT_ATUALIZACAO > '" + _dataInicialPadrao.Value.ToString("s") + "'" : ""));
            return query.ToString();
        }

        #endregion 
    }
}
