/*
 * Builds SQL text that keeps the local product-image table TBL_MATERIAIS_ECOMMERCE_IMAGEM in step
 * with an e-commerce store, and runs none of it itself. Rows with no store code are found by
 * RetornarSqlPesquisaImagensAEnviar; once an image exists at the store,
 * RetornarSqlAtualizacaoCodigoExterno saves its code, and
 * RetornarSqlAtualizacaoImagemAposExclusaoEcommerce clears that code so the row is listed for
 * sending again. The user code and optional start date come from ServicoBase fields. Values are
 * placed straight into the text, and only the image path has its quotes escaped.
 */
using Mivorio.Empresarial.Entities.Estoque.Cadastros;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Ecommerce;
using Mivorio.Ecommerce.Entidades;
using System;
using System.Collections.Generic;
using System.Text;

namespace Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao.Base
{    
    /// <summary>
    /// Classe base para o serviço de imagens de produtos
    /// </summary>
    public abstract class ServicoImagemProdutoBase : ServicoBase
    {
        /// <summary>
        /// Prefix put before every stored image path by the update and insert builders, so
        /// DS_URL_IMAGEM holds prefix plus CaminhoImagem.
        /// </summary>
        private const string urlImagemBase = "https://cdn.awsli.com.br/300x300/";

        /// <summary>
        /// Construtor padrão
        /// </summary>
        /// <param name="repositorioBase"></param>
        /// <param name="configuracaoFilial"></param>
        /// <param name="codigoUsuario"></param>
        protected ServicoImagemProdutoBase(IRepositorioBase repositorioBase, ConfiguracaoPedido configuracaoFilial, int codigoUsuario)
            : base(repositorioBase, configuracaoFilial, codigoUsuario, TipoServicoEcommerce.ImagemProduto)
        { }

        /// <summary>
        /// Construtor padrão com empresa e filial
        /// </summary>
        /// <param name="repositorioBase"></param>
        /// <param name="codigoEmpresa"></param>
        /// <param name="codigoFilial"></param>
        /// <param name="codigoUsuario"></param>
        protected ServicoImagemProdutoBase(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial, int codigoUsuario)
            : base(repositorioBase, codigoEmpresa, codigoFilial, codigoUsuario, TipoServicoEcommerce.ImagemProduto)
        { }

        /// <summary>
        /// Retorna o sql para atualizar a imagem
        /// </summary>
        /// <param name="imagem"></param>
        /// <returns></returns>
        protected string RetornarSqlAtualizacaoImagem(ImagemProduto imagem)
        {
            // Each AppendLine ends with a newline, so the statement comes out as several lines of
            // one UPDATE.
            var query = new StringBuilder();

            query.AppendLine("UPDATE TBL_MATERIAIS_ECOMMERCE_IMAGEM ");
            // Doubling single quotes keeps a quote in the path inside the SQL literal, e.g. a'b
            // becomes a''b; a null path leaves only the prefix in the column.
            query.AppendLine("   SET DS_URL_IMAGEM = '" + urlImagemBase + imagem.CaminhoImagem?.Replace("'", "''") + "',");
            query.AppendLine($"       NR_TIPO_IMAGEM = {imagem.TipoImagem.GetHashCode()},");
            query.AppendLine($"       X_PRINCIPAL = '{imagem.Principal.GetHashCode()}',");
            // The "s" format writes local time as yyyy-MM-ddTHH:mm:ss, e.g. 2020-01-31T14:05:09,
            // inside quotes.
            query.AppendLine($"       DT_ATUALIZACAO = '{DateTime.Now:s}',");
            query.AppendLine($"       CD_USUARIOAT = {_codigoUsuario}");
            // The row is matched on the store's image code, not on the local CD_IMAGEM, so the
            // image must already carry CodigoExterno.
            query.AppendLine($"  WHERE CD_IMAGEM_ECOMMERCE = {imagem.CodigoExterno}");

            return query.ToString();
        }

        /// <summary>
        /// Retorna o sql para atualizar a imagem
        /// </summary>
        /// <param name="imagem"></param>
        /// <returns></returns>
        protected string RetornarSqlAtualizacaoImagemAposExclusaoEcommerce(MaterialEcommerceImagem imagem, int codigoProduto)
        {
            // Works on a local MaterialEcommerceImagem row rather than an ImagemProduto from the
            // store.
            var query = new StringBuilder();

            query.AppendLine("UPDATE TBL_MATERIAIS_ECOMMERCE_IMAGEM ");
            // Nulling the store code makes the row match the IS NULL filter of
            // RetornarSqlPesquisaImagensAEnviar, so the image is picked up again for sending.
            query.AppendLine("   SET CD_IMAGEM_ECOMMERCE = NULL,");
            query.AppendLine($"       DT_ATUALIZACAO = '{DateTime.Now:s}',");
            query.AppendLine($"       CD_USUARIOAT = {_codigoUsuario}");
            // Material and image codes together pick out the one local row.
            query.AppendLine($"  WHERE CD_MATERIAL = {imagem.CodigoMaterial} AND CD_IMAGEM = {imagem.CodigoImagem}");

            return query.ToString();
        }

        /// <summary>
        /// Retorna o sql para atualizar a imagem caso exista, caso contrário será inserido
        /// </summary>
        /// <param name="imagem"></param>
        /// <returns></returns>
        protected string RetornarSqlAtualizacaoInsercaoImagem(ImagemProduto imagem, int codigoProduto)
        {
            // Produces an IF/ELSE batch that inserts only when no row carries the same store image
            // code.
            var query = new StringBuilder();

            query.AppendLine("IF EXISTS(SELECT 1");
            query.AppendLine("          FROM TBL_MATERIAIS_ECOMMERCE_IMAGEM");
            query.AppendLine($"          WHERE TBL_MATERIAIS_ECOMMERCE_IMAGEM.CD_IMAGEM_ECOMMERCE = {imagem.CodigoExterno})");
            query.AppendLine("BEGIN");
            // When a match exists this branch returns a single 1 and leaves the table unchanged,
            // so the existing row is not updated.
            query.AppendLine("   select 1");
            query.AppendLine("END");
            query.AppendLine("ELSE");
            query.AppendLine("BEGIN");
            // The insert text from RetornarSqlInsercaoImagem is embedded whole as the ELSE body.
            query.AppendLine(RetornarSqlInsercaoImagem(imagem, codigoProduto) ?? "");
            query.AppendLine("END");

            return query.ToString();
        }

        /// <summary>
        /// Retorna o sql para inserir uma imagem
        /// </summary>
        /// <param name="imagem"></param>
        /// <returns></returns>
        protected string RetornarSqlInsercaoImagem(ImagemProduto imagem, int codigoProduto)
        {
            var query = new StringBuilder();

            // CD_ITEM is always written as 0, and the same user code fills both the creator and
            // updater columns.
            query.AppendLine($"INSERT INTO TBL_MATERIAIS_ECOMMERCE_IMAGEM(CD_MATERIAL    ,CD_ITEM, CD_IMAGEM_ECOMMERCE   ,DS_URL_IMAGEM           ,NR_TIPO_IMAGEM                ,X_PRINCIPAL                     ,DT_CADASTRO                   ,DT_ATUALIZACAO              ,CD_USUARIO      ,CD_USUARIOAT    )");
            // DateTime.Now is read twice, so DT_CADASTRO and DT_ATUALIZACAO come from two separate
            // reads, both in the "s" format; the path gets the same prefix and quote doubling as
            // the update.
            query.AppendLine($"                                    VALUES({codigoProduto},0,       {imagem.CodigoExterno},'{urlImagemBase}{imagem.CaminhoImagem?.Replace("'", "''")}',{imagem.TipoImagem.GetHashCode()},{imagem.Principal.GetHashCode()},'{DateTime.Now:s}','{DateTime.Now:s}',{_codigoUsuario},{_codigoUsuario})");

            return query.ToString();
        }

        /// <summary>
        /// Retorna o sql para realizar a consulta de imagens
        /// </summary>
        /// <returns></returns>
        protected string RetornarSqlPesquisaImagens(List<int> registrosFiltrar = null)
        {            
            var query = new StringBuilder();

            // Column aliases carry the property names the results are read into, such as Codigo
            // and CodigoExterno.
            query.AppendLine("SELECT TBL_MATERIAIS_ECOMMERCE_IMAGEM.CD_IMAGEM as Codigo,");
            query.AppendLine("       DS_URL_IMAGEM as CaminhoImagem,");            
            query.AppendLine("       TBL_MATERIAIS_ECOMMERCE_IMAGEM.CD_IMAGEM_ECOMMERCE as CodigoExterno,");
            query.AppendLine("       TBL_MATERIAIS_ECOMMERCE.CD_MATERIAL_ECOMMERCE as CodigoExternoProduto,");
            query.AppendLine("       TBL_MATERIAIS_ECOMMERCE.CD_MATERIAL as CodigoProduto,");
            // Position is not stored, so every row reports 1.
            query.AppendLine("       1 as Posicao,");
            query.AppendLine("       TBL_MATERIAIS_ECOMMERCE_IMAGEM.X_PRINCIPAL as Principal,");
            query.AppendLine("       TBL_MATERIAIS_ECOMMERCE_IMAGEM.NR_TIPO_IMAGEM as TipoImagem,");
            // DS_URL_IMAGEM is returned twice, as CaminhoImagem and as URLImagem.
            query.AppendLine("       TBL_MATERIAIS_ECOMMERCE_IMAGEM.DS_URL_IMAGEM as URLImagem");
            query.AppendLine("FROM TBL_MATERIAIS_ECOMMERCE_IMAGEM");            
            query.AppendLine("INNER JOIN TBL_MATERIAIS_ECOMMERCE ON TBL_MATERIAIS_ECOMMERCE.CD_MATERIAL = TBL_MATERIAIS_ECOMMERCE_IMAGEM.CD_MATERIAL");
            // Only images whose product already has a store code are listed.
            query.AppendLine("WHERE TBL_MATERIAIS_ECOMMERCE.CD_MATERIAL_ECOMMERCE IS NOT NULL");
            
            // With a null list the line is left blank; a list such as [3,7] becomes AND ...
            // CD_IMAGEM IN (3,7).
            query.AppendLine("      " + (registrosFiltrar == null ? "" : $"AND TBL_MATERIAIS_ECOMMERCE_IMAGEM.CD_IMAGEM IN ({string.Join(",", registrosFiltrar)})"));
            // When the base start date is set, only products updated strictly after it are kept;
            // the test is on the product table's date, not the image's.
            query.AppendLine("      " + (_dataInicialPadrao.HasValue ? $"AND TBL_MATERIAIS_ECOMMERCE.DT_ATUALIZACAO > '{_dataInicialPadrao.Value:s}'" : ""));

            return query.ToString();
        }

        /// <summary>
        /// Lists every product pair of local and store code, with no date filter.
        /// </summary>
        protected string RetornarSqlPesquisaProdutosModificados()
        {
            return new StringBuilder()
                .Append("SELECT  CD_MATERIAL, CD_MATERIAL_ECOMMERCE FROM TBL_MATERIAIS_ECOMMERCE WHERE CD_MATERIAL_ECOMMERCE IS NOT NULL")               
                .ToString();
        }

        /// <summary>
        /// Retorna o SQL com as imagens que ainda não existem no Ecommerce
        /// </summary>
        /// <returns></returns>
        protected string RetornarSqlPesquisaImagensAEnviar()
        {
            // Selects local images that have no store code yet; the join requires a product row,
            // but the product's store code may still be null.
            return new StringBuilder()
                    .AppendLine("SELECT ")
                    .AppendLine("CD_IMAGEM AS Codigo,")
                    .AppendLine("CD_IMAGEM_ECOMMERCE AS CodigoExterno,")
                    .AppendLine("X_PRINCIPAL AS Principal,")
                    .AppendLine("DS_URL_IMAGEM AS URLImagem,")
                    .AppendLine("TBL_MATERIAIS_ECOMMERCE.CD_MATERIAL_ECOMMERCE AS CodigoExternoProduto")
                    .AppendLine("FROM TBL_MATERIAIS_ECOMMERCE_IMAGEM")
                    .AppendLine("INNER JOIN TBL_MATERIAIS_ECOMMERCE ON TBL_MATERIAIS_ECOMMERCE.CD_MATERIAL = TBL_MATERIAIS_ECOMMERCE_IMAGEM.CD_MATERIAL")
                    .AppendLine("WHERE CD_IMAGEM_ECOMMERCE IS NULL")
                    .ToString();
        }

        /// <summary>
        /// Reotna o sql para atualizar o código externo
        /// </summary>
        /// <param name="imagemProduto"></param>
        /// <returns></returns>
        protected string RetornarSqlAtualizacaoCodigoExterno(ImagemProduto imagemProduto)
        {
            // Run after the store returns a code for an image, matching the row by its local
            // CD_IMAGEM, which takes it out of the to-send list.
            return new StringBuilder()
                .AppendLine("UPDATE TBL_MATERIAIS_ECOMMERCE_IMAGEM")
                .AppendLine($"SET CD_IMAGEM_ECOMMERCE = {imagemProduto.CodigoExterno}")
                .AppendLine($"WHERE CD_IMAGEM = {imagemProduto.Codigo}")
                .ToString();
        }
    }
}
