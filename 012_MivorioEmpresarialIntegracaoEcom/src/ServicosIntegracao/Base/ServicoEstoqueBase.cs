/*
 * Builds the SQL text for the stock integration service. One query finds e-commerce products that
 * have no external stock id yet. Two queries read stock quantities, either from the kardex view or
 * from the default warehouse of the branch. One statement stores the external stock id on the
 * product's e-commerce row. Both stock queries read _configuracaoFilial from ServicoBase for the
 * company, the branch, the warehouse and the choice of quantity column. They return rows with the
 * same aliases, so either can feed the same stock mapping. Each constructor passes
 * TipoServicoEcommerce.EstoqueProduto to the base.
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
    /// Classe abstrata base para o serviço de estoque
    /// </summary>
    public abstract class ServicoEstoqueBase : ServicoBase
    {
        /// <summary>
        /// Construtor padrão
        /// </summary>
        /// <param name="repositorioBase"></param>
        /// <param name="configuracaoFilial"></param>
        /// <param name="codigoUsuario"></param>
        protected ServicoEstoqueBase(IRepositorioBase repositorioBase, ConfiguracaoPedido configuracaoFilial, int codigoUsuario)
            : base(repositorioBase, configuracaoFilial, codigoUsuario, TipoServicoEcommerce.EstoqueProduto)
        { }

        /// <summary>
        /// Construtor padrão com empresa e filial
        /// </summary>
        /// <param name="repositorioBase"></param>
        /// <param name="codigoEmpresa"></param>
        /// <param name="codigoFilial"></param>
        /// <param name="codigoUsuario"></param>
        protected ServicoEstoqueBase(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial, int codigoUsuario)
            : base(repositorioBase, codigoEmpresa, codigoFilial, codigoUsuario, TipoServicoEcommerce.EstoqueProduto)
        { }

        /// <summary>
        /// Retorna o sql para atualizar o estoque do produto
        /// </summary>
        /// <param name="codigoExternoProduto"></param>
        /// <param name="estoque"></param>
        /// <returns></returns>
        protected string RetornarSqlAtualizacaoEstoqueProduto(int codigoExternoProduto, Estoque estoque)
        {
            var sqlAtualizacao = new StringBuilder();
            sqlAtualizacao.AppendLine("UPDATE TBL_MATERIAIS_ECOMMERCE ");
            // Only the external stock code is written, taken from the Estoque object as it comes
            // back from the platform.
            sqlAtualizacao.AppendLine(string.Format("   SET CD_ESTOQUE_ECOMMERCE = {0}", estoque.CodigoExterno));
            // The target row is chosen by the external product code, not by the internal material
            // code.
            sqlAtualizacao.AppendLine(string.Format(" WHERE CD_MATERIAL_ECOMMERCE = {0}", codigoExternoProduto));

            return sqlAtualizacao.ToString();
        }

        /// <summary>
        /// Retorna o sql para pesquisar os produtos sem estoque
        /// </summary>
        /// <returns></returns>
        protected string RetornarSqlPesquisaProdutosSemEstoque()
        {
            var query = new StringBuilder();
            query.AppendLine("SELECT CD_MATERIAL_ECOMMERCE as CodigoExternoProduto");
            query.AppendLine("FROM TBL_MATERIAIS_ECOMMERCE");
            // A product qualifies only when it already has an external product code but no
            // external stock code yet. These are the rows that still need a stock record created
            // on the platform.
            query.AppendLine("WHERE CD_ESTOQUE_ECOMMERCE IS NULL AND CD_MATERIAL_ECOMMERCE IS NOT NULL");
            return query.ToString();
        }

        /// <summary>
        /// Retorna o sql que realiza a pesquisa dos dados de estoque
        /// </summary>
        /// <param name="registrosFiltrar"></param>
        /// <returns></returns>
        protected string RetornarSqlPesquisaEstoques(List<int> registrosFiltrar = null)
        {
            // The branch setting picks the quantity column. When
            // ValidaEstoqueQuantidadePedidoAnterior is true it is NR_ESTOQUE_DISPONIVEL, and
            // otherwise NR_ESTOQUE. The column is put into the SQL by name.
            var consideraQuantidadePedidoAnterior = _configuracaoFilial.ValidaEstoqueQuantidadePedidoAnterior ? "NR_ESTOQUE_DISPONIVEL" : "NR_ESTOQUE";
            var query = new StringBuilder();
            query.AppendLine("SELECT SEL_CONSULTA_ESTOQUE_KARDEX.CD_MATERIAL as Codigo,");
            query.AppendLine("       TBL_MATERIAIS_ECOMMERCE.CD_ESTOQUE_ECOMMERCE as CodigoExterno,");
            query.AppendLine("       TBL_MATERIAIS_ECOMMERCE.CD_MATERIAL_ECOMMERCE as CodigoExternoProduto,");
            query.AppendLine("       TBL_MATERIAIS_ECOMMERCE.CD_MATERIAL as CodigoProduto,");
            // Gerenciado, QuantidadeReservada and the two Situacao values are constants and are
            // not read from the database. Here SituacaoSemEstoque is -1.
            query.AppendLine("       1 as Gerenciado,");
            // The same chosen column fills both Quantidade and QuantidadeDisponivel, with nothing
            // subtracted for reservations.
            query.AppendLine("       " + consideraQuantidadePedidoAnterior + " as Quantidade,");
            query.AppendLine("       0 as QuantidadeReservada,");
            query.AppendLine("       " + consideraQuantidadePedidoAnterior + " as QuantidadeDisponivel,");
            query.AppendLine("       0 as SituacaoEmEstoque,");
            query.AppendLine("       -1 as SituacaoSemEstoque");
            query.AppendLine("FROM SEL_CONSULTA_ESTOQUE_KARDEX");
            // The INNER JOIN drops any kardex material that has no TBL_MATERIAIS_ECOMMERCE row.
            query.AppendLine("INNER JOIN TBL_MATERIAIS_ECOMMERCE ON TBL_MATERIAIS_ECOMMERCE.CD_MATERIAL = SEL_CONSULTA_ESTOQUE_KARDEX.CD_MATERIAL");
            // Stock is limited to the company and branch from the configuration.
            query.AppendLine($"WHERE CD_FILIAL = {_configuracaoFilial.CodigoFilial} AND");
            query.AppendLine($"      CD_EMPRESA = {_configuracaoFilial.CodigoEmpresa}");
            // Unlike the category query, the list is joined with AND, so it narrows the result. A
            // null list adds only whitespace and applies no filter.
            query.AppendLine("      " + (registrosFiltrar == null ? "" :  "AND SEL_CONSULTA_ESTOQUE_KARDEX.CD_MATERIAL IN (" + string.Join(",", registrosFiltrar) + ")"));

            return query.ToString();
        }

        /// <summary>
        /// Retorna o sql que realiza a pesquisa dos dados de estoque
        /// </summary>
        /// <returns></returns>
        protected string RetornarSqlPesquisaEstoquesPorAlmoxarifado()
        {
            // This query reads the default warehouse of the branch (CodigoAlmoxarifadoPadrao). It
            // always uses NR_ESTOQUE_DISPONIVEL, whatever the branch setting, and sets
            // SituacaoSemEstoque to 0 instead of -1. It takes no list of codes. The extra INNER
            // JOIN on TBL_MATERIAIS also requires a row in the material master.
            return new StringBuilder()
                .AppendLine("SELECT ")
                .AppendLine("   TBL_ALMOXARIFADOS_PADRAO_FILIAL_MATERIAL.CD_MATERIAL as Codigo,")
                .AppendLine("   TBL_MATERIAIS_ECOMMERCE.CD_ESTOQUE_ECOMMERCE as CodigoExterno,")
                .AppendLine("   TBL_MATERIAIS_ECOMMERCE.CD_MATERIAL_ECOMMERCE as CodigoExternoProduto,")
                .AppendLine("   TBL_MATERIAIS_ECOMMERCE.CD_MATERIAL as CodigoProduto,")
                .AppendLine("   1 as Gerenciado,")
                .AppendLine("   NR_ESTOQUE_DISPONIVEL as Quantidade,")
                .AppendLine("   0 as QuantidadeReservada,")
                .AppendLine("   NR_ESTOQUE_DISPONIVEL as QuantidadeDisponivel,")
                .AppendLine("   0 as SituacaoEmEstoque,")
                .AppendLine("   0 as SituacaoSemEstoque")
                .AppendLine("FROM TBL_ALMOXARIFADOS_PADRAO_FILIAL_MATERIAL")
                .AppendLine("INNER JOIN TBL_MATERIAIS ON TBL_MATERIAIS.CD_MATERIAL = TBL_ALMOXARIFADOS_PADRAO_FILIAL_MATERIAL.CD_MATERIAL")
                .AppendLine("INNER JOIN TBL_MATERIAIS_ECOMMERCE ON TBL_MATERIAIS_ECOMMERCE.CD_MATERIAL = TBL_ALMOXARIFADOS_PADRAO_FILIAL_MATERIAL.CD_MATERIAL")
                .AppendLine($"WHERE CD_EMPRESA = {_configuracaoFilial.CodigoEmpresa} ")
                .AppendLine($"  AND CD_FILIAL = {_configuracaoFilial.CodigoFilial} ")
                .AppendLine($"  AND CD_ALMOXARIFADO = {_configuracaoFilial.CodigoAlmoxarifadoPadrao}")
                .ToString();
        }
    }
}
