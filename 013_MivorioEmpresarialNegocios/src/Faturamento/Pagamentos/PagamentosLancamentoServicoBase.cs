/*
 * Base class for services that load and add the payments of one launch (budget, order, other
 * notes, billing or service order), chosen by OrigemPagamento. The constructor loads the launch,
 * its existing payments and the company/branch billing and order settings. AdicionarNovoPagamento
 * writes a payment and adds it to the shared in-memory list, which the read methods expose.
 * ObterValorTotalProdutoLancamento queries the database directly for the item and service total.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Repositorio.Financeiro;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using System;
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using System.Text;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;

namespace Mivorio.Empresarial.Negocios.Faturamento.Pagamentos
{
    /// <summary>
    /// Subclasses build on the launch, settings and payment list loaded by the constructor.
    /// </summary>
    public abstract class PagamentosLancamentoServicoBase
    {
        protected readonly FaturamentoRepositorio _repositorioFaturamento;
        protected readonly FinanceiroRepositorio _repositorioFinanceiro;
        protected readonly OrigemPagamento _origem;
        protected readonly IRepositorioBase _repositorioBase;
        protected readonly TipoPagamento _tipoPagamento;
        protected readonly FaturamentoConfiguracao _configuracaoFaturamento;
        protected readonly ConfiguracaoPedido _configuracaoPedido;

        public ILancamento Lancamento { get; private set; }

        /// <summary>
        /// In-memory list of the launch's payments. BuscarTodosPagamentos rebuilds it and
        /// AdicionarNovoPagamento appends to it.
        /// </summary>
        protected readonly List<PagamentoLancamento> _pagamentos = new List<PagamentoLancamento>();

        /// <summary>
        /// The order matters: Lancamento and _repositorioBase must be set before
        /// BuscarTodosPagamentos, which reads Lancamento.Codigo and passes _repositorioBase on. The
        /// two settings reads also use the launch's company and branch.
        /// </summary>
        protected PagamentosLancamentoServicoBase(IRepositorioBase repositorioBase, OrigemPagamento origem, TipoPagamento tipoPagamento, int codigoLancamento)
        {
            _repositorioFaturamento = new FaturamentoRepositorio(repositorioBase);
            _repositorioFinanceiro = new FinanceiroRepositorio(repositorioBase);
            _origem = origem;
            Lancamento = _repositorioFaturamento.ObterLancamento(origem, codigoLancamento) as ILancamento;
            _tipoPagamento = tipoPagamento;
            // Must stay above the next call, because BuscarTodosPagamentos passes this field to
            // each PagamentoLancamento it creates.
            _repositorioBase = repositorioBase;
            BuscarTodosPagamentos();
            _configuracaoFaturamento = _repositorioFaturamento.ObterConfiguracao(Lancamento.CodigoEmpresa, Lancamento.CodigoFilial);
            _configuracaoPedido = _repositorioFaturamento.ObterConfiguracoesPedido(Lancamento.CodigoEmpresa, Lancamento.CodigoFilial);
        }

        /// <summary>
        /// Insere os dados do pagamento
        /// </summary>
        protected int AdicionarNovoPagamento(Pagamento pagamento)
        {
            //Servico responsavel por gerenciar operações comuns de pagamento, assim como a inserção de pagamentos vinculados ao cheque, juros, etc
            var pagtoLancamento = new PagamentoLancamento(_origem, _repositorioBase, pagamento);

            // The payment is saved before it joins the list, so the list holds only payments that
            // went through GravarPagamento.
            pagtoLancamento.GravarPagamento();

            _pagamentos.Add(pagtoLancamento);

            // The code is read after the write, from the object kept by PagamentoLancamento.
            return pagtoLancamento.RetornarPagamento().Codigo;
        }     

        /// <summary>
        /// Builds an unsaved payment that copies the launch header: its payment method, wallet,
        /// users and full Valor. Both dates are set to now, and UtilizouFormaPagamentoCabecalho is
        /// true. The payment type costs one extra query for the method.
        /// </summary>
        protected Pagamento RetornarPagamento()
        {
            return new Pagamento
            {
                TipoPagamento = _repositorioFinanceiro.ObterFormaPagamento(Lancamento.CodigoFormaPagamento).TipoPagamento,
                DataAtualizacao = DateTime.Now,
                DataCadastro = DateTime.Now,
                CodigoUsuarioAtualizou = (Lancamento as IEntidadeBase).CodigoUsuarioAtualizou,
                CodigoUsuario = (Lancamento as IEntidadeBase).CodigoUsuario,
                CodigoLancamento = Lancamento.Codigo,
                CodigoFormaPagamento = Lancamento.CodigoFormaPagamento,
                Valor = Lancamento.Valor,
                CodigoCarteira = Lancamento.CodigoCarteira,
                UtilizouFormaPagamentoCabecalho = true,
            };
        }

        /// <summary>
        /// Returns the sum of item and service totals for the launch. Each child table is summed
        /// per launch in its own subquery before joining, so items and services never multiply each
        /// other's rows. Example: items 100 and 50 with one service of 30 gives 150 + 30 = 180.
        /// LEFT JOIN plus ISNULL turns a missing side into 0. If no launch row matches, the outer
        /// SUM is NULL and the outer ISNULL returns 0.
        /// </summary>
        public decimal ObterValorTotalProdutoLancamento()
        {
            var sb = new StringBuilder();

            switch (_origem)
            {
                case OrigemPagamento.Orcamento:
                    sb.AppendLine("SELECT");
                    sb.AppendLine("	ISNULL(SUM(ISNULL(ITEM_TOTAL.VL_TOTAL, 0) + ISNULL(SERVICO_TOTAL.VL_TOTAL, 0)), 0) AS VL_TOTAL");
                    sb.AppendLine("FROM TBL_ORCAMENTOS AS LANCAMENTO");

                    sb.AppendLine("LEFT JOIN (");
                    sb.AppendLine("    SELECT CD_ORCAMENTO, SUM(ISNULL(VL_TOTAL, 0)) AS VL_TOTAL");
                    sb.AppendLine("    FROM TBL_ORCAMENTOS_ITENS");
                    sb.AppendLine("    GROUP BY CD_ORCAMENTO");
                    sb.AppendLine(") AS ITEM_TOTAL ON LANCAMENTO.CD_ORCAMENTO = ITEM_TOTAL.CD_ORCAMENTO");

                    sb.AppendLine("LEFT JOIN (");
                    sb.AppendLine("    SELECT CD_ORCAMENTO, SUM(ISNULL(VL_TOTAL, 0)) AS VL_TOTAL");
                    sb.AppendLine("    FROM TBL_ORCAMENTOS_SERVICOS");
                    sb.AppendLine("    GROUP BY CD_ORCAMENTO");
                    sb.AppendLine(") AS SERVICO_TOTAL ON LANCAMENTO.CD_ORCAMENTO = SERVICO_TOTAL.CD_ORCAMENTO");

                    // The launch code is an int placed straight into the SQL text; the same
                    // pattern closes every branch below.
                    sb.AppendLine($"WHERE LANCAMENTO.CD_ORCAMENTO = {Lancamento.Codigo}");

                    return _repositorioBase.BuscarPorQuery<decimal>(sb.ToString());

                case OrigemPagamento.Pedido:

                    sb.AppendLine("SELECT");
                    sb.AppendLine("	ISNULL(SUM(ISNULL(ITEM_TOTAL.VL_TOTAL, 0) + ISNULL(SERVICO_TOTAL.VL_TOTAL, 0)), 0) AS VL_TOTAL");
                    sb.AppendLine("FROM TBL_PEDIDOS AS LANCAMENTO");

                    sb.AppendLine("LEFT JOIN (");
                    sb.AppendLine("    SELECT CD_PEDIDO, SUM(ISNULL(VL_TOTAL, 0)) AS VL_TOTAL");
                    sb.AppendLine("    FROM TBL_PEDIDOS_ITENS");
                    sb.AppendLine("    GROUP BY CD_PEDIDO");
                    sb.AppendLine(") AS ITEM_TOTAL ON LANCAMENTO.CD_PEDIDO = ITEM_TOTAL.CD_PEDIDO");

                    sb.AppendLine("LEFT JOIN (");
                    sb.AppendLine("    SELECT CD_PEDIDO, SUM(ISNULL(VL_TOTAL, 0)) AS VL_TOTAL");
                    sb.AppendLine("    FROM TBL_PEDIDOS_SERVICOS");
                    sb.AppendLine("    GROUP BY CD_PEDIDO");
                    sb.AppendLine(") AS SERVICO_TOTAL ON LANCAMENTO.CD_PEDIDO = SERVICO_TOTAL.CD_PEDIDO");

                    sb.AppendLine($"WHERE LANCAMENTO.CD_PEDIDO = {Lancamento.Codigo}");

                    return _repositorioBase.BuscarPorQuery<decimal>(sb.ToString());

                case OrigemPagamento.OutrasNotas:

                    sb.AppendLine("SELECT");
                    sb.AppendLine("	ISNULL(SUM(ISNULL(ITEM_TOTAL.VL_TOTAL, 0) + ISNULL(SERVICO_TOTAL.VL_TOTAL, 0)), 0) AS VL_TOTAL");
                    sb.AppendLine("FROM TBL_NOTAS_EMITIDAS AS LANCAMENTO");

                    sb.AppendLine("LEFT JOIN (");
                    sb.AppendLine("    SELECT CD_NOTA, SUM(ISNULL(VL_TOTAL, 0)) AS VL_TOTAL");
                    sb.AppendLine("    FROM TBL_NOTAS_EMITIDAS_ITENS");
                    sb.AppendLine("    GROUP BY CD_NOTA");
                    sb.AppendLine(") AS ITEM_TOTAL ON LANCAMENTO.CD_NOTA = ITEM_TOTAL.CD_NOTA");

                    sb.AppendLine("LEFT JOIN (");
                    sb.AppendLine("    SELECT CD_NOTA, SUM(ISNULL(VL_TOTAL, 0)) AS VL_TOTAL");
                    sb.AppendLine("    FROM TBL_NOTAS_EMITIDAS_SERVICOS");
                    sb.AppendLine("    GROUP BY CD_NOTA");
                    sb.AppendLine(") AS SERVICO_TOTAL ON LANCAMENTO.CD_NOTA = SERVICO_TOTAL.CD_NOTA");

                    sb.AppendLine($"WHERE LANCAMENTO.CD_NOTA = {Lancamento.Codigo}");

                    return _repositorioBase.BuscarPorQuery<decimal>(sb.ToString());

                // Billing notes key both child tables on CD_LANCAMENTO instead of a note-specific
                // column.
                case OrigemPagamento.Faturamento:

                    sb.AppendLine("SELECT");
                    sb.AppendLine("	ISNULL(SUM(ISNULL(ITEM_TOTAL.VL_TOTAL, 0) + ISNULL(SERVICO_TOTAL.VL_TOTAL, 0)), 0) AS VL_TOTAL");
                    sb.AppendLine("FROM TBL_NOTAS_FATURAMENTO AS LANCAMENTO");

                    sb.AppendLine("LEFT JOIN (");
                    sb.AppendLine("    SELECT CD_LANCAMENTO, SUM(ISNULL(VL_TOTAL, 0)) AS VL_TOTAL");
                    sb.AppendLine("    FROM TBL_NOTAS_FATURAMENTO_ITENS");
                    sb.AppendLine("    GROUP BY CD_LANCAMENTO");
                    sb.AppendLine(") AS ITEM_TOTAL ON LANCAMENTO.CD_LANCAMENTO = ITEM_TOTAL.CD_LANCAMENTO");

                    sb.AppendLine("LEFT JOIN (");
                    sb.AppendLine("    SELECT CD_LANCAMENTO, SUM(ISNULL(VL_TOTAL, 0)) AS VL_TOTAL");
                    sb.AppendLine("    FROM TBL_NOTAS_FATURAMENTO_SERVICOS");
                    sb.AppendLine("    GROUP BY CD_LANCAMENTO");
                    sb.AppendLine(") AS SERVICO_TOTAL ON LANCAMENTO.CD_LANCAMENTO = SERVICO_TOTAL.CD_LANCAMENTO");

                    sb.AppendLine($"WHERE LANCAMENTO.CD_LANCAMENTO = {Lancamento.Codigo}");

                    return _repositorioBase.BuscarPorQuery<decimal>(sb.ToString());

                case OrigemPagamento.OrdemServico:

                    sb.AppendLine("SELECT");
                    sb.AppendLine("	ISNULL(SUM(ISNULL(ITEM_TOTAL.VL_TOTAL, 0) + ISNULL(SERVICO_TOTAL.VL_TOTAL, 0)), 0) AS VL_TOTAL");
                    sb.AppendLine("FROM TBL_ORDEM_SERVICO AS LANCAMENTO");

                    sb.AppendLine("LEFT JOIN (");
                    sb.AppendLine("    SELECT CD_ORDEM, SUM(ISNULL(VL_TOTAL, 0)) AS VL_TOTAL");
                    sb.AppendLine("    FROM TBL_ORDEM_SERVICO_ITENS");
                    sb.AppendLine("    GROUP BY CD_ORDEM");
                    sb.AppendLine(") AS ITEM_TOTAL ON LANCAMENTO.CD_ORDEM = ITEM_TOTAL.CD_ORDEM");

                    sb.AppendLine("LEFT JOIN (");
                    sb.AppendLine("    SELECT CD_ORDEM, SUM(ISNULL(VL_TOTAL, 0)) AS VL_TOTAL");
                    sb.AppendLine("    FROM TBL_ORDEM_SERVICO_SERVICOS");
                    sb.AppendLine("    GROUP BY CD_ORDEM");
                    sb.AppendLine(") AS SERVICO_TOTAL ON LANCAMENTO.CD_ORDEM = SERVICO_TOTAL.CD_ORDEM");

                    sb.AppendLine($"WHERE LANCAMENTO.CD_ORDEM = {Lancamento.Codigo}");

                    return _repositorioBase.BuscarPorQuery<decimal>(sb.ToString());

                // Any other origin, including the preview origins, is rejected.
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Builds a new list, but its elements are the payment objects held by each
        /// PagamentoLancamento.
        /// </summary>
        public List<IPagamento> RetornarTodosPagamentos()
        {
            return _pagamentos.Select(x => x.RetornarPagamento()).ToList();
        }

        /// <summary>
        /// Only the first payment's answer is used, because FirstOrDefault takes the first mapped
        /// bool. An empty list yields false.
        /// </summary>
        public bool PagamentoPossuiCarteiraDigital(int codigoPagamento)
        {
            return _pagamentos.Select(x => x.PagamentoPossuiCarteiraDigital(codigoPagamento)).FirstOrDefault();
        }

        /// <summary>
        /// Returns the live internal list, so changes made by the caller change this service's
        /// state.
        /// </summary>
        public List<PagamentoLancamento> RetornarTodosPagamentosLancamento()
        {
            return _pagamentos;
        }

        //Preenche a lista de pagamentos ja com relacao aos filhos
        public void BuscarTodosPagamentos()
        {
            // Clearing first lets the method be called again without duplicating entries.
            _pagamentos.Clear();

            // Preview origins leave the list empty and skip the repository query.
            if (_origem == OrigemPagamento.Preview || _origem == OrigemPagamento.PreviewOrcamento)
                return;

            new FaturamentoRepositorio(_repositorioBase)
               .BuscarPagamentos(_origem, _tipoPagamento, Lancamento.Codigo)
                .ForEach(x =>
                {
                    // Each payment is rebuilt from its code, through the PagamentoLancamento
                    // constructor that takes a code rather than a Pagamento.
                    _pagamentos.Add(new PagamentoLancamento(_origem, _repositorioBase, x.Codigo));
                });
        }
    }
}
