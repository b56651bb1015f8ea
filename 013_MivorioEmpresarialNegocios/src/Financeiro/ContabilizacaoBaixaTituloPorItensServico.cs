/*
 * Posts accounting entries for the settlement of a payable or receivable title, splitting the paid
 * amount across the ledger accounts of the items on the document behind the title. The constructor
 * loads the settlement, the title, the accounting table and the source document into fields that
 * later steps read. The source document is an invoice, a purchase note, another note or a
 * point-of-sale record. Contabilizar walks each configuration of the table and totals item values
 * per ledger account. It prorates those totals by the share of the document that was paid and
 * saves one entry per account, adding any rounding gap to the largest entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Contabilidade;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Entities.PDV;
using Mivorio.Empresarial.Repositorio.Contabilidade;
using Mivorio.Empresarial.Repositorio.Faturamentos;

namespace Mivorio.Empresarial.Negocios.Financeiro
{
    public class ContabilizacaoBaixaTituloPorItensServico
    {
        #region Atributos

        private readonly ContabilidadeRepositorio _repositorioContabilidade;
        private readonly Entities.Financeiro.Enumeradores.OrigemContabilizacao _origem;
        private readonly LancamentoSaidaOrigem _lancamentoSaidaOrigem;

        /// <summary>
        /// _tituloBaixa and _titulo stay null for origins other than settled receivables or
        /// payables, and _lancamento stays null when no title was found.
        /// </summary>
        private ILancamento _lancamento;
        private TabelaContabil _tabelaContabil;
        private ITituloBaixa _tituloBaixa;
        private ITitulo _titulo;

        private int _codigoEmpresa;

        #endregion

        #region Construtores

        /// <summary>
        /// Order matters here. The accounting repository must exist before BuscarTitulos uses it,
        /// and the title must be loaded before BuscarLancamentos picks the source document. For a
        /// point-of-sale source, the caller passes the settlement in tituloReceberBaixa instead of
        /// having it fetched.
        /// </summary>
        public ContabilizacaoBaixaTituloPorItensServico(
            IRepositorioBase repositorioBase,
            Entities.Financeiro.Enumeradores.OrigemContabilizacao origem,
            int codigoLancamento,
            int codigoItem,
            int numeroParcela,
            LancamentoSaidaOrigem lancamentoSaidaOrigem = LancamentoSaidaOrigem.ContasReceber,
            TituloReceberBaixa tituloReceberBaixa = null,
            int codigoEmpresa = 0)
        {
            _origem = origem;
            _lancamentoSaidaOrigem = lancamentoSaidaOrigem;

            _repositorioContabilidade = new ContabilidadeRepositorio(repositorioBase);

            BuscarTitulos(codigoLancamento, codigoItem, numeroParcela, tituloReceberBaixa);

            _codigoEmpresa = codigoEmpresa;

            BuscarLancamentos(repositorioBase);
        }
        #endregion

        #region Metodos Privados

        #region Auxiliares

        /// <summary>
        /// Merges rows that share a ledger account by summing their values. For example, (10, 5),
        /// (20, 3), (10, 2) becomes (10, 7), (20, 3), in order of first appearance.
        /// </summary>
        private List<DadosTotalItensContaContabil> AgruparTotaisPorContaContabil(List<DadosTotalItensContaContabil> dados) =>
            dados.Select(x => x.CodigoContaContabil).Distinct().Select(x => new DadosTotalItensContaContabil { CodigoContaContabil = x, ValorTotal = dados.Where(y => y.CodigoContaContabil == x).Sum(y => y.ValorTotal) }).ToList();

        /// <summary>
        /// Receivable origins read a TituloReceberBaixa and the payable origin reads a
        /// TituloPagarBaixa; any other origin leaves both fields unset. When no settlement is
        /// found, the title is looked up with code 0.
        /// </summary>
        private void BuscarTitulos(int codigoLancamento, int codigoItem, int numeroParcela, TituloReceberBaixa tituloReceberBaixa)
        {
            if (_origem == Entities.Financeiro.Enumeradores.OrigemContabilizacao.ReceberBaixado ||
                _origem == Entities.Financeiro.Enumeradores.OrigemContabilizacao.ReceberBaixaMovimentacaoBanco)
            {
                _tituloBaixa = _lancamentoSaidaOrigem == LancamentoSaidaOrigem.Pdv ? tituloReceberBaixa : _repositorioContabilidade.BuscarBaixa<TituloReceberBaixa>(codigoLancamento, codigoItem, numeroParcela);
                _titulo = _repositorioContabilidade.ObterEntidade<TituloReceber>(_tituloBaixa?.CodigoLancamento ?? 0);
            }
            else if (_origem == Entities.Financeiro.Enumeradores.OrigemContabilizacao.PagarBaixado)
            {
                _tituloBaixa = _repositorioContabilidade.BuscarBaixa<TituloPagarBaixa>(codigoLancamento, codigoItem, numeroParcela);
                _titulo = _repositorioContabilidade.ObterEntidade<TituloPagar>(_tituloBaixa?.CodigoLancamento ?? 0);
            }
        }

        /// <summary>
        /// The table comes from the settlement's CodigoTabelaContabil, or from code 0 when there is
        /// no settlement. The source document is looked up only when a title was found.
        /// </summary>
        private void BuscarLancamentos(IRepositorioBase repositorioBase)
        {
            _tabelaContabil = _repositorioContabilidade.ObterEntidade<TabelaContabil>(_tituloBaixa?.CodigoTabelaContabil ?? 0);

            if (_titulo != null)
                BuscarLancamento(repositorioBase);
        }

        /// <summary>
        /// Picks the source document in a fixed order: the point-of-sale record, then the
        /// receivable's invoice, then the payable's purchase note. Other notes are the fallback,
        /// looked up with code 0 when the title has none. The point-of-sale branch needs a
        /// receivable title with CodigoPdv set.
        /// </summary>
        private void BuscarLancamento(IRepositorioBase repositorioBase)
        {
            var repositorioFaturamento = new FaturamentoRepositorio(repositorioBase);

            if (_lancamentoSaidaOrigem == LancamentoSaidaOrigem.Pdv)
            {
                _lancamento = repositorioFaturamento.ObterLancamento<PdvLancamentoContabil>((_titulo as TituloReceber).CodigoPdv.Value);
                return;
            }

            if (_titulo is TituloReceber)
            {
                if ((_titulo as TituloReceber).CodigoNotaFaturamento.HasValue)
                {
                    _lancamento = repositorioFaturamento.ObterLancamento<Entities.Faturamento.NotaFiscal.NotaFiscal>((_titulo as TituloReceber).CodigoNotaFaturamento.Value);
                    return;
                }
            }

            if (_titulo is TituloPagar)
            {
                if ((_titulo as TituloPagar).CodigoEntrada.HasValue)
                {
                    _lancamento = repositorioFaturamento.ObterLancamento<Entities.Faturamento.NotaCompra.NotaCompra>((_titulo as TituloPagar).CodigoEntrada.Value);
                    return;
                }
            }

            var codigo = _titulo is TituloPagar ? (_titulo as TituloPagar).CodigoOutrasNotas.GetValueOrDefault() : (_titulo as TituloReceber).CodigoOutrasNotas ?? 0;
            _lancamento = repositorioFaturamento.ObterLancamento<Entities.Faturamento.OutrasNotas.OutrasNotas>(codigo);
        }
        /// <summary>
        /// For an invoice, goods items and service items are collected before grouping, so an
        /// account used by both gets one combined total. Only the point-of-sale query receives the
        /// credit flag, company and configuration. A document of any other type yields an empty
        /// list.
        /// </summary>
        private List<DadosTotalItensContaContabil> BuscarTotaisItens(Entities.Contabilidade.Enumeradores.OrigemDadosContabeis origem, bool credito = false, TabelaContabilConfiguracao configuracao = null)
        {
            var totaisItens = new List<DadosTotalItensContaContabil>();

            if (_lancamento is Entities.Faturamento.NotaFiscal.NotaFiscal)
            {
                totaisItens = _repositorioContabilidade.BuscarTotalProdutosPorContaContabil<Entities.Faturamento.NotaFiscal.NotaFiscalItem>(origem, _lancamento.Codigo);
                totaisItens.AddRange(_repositorioContabilidade.BuscarTotalProdutosPorContaContabil<Entities.Faturamento.NotaFiscal.NotaFiscalServicoItem>(origem, _lancamento.Codigo));
            }
            else if (_lancamento is PdvLancamentoContabil)
            {
                totaisItens = _repositorioContabilidade.BuscarTotalProdutosPorContaContabil<PdvItens>(origem, _lancamento.Codigo, credito, _codigoEmpresa, configuracao);
            }
            else if (_lancamento is Entities.Faturamento.OutrasNotas.OutrasNotas)
            {
                totaisItens = _repositorioContabilidade.BuscarTotalProdutosPorContaContabil<Entities.Faturamento.OutrasNotas.OutrasNotasItem>(origem, _lancamento.Codigo);
            }
            else if (_lancamento is Entities.Faturamento.NotaCompra.NotaCompra)
            {
                totaisItens = _repositorioContabilidade.BuscarTotalProdutosPorContaContabil<Entities.Faturamento.NotaCompra.NotaCompraItem>(origem, _lancamento.Codigo);
            }

            return AgruparTotaisPorContaContabil(totaisItens);
        }

        /// <summary>
        /// Scales the item total to its share of the materials, then to the paid share of the
        /// document. For example, items of 300 out of materials of 1000, with a document of 1200
        /// and a payment of 600, give 1200 × 0.3 × 0.5 = 180, rounded to two places. ValorMateriais
        /// and Valor must be nonzero.
        /// </summary>
        private decimal CalcularValorContabilizacao(decimal valor)
        {
            var proporcao = valor / _lancamento.ValorMateriais;
            var pagamentoProporcao = _tituloBaixa.ValorPagamento / _lancamento.Valor;
            return Math.Round(_lancamento.Valor * proporcao * pagamentoProporcao, 2);
        }

        /// <summary>
        /// Payable and point-of-sale entries reference the title's code; other entries reference
        /// the source document's code. Point-of-sale entries are recorded with the PdvConsolidado
        /// origin. The complement text is the description of the configuration's default history.
        /// </summary>
        private LancamentoContabil CriarContabilizacao(DadosTotalItensContaContabil totalizacao, TabelaContabilConfiguracao configuracao)
        {
            var historico = _repositorioContabilidade.ObterEntidade<HistoricoContabil>(configuracao.CodigoHistoricoPadrao);

            return new LancamentoContabil
            {
                CodigoLancamento = _origem == Entities.Financeiro.Enumeradores.OrigemContabilizacao.PagarBaixado || _lancamentoSaidaOrigem == LancamentoSaidaOrigem.Pdv ? _titulo.Codigo : _lancamento.Codigo,
                Origem = _lancamentoSaidaOrigem == LancamentoSaidaOrigem.Pdv ? Entities.Financeiro.Enumeradores.OrigemContabilizacao.PdvConsolidado : _origem, //Ajuste: Manter padrão para origem PDV em caso de origem baixa em contas a receber
                CodigoHistorico = configuracao.CodigoHistoricoPadrao,
                Complemento = historico.Descricao,
                CodigoEntidade = _titulo.CodigoEntidade,
                NumeroParcela = _tituloBaixa.NumeroParcela,
                CodigoItemParcela = _tituloBaixa.CodigoItem,
                CodigoEmpresa = _titulo.CodigoEmpresa,
                CodigoFilial = _titulo.CodigoFilial,
                DataLancamento = _titulo.DataLancamento,
                NumeroDocumento = _titulo.NumeroDocumento,
                CodigoUsuario = _titulo.CodigoUsuario,
                CodigoUsuarioAtualizou = _titulo.CodigoUsuarioAtualizou,
                Valor = CalcularValorContabilizacao(totalizacao.ValorTotal),
                Referente = _titulo.Referente,
                ContabilizacaoManual = false,
                DataAtualizacao = DateTime.Now,
                DataCadastro = DateTime.Now
            };
        }
        #endregion

        #region Principais

        /// <summary>
        /// Builds one entry per ledger account. Outside point of sale each entry is one-sided: with
        /// credito true, only the credit account is set, and only when the configuration's credit
        /// origin matches. Otherwise only the debit side is set, and the other side stays null. For
        /// point of sale, a side that does not match falls back to the configuration's fixed
        /// account.
        /// </summary>
        private IEnumerable<LancamentoContabil> GerarContabilizacoes(TabelaContabilConfiguracao configuracao, Entities.Contabilidade.Enumeradores.OrigemDadosContabeis origem, bool credito = false)
        {
            foreach(var totalizacao in BuscarTotaisItens(origem, credito, configuracao))
            {
                var entidade = CriarContabilizacao(totalizacao, configuracao);

                if (_lancamentoSaidaOrigem == LancamentoSaidaOrigem.Pdv)
                {
                    entidade.CodigoContaCredito = (configuracao.OrigemCredito == origem && credito) ? totalizacao.CodigoContaContabil : configuracao.CodigoContaCredito;
                    entidade.CodigoContaDebito = (configuracao.OrigemDebito == origem && !credito) ? totalizacao.CodigoContaContabil : configuracao.CodigoContaDebito;
                }
                else
                {
                    entidade.CodigoContaCredito = (configuracao.OrigemCredito == origem && credito) ? totalizacao.CodigoContaContabil : default(int?);
                    entidade.CodigoContaDebito = (configuracao.OrigemDebito == origem && !credito) ? totalizacao.CodigoContaContabil : default(int?);
                }

                yield return entidade;
            }
        }

        /// <summary>
        /// Builds the whole list first, so the gap between the entries' sum and the paid amount can
        /// be added to the largest entry. For example, three entries of 33.33 against a payment of
        /// 100 turn the largest into 33.34. Each entry is then saved with its own call.
        /// </summary>
        private void GerarContabilizacao(TabelaContabilConfiguracao configuracao, Entities.Contabilidade.Enumeradores.OrigemDadosContabeis origem, bool credito = false)
        {
            var contabilizacoes = GerarContabilizacoes(configuracao, origem, credito).ToList();
            var somaContabilizacao = contabilizacoes.Sum(x => x.Valor);

            if (contabilizacoes.Count > 0 && somaContabilizacao != _tituloBaixa.ValorPagamento)
                contabilizacoes.OrderByDescending(x => x.Valor).First().Valor += _tituloBaixa.ValorPagamento - somaContabilizacao;

            contabilizacoes.ForEach(x => _repositorioContabilidade.CadastrarEntidade(x));
        }

        /// <summary>
        /// Only these four data origins produce entries from item totals.
        /// </summary>
        private bool ValidarOrigem(Entities.Contabilidade.Enumeradores.OrigemDadosContabeis origem) =>
            origem == Entities.Contabilidade.Enumeradores.OrigemDadosContabeis.ContasReceberPagar || origem == Entities.Contabilidade.Enumeradores.OrigemDadosContabeis.Pdv ||
             origem == Entities.Contabilidade.Enumeradores.OrigemDadosContabeis.NotaFiscalContabilizacaoSaida || origem == Entities.Contabilidade.Enumeradores.OrigemDadosContabeis.NotaFiscalDevolucaoEntrada;

        #endregion

        #region Processamento

        /// <summary>
        /// Point of sale runs each configuration once, with its credit origin and credito false.
        /// The credit account then comes from the configuration, and the debit takes the item
        /// account only when the debit origin equals the credit origin. Other sources run the
        /// credit side and the debit side separately, each only when its origin passes
        /// ValidarOrigem.
        /// </summary>
        private void ProcessarContabilizacoes()
        {
            _repositorioContabilidade.BuscarConfiguracoesTabelaContabil(_tabelaContabil.Codigo).ForEach(x =>
            {
                if (_lancamentoSaidaOrigem == LancamentoSaidaOrigem.Pdv)
                {
                    GerarContabilizacao(x, x.OrigemCredito);
                    return;
                }

                if (ValidarOrigem(x.OrigemCredito))
                    GerarContabilizacao(x, x.OrigemCredito, true);

                if (ValidarOrigem(x.OrigemDebito))
                    GerarContabilizacao(x, x.OrigemDebito);
            });
        }
        #endregion
        #endregion

        #region Metodos publicos

        /// <summary>
        /// Nothing is posted without an accounting table. With one, posting happens when the table
        /// is flagged to post only at settlement or the source is point of sale.
        /// </summary>
        public void Contabilizar()
        {
            if (_tabelaContabil != null) 
            {
                if (_tabelaContabil.ContabilizarApenasBaixa || _lancamentoSaidaOrigem == LancamentoSaidaOrigem.Pdv)
                    ProcessarContabilizacoes();
            }
        }
        #endregion
    }
}
