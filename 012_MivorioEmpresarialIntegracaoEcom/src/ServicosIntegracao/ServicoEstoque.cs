/*
 * Synchronizes product stock between the local database and an e-commerce API. Each
 * ExecutarIntegracao run first asks the API for stock of the product codes returned by the
 * products-without-stock query and writes each answer to the database. It then loads stock rows
 * from the regular query, from pending log entries, or both, and sends them to the API. A failing
 * record is added to the shared _logsErro list instead of stopping the run, and the method's
 * result is true only when that list is empty after FinalizarOperacao.
 */
using Mivorio.Ecommerce;
using Mivorio.Ecommerce.Entidades;
using Mivorio.Ecommerce.Excecoes;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao.Base;
using System.Collections.Generic;
using System.Linq;
using static Mivorio.Empresarial.IntegracaoEcommerce.Biblioteca.Consultas;

namespace Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao
{
    public class ServicoEstoque : ServicoEstoqueBase
    {
        #region Construtor

        public ServicoEstoque(IRepositorioBase repositorioBase, ConfiguracaoPedido configuracaoFilial, int codigoUsuario)
            : base(repositorioBase, configuracaoFilial, codigoUsuario) { }

        public ServicoEstoque(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial, int codigoUsuario)
            : base(repositorioBase, codigoEmpresa, codigoFilial, codigoUsuario) { }

        #endregion

        #region métodos

        /// <summary>
        /// Each product code gets its own try block, so one failed API call or database write is
        /// logged and the loop continues with the next code.
        /// </summary>
        private void BuscarEstoqueProdutoNaoIntegrado()
        {
            List<int> estoques = _repositorio.BuscarTodosPorQuery<int>(RetornarSqlPesquisaProdutosSemEstoque()).ToList();

            foreach (int codigoCodigoExternoProduto in estoques)
            {
                try
                {
                    Estoque estoque = ApiEcommerce.OperacoesProduto.PesquisarEstoque(codigoCodigoExternoProduto);
                    GravarCodigoEstoqueProduto(codigoCodigoExternoProduto, estoque);
                }
                catch (System.Exception e)
                {
                    _logsErro.Add(GerarLog(new Estoque() { CodigoProduto = codigoCodigoExternoProduto }, new ExcecaoEcommerce(Erro.Nenhum, e.Message)));
                }
            }
        }

        /// <summary>
        /// The log is keyed by the product code, with the parent record and origin fixed at 0 and
        /// the service type taken from _servicoAtual.
        /// </summary>
        private LogErro GerarLog(Estoque estoque, ExcecaoEcommerce erro)
        {
            return new LogErro
            {
                CodigoRegistro = estoque.CodigoProduto,
                CodigoRegistroPai = 0,
                Erro = erro.Erro,
                Retorno = erro.Message,
                TipoServico = _servicoAtual,
                Origem = 0
            };
        }

        private void GravarCodigoEstoqueProduto(int codigoExternoProduto, Estoque estoque)
        {
            _repositorio.Query(RetornarSqlAtualizacaoEstoqueProduto(codigoExternoProduto, estoque));
        }

        /// <summary>
        /// Rows without CodigoExterno are skipped silently and neither logged nor counted. Example:
        /// 5 rows, 1 without a code and 1 failing, gives _quantidadeRegistrosIntegrados = 3.
        /// </summary>
        private void IntegrarRegistros(List<Estoque> estoques)
        {
            List<Estoque> estoquesAlterados = new List<Estoque>();

            foreach (Estoque estoque in estoques)
            {
                try
                {
                    if (estoque.CodigoExterno.HasValue)
                    {
                        estoquesAlterados.Add(ApiEcommerce.OperacoesProduto.AlterarEstoque(estoque));
                    }
                }
                catch (ExcecaoEcommerce e)
                {
                    _logsErro.Add(GerarLog(estoque, e));
                }
                catch (System.Exception e2)
                {
                    _logsErro.Add(GerarLog(estoque, new ExcecaoEcommerce(Erro.Nenhum, e2.Message)));
                }
            }

            _quantidadeRegistrosIntegrados = estoquesAlterados.Count;
        }

        private List<Estoque> PesquisarEstoques()
        {
            // The company's warehouse-control flag selects the query; the general query gets null,
            // so no code filter is passed to it.
            return VerificarUtilizacaoAlmoxarifado()
                ? _repositorio.BuscarTodosPorQuery<Estoque>(RetornarSqlPesquisaEstoquesPorAlmoxarifado()).ToList()
                : _repositorio.BuscarTodosPorQuery<Estoque>(RetornarSqlPesquisaEstoques(null)).ToList();
        }

        private bool VerificarUtilizacaoAlmoxarifado()
        {
            return _repositorio.BuscarPorQueryGerador<Empresarial.Entities.Empresa.Empresa>(_configuracaoFilial.CodigoEmpresa).UsaControleAlmoxarifado;
        }

        private List<Estoque> PesquisarEstoquesLog()
        {
            List<Empresarial.Entities.Log.LogEcommerce> logs = RetornarLogs();

            // Returning early here skips both the resolve update and the stock query when there
            // are no pending logs.
            if (!logs.Any())
                return new List<Estoque>();

            // The logs are marked resolved before their stock is sent, so a failure during
            // integration is recorded through _logsErro, not by these entries.
            _repositorio.Query(RetornarSqlAtualizarLogResolvidos(logs.Select(x => x.Codigo).ToList(), _codigoUsuario));

            // Only stock of the products named by each log's CodigoRegistro is loaded.
            return _repositorio.BuscarTodosPorQuery<Estoque>(RetornarSqlPesquisaEstoques(logs.Select(x => x.CodigoRegistro).ToList())).ToList();
        }

        public override bool ExecutarIntegracao(OpcaoIntegracao tipo)
        {
            // This runs for every option, including values matching no case, which then skip
            // integration but still finalize.
            BuscarEstoqueProdutoNaoIntegrado();

            switch (tipo)
            {
                case OpcaoIntegracao.SemRegistrosLog:
                    IntegrarRegistros(PesquisarEstoques());
                    break;

                case OpcaoIntegracao.ApenasRegistrosLog:
                    IntegrarRegistros(PesquisarEstoquesLog());
                    break;

                case OpcaoIntegracao.Completa:
                    // A product found by both queries appears twice in the list and is sent twice.
                    IntegrarRegistros(PesquisarEstoques().Concat(PesquisarEstoquesLog()).ToList());
                    break;
            }

            FinalizarOperacao();

            return !_logsErro.Any();
        }

        #endregion
    }
}
