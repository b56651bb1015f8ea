/*
 * Sends product prices to the e-commerce API and collects the failures in _logsErro.
 * ExecutarIntegracao always re-sends prices of ended promotions first. It then sends prices found
 * by query, prices for products named in pending logs, or both, depending on the option. Queried
 * prices have promotional values from category and subgroup queries merged in before sending.
 * Every list goes through IntegrarRegistros, which calls AlterarPreco once per price and then runs
 * a promotion update for the whole list.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.Entities.Log;
using Mivorio.Empresarial.IntegracaoEcommerce.Biblioteca;
using Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao.Base;
using Mivorio.Ecommerce;
using Mivorio.Ecommerce.Entidades;
using Mivorio.Ecommerce.Excecoes;
using System;
using System.Collections.Generic;
using System.Linq;
using static Mivorio.Empresarial.IntegracaoEcommerce.Biblioteca.Consultas;

namespace Mivorio.Empresarial.IntegracaoEcommerce.ServicosIntegracao
{
    public class ServicoPreco : ServicoPrecoBase
    {
        public ServicoPreco(IRepositorioBase repositorioBase, ConfiguracaoPedido configuracaoFilial, int codigoUsuario) : base(repositorioBase, configuracaoFilial, codigoUsuario) { }
        public ServicoPreco(IRepositorioBase repositorioBase, int codigoEmpresa, int codigoFilial, int codigoUsuario) : base(repositorioBase, codigoEmpresa, codigoFilial, codigoUsuario) { }

        /// <summary>
        /// Builds an error log keyed by the price's product code, with no parent record, tagged
        /// with the current service and a system origin.
        /// </summary>
        private LogErro GerarLog(Preco preco, ExcecaoEcommerce erro)
        {
            return new LogErro
            {
                CodigoRegistro = preco.CodigoProduto,
                CodigoRegistroPai = 0,
                Erro = erro.Erro,
                Retorno = erro.Message,
                TipoServico = _servicoAtual,
                Origem = (int)LogOrigem.Sistema
            };
        }

        /// <summary>
        /// Each price is sent in its own try block, so one failure is logged and the loop goes on
        /// with the rest.
        /// </summary>
        private void IntegrarRegistros(List<Preco> precos)
        {
            List<Preco> precosIntegrados = new List<Preco>();
            foreach (Preco preco in precos)
            {
                try
                {
                    // A product with no external code does not exist on the store yet, so its
                    // price is logged as an error instead of sent.
                    if (preco.CodigoExternoProduto > 0)
                        precosIntegrados.Add(ApiEcommerce.OperacoesProduto.AlterarPreco(preco));
                    else
                        throw new ExcecaoEcommerce(Erro.NoBodyParaControllerDefinido, "Não é possível integrar um preço se o produto ainda nao foi integrado");
                }
                catch (ExcecaoEcommerce exception)
                {
                    _logsErro.Add(GerarLog(preco, exception));
                }
                catch (Exception exception)
                {
                    // Any other exception is wrapped as unclassified, so every failure produces
                    // the same log shape.
                    _logsErro.Add(GerarLog(preco, new ExcecaoEcommerce(Erro.ErroNaoClassificado, exception.Message)));
                }
            }
            // The promotion update gets the codes of every price in the list, failed ones
            // included. It is skipped only when the list is empty.
            if (precos.Any())
                _repositorio.Query(RetornarSqlAtualizacaoPromocoes(precos.Select(x => x.CodigoPromocao).ToList()));
            // The count is overwritten, not added to. ExecutarIntegracao calls this method twice,
            // so the value left is the one from the second call.
            _quantidadeRegistrosIntegrados = precosIntegrados.Count;
        }

        private List<Preco> PesquisarPrecos()
        {
            return PesquisarPrecosPromocionais(_repositorio.BuscarTodosPorQuery<Preco>(RetornarSqlPesquisaPrecos()).ToList());
        }

        /// <summary>
        /// When there are no pending logs, this returns an empty list without running any query.
        /// Otherwise the logs are marked resolved before their prices are read.
        /// </summary>
        private List<Preco> PesquisarPrecosLog()
        {
            List<LogEcommerce> logsPrecos = RetornarLogs();
            if (!logsPrecos.Any())
                return new List<Preco>();
            _repositorio.Query(Biblioteca.Consultas.RetornarSqlAtualizarLogResolvidos(logsPrecos.Select(x => x.Codigo).ToList(), _codigoUsuario));
            return PesquisarPrecosPromocionais(_repositorio.BuscarTodosPorQuery<Preco>(RetornarSqlPesquisaPrecos(logsPrecos.Select(x => x.CodigoRegistro).ToList())).ToList());
        }

        private List<Preco> PesquisarPromocoesAcabadas()
        {
            return _repositorio.BuscarTodosPorQuery<Preco>(RetornarSqlPesquisaPromocoesAcabadas()).ToList();
        }

        /// <summary>
        /// A promotion row matches a price when its CodigoMaterial equals the price's
        /// CodigoProduto, or its CodigoProduto does when CodigoMaterial is null.
        /// </summary>
        private List<Preco> PesquisarPrecosPromocionais(List<Preco> precos)
        {
            var precosPromocao = _repositorio.BuscarTodosPorQuery<dynamic>(RetornarSqlPesquisaPromocoesCategoria()).ToList();
            // The subgroup query receives the material codes already found by the category query.
            // Its rows are appended after the category rows.
            precosPromocao.AddRange(_repositorio.BuscarTodosPorQuery<dynamic>(RetornarSqlPesquisaPromocoesSubGrupo(precosPromocao.Select(x => (int)x.CodigoMaterial).ToList())));
            precos.ForEach(x =>
            {
                // Find returns the first match, so a category row wins over a subgroup row with
                // the same key. For example, product 10 with a category row of material 10 and
                // value 8.5 gets 8.5. With no match, or a null value, the price keeps its own.
                x.ValorPromocional = precosPromocao.Find(y => (y.CodigoMaterial ?? y.CodigoProduto) == x.CodigoProduto)?.ValorPromocional ?? x.ValorPromocional;
                x.CodigoPromocao = precosPromocao.Find(y => (y.CodigoMaterial ?? y.CodigoProduto) == x.CodigoProduto)?.CodigoPromocao ?? x.CodigoPromocao;
            });
            return precos;
        }

        /// <summary>
        /// Returns true only when _logsErro is empty after the run.
        /// </summary>
        public override bool ExecutarIntegracao(OpcaoIntegracao tipo)
        {
            // Runs for every option, including values not handled by the switch.
            IntegrarRegistros(PesquisarPromocoesAcabadas());
            switch (tipo)
            {
                case OpcaoIntegracao.SemRegistrosLog:
                    IntegrarRegistros(PesquisarPrecos());
                    break;
                case OpcaoIntegracao.ApenasRegistrosLog:
                    IntegrarRegistros(PesquisarPrecosLog());
                    break;
                case OpcaoIntegracao.Completa:
                    // The two lists are joined without removing duplicates, so a product found by
                    // both queries is sent twice.
                    IntegrarRegistros(PesquisarPrecos().Concat(PesquisarPrecosLog()).ToList());
                    break;
            }
            FinalizarOperacao();
            return !_logsErro.Any();
        }
    }
}
