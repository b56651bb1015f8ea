/*
 * Creates or updates products on the e-commerce API and writes the API's results back to the local
 * database. ExecutarIntegracao picks products by query, by pending logs, or both, and loads each
 * product's category codes. It then hands the list to IntegrarRegistros. That method calls Alterar
 * for products that already have an external code and Cadastrar for the rest. Products the API
 * returns are saved with an update query, failures go to _logsErro, and the run reports success
 * only when that list is empty.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.Entities.Log;
using Mivorio.Empresarial.IntegracaoEcommerce.Biblioteca;
using Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao.Base;
using Mivorio.Ecommerce;
using Mivorio.Ecommerce.Entidades;
using Mivorio.Ecommerce.Entidades.EstruturaBase;
using Mivorio.Ecommerce.Excecoes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using static Mivorio.Empresarial.IntegracaoEcommerce.Biblioteca.Consultas;

namespace Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao
{
    public class ServicoProduto : ServicoProdutoBase
    {
        public ServicoProduto(IRepositorioBase repositorioBase, ConfiguracaoPedido configuracaoFilial, int codigoUsuario) : base(repositorioBase, configuracaoFilial, codigoUsuario) { }
        public ServicoProduto(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial, int codigoUsuario) : base(repositorioBase, codigoEmpresa, codigoFilial, codigoUsuario) { }

        private void AtualizarProduto(Produto produto)
        {
            _repositorio.Query(RetornarSqlAtualizacaoProduto(produto));
        }

        /// <summary>
        /// True for null, whitespace, or text whose only content is HTML tags and &amp;nbsp;. For
        /// example, "&lt;p&gt;&amp;nbsp;&lt;/p&gt;&lt;br&gt;" reduces to "" and counts as empty.
        /// </summary>
        private bool DescricaoSemConteudo(string descricao)
        {
            //Verifca se o texto possui tags de pulo de linha ou espaço
            return string.IsNullOrWhiteSpace(descricao) || string.IsNullOrWhiteSpace(Regex.Replace(descricao, "<[^>]*>|&nbsp;", string.Empty));
        }
        /// <summary>
        /// Sets an empty-looking description to null and returns the same instance it received.
        /// </summary>
        private Produto PrepararDescricao(Produto produto)
        {
            if (DescricaoSemConteudo(produto.DescricaoCompleta))
                produto.DescricaoCompleta = default;

            return produto;
        }

        /// <summary>
        /// Reads Codigo.Value, so a product without Codigo throws here.
        /// </summary>
        private LogErro GerarLog(Produto produto, ExcecaoEcommerce erro)
        {
            return new LogErro
            {
                CodigoRegistro = produto.Codigo.Value,
                CodigoRegistroPai = 0,
                Erro = erro.Erro,
                Retorno = erro.Message,
                TipoServico = _servicoAtual,
                Origem = (int)LogOrigem.Sistema
            };
        }

        private void IntegrarRegistros(List<Produto> produtos)
        {
            List<Produto> produtosIntegrados = new List<Produto>();
            foreach (Produto produto in produtos)
            {
                try
                {
                    // Only updates go through PrepararDescricao, so new products are registered
                    // with their description as is. The object the API returns, not the local one,
                    // is what gets stored.
                    produtosIntegrados.Add(produto.CodigoExterno.HasValue ? ApiEcommerce.OperacoesProduto.Alterar(PrepararDescricao(produto)) : ApiEcommerce.OperacoesProduto.Cadastrar(produto));
                }
                catch (ExcecaoEcommerce exception)
                {
                    _logsErro.Add(GerarLog(produto, exception));
                }
                catch (Exception exception)
                {
                    _logsErro.Add(GerarLog(produto, new ExcecaoEcommerce(Erro.ErroNaoClassificado, exception.Message)));
                }
            }
            // Runs after the loop and only for products the API returned, so failed products are
            // not written back.
            produtosIntegrados.ForEach(x => AtualizarProduto(x));
            _quantidadeRegistrosIntegrados = produtosIntegrados.Count;
        }

        private List<Produto> PesquisarCategoriasProdutos(List<Produto> produtos)
        {
            // Runs one category query per product and replaces any codes already on it.
            produtos.ForEach(x => x.CodigosCategorias = _repositorio.BuscarTodosPorQuery<int>(RetornarSqlPesquisaCategoriasProduto(x.Codigo.Value)).ToList());
            return produtos;
        }

        private List<Produto> PesquisarProdutos()
        {
            List<Produto> produtos = _repositorio.BuscarTodosPorQuery<Produto>(RetornarSqlPesquisaProdutos()).ToList();
            return PesquisarCategoriasProdutos(produtos);
        }

        /// <summary>
        /// When there are no pending logs, this returns an empty list without running any query.
        /// Otherwise the logs are marked resolved before their products are read.
        /// </summary>
        private List<Produto> PesquisarProdutosLog()
        {
            List<LogEcommerce> logsProduto = RetornarLogs();
            if (!logsProduto.Any())
                return new List<Produto>();
            _repositorio.Query(Biblioteca.Consultas.RetornarSqlAtualizarLogResolvidos(logsProduto.Select(x => x.Codigo).ToList(), _codigoUsuario));
            List<Produto> produtos = _repositorio.BuscarTodosPorQuery<Produto>(RetornarSqlPesquisaProdutos(logsProduto.Select(x => x.CodigoRegistro).ToList())).ToList();
            return PesquisarCategoriasProdutos(produtos);
        }

        /// <summary>
        /// Returns true only when _logsErro is empty after the run.
        /// </summary>
        public override bool ExecutarIntegracao(OpcaoIntegracao tipo)
        {
            switch (tipo)
            {
                case OpcaoIntegracao.SemRegistrosLog:
                    IntegrarRegistros(PesquisarProdutos());
                    break;
                case OpcaoIntegracao.ApenasRegistrosLog:
                    IntegrarRegistros(PesquisarProdutosLog());
                    break;
                // The first product in each Codigo group is kept, so the queried version wins over
                // the one found through the logs.
                case OpcaoIntegracao.Completa:
                    // A product in both queries is sent only once.
                    IntegrarRegistros(PesquisarProdutos().Concat(PesquisarProdutosLog()).GroupBy(x => x.Codigo).Select(x => x.First()).ToList());
                    break;
            }
            FinalizarOperacao();
            return !_logsErro.Any();
        }

    }
}
