/*
 * Splits one payment of a billing document into instalments with their values and due dates. The
 * constructors load the document, its client, the first-due-day flag from the billing
 * configuration and the base due date, in that order. GerarParcelasAutomaticamente subtracts
 * withheld discounts and taxes and the prorated differential taxes from the payment. It then
 * divides the remainder evenly over the payment form's intervals, adds the surcharge and computes
 * each due date. Finally it adds the differential taxes to the first instalment, which also
 * absorbs any rounding difference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mivorio.Empresarial.Dominio.Entidades;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Entities.Entidades;
using Mivorio.Empresarial.Entities.Excecoes;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.NotaFiscal;
using Mivorio.Empresarial.Entities.Faturamento.OrdemServico;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.Entities.Faturamento.OutrasNotas;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Financeiro.Faturamento;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Servico;
using Entidade = Mivorio.Empresarial.Entities.Entidades.Entidade;
using OrdemServico = Mivorio.Empresarial.Entities.Faturamento.OrdemServico.OrdemServico;

namespace Mivorio.Empresarial.Negocios.Faturamento
{
    public class PagamentoParcelas
    {
        private IPagamento _pagamento;

        private FaturamentoRepositorio _repositorioFaturamento;

        private OrigemPagamento _origemPagamento;

        private ILancamentoEntidade _lancamento;

        private IRepositorioBase _repositorioBase;

        /// <summary>
        /// Defaults to true when no billing configuration applies, for example for OutrasNotas.
        /// </summary>
        private bool _validarPrimeiroDiaVencimento;

        protected Entidade _cliente;

        /// <summary>
        /// Computed once at construction and reused as the starting date for every instalment's due
        /// date.
        /// </summary>
        private DateTime? _dataBaseVencimento;

        public PagamentoParcelas(OrigemPagamento origem, IPagamento pagamento, IRepositorioBase repositorioBase)
        {
            InicializarRepositorios(repositorioBase);
            // The document is fetched by origin and the payment's CodigoLancamento; the other
            // constructor takes it ready-made.
            InicializarObjetos(origem, pagamento, _repositorioFaturamento.ObterLancamento(origem, pagamento.CodigoLancamento));
        }

        public PagamentoParcelas(OrigemPagamento origem, IPagamento pagamento, IRepositorioBase repositorioBase, ILancamentoEntidade lancamento)
        {
            InicializarRepositorios(repositorioBase);
            InicializarObjetos(origem, pagamento, lancamento);
        }

        private void InicializarObjetos(OrigemPagamento origem, IPagamento pagamento, ILancamentoEntidade lancamento)
        {
            _pagamento = pagamento;
            _origemPagamento = origem;
            _lancamento = lancamento;
            // _lancamento must already be set here, because the client lookup, ObterConfiguracoes
            // and ObterDataBaseVencimento all read it.
            _cliente = _repositorioFaturamento.BuscarEntidadeLancamento(_lancamento.CodigoEntidade);
            ObterConfiguracoes();
            _dataBaseVencimento = ObterDataBaseVencimento();
        }

        private void InicializarRepositorios(IRepositorioBase repositorioBase)
        {
            _repositorioBase = repositorioBase;
            _repositorioFaturamento = new FaturamentoRepositorio(_repositorioBase);
        }

        /// <summary>
        /// A percentage surcharge takes precedence, and the fixed surcharge applies only when there
        /// is no percentage. For example, 100.00 at 2% gives 102.00, and 100.00 with a fixed 5.00
        /// gives 105.00. A result below the minimum throws and aborts the whole generation.
        /// </summary>
        private decimal CalcularValorParcela(FormaPagamento formaPagamento, decimal valorBase)
        {
            var valorParcela = valorBase;
            if (formaPagamento.PercentualAdicionalParcelas > 0)
                valorParcela += Math.Round(formaPagamento.PercentualAdicionalParcelas / 100 * valorParcela, 2);
            else if (formaPagamento.ValorAdicionalParcelas > 0)
                valorParcela += formaPagamento.ValorAdicionalParcelas;
            if (valorParcela < formaPagamento.ValorMinimoParcela)
            {
                throw new ValorMinimoPermitidoParcelaExcecao(new StringBuilder().AppendLine("EXISTEM PARCELAS ABAIXO DO MÍNIMO PERMITIDO!").AppendLine("PARCELAS NÃO PODEM SER GERADAS!").AppendLine("Mínimo Permitido: " + formaPagamento.ValorMinimoParcela.ToString("N2")).ToString());
            }
            return valorParcela;
        }

        private DateTime ObterDataVencimento(int diasIntervalo)
        {
            // The options object is rebuilt per instalment; only the interval in days varies
            // between calls.
            var calculoDataVencimentoOpcoes = new CalculoDataVencimentoOpcoes
            {
                CodigoFormaPagamento = _pagamento.CodigoFormaPagamento,
                DataBaseVencimento = _dataBaseVencimento.ToString(),
                CodigoCliente = _lancamento.CodigoEntidade,
                ValidarPrimeiroDiaVencimentoFormaPagamento = _validarPrimeiroDiaVencimento,
            };
            return (new CalculoDataVencimento(calculoDataVencimentoOpcoes, _repositorioBase).CalcularProximaDataVencimento(diasIntervalo));
        }

        private void ObterConfiguracoes()
        {
            IConfiguracaoFaturamento configuracao = null;
            if (_origemPagamento == OrigemPagamento.Orcamento)
                configuracao = _repositorioFaturamento.ObterConfiguracoesOrcamento(((_lancamento as ILancamento).CodigoEmpresa), ((_lancamento as ILancamento).CodigoFilial));
            else if (_origemPagamento == OrigemPagamento.Pedido)
                configuracao = _repositorioFaturamento.ObterConfiguracoesPedido(((_lancamento as ILancamento).CodigoEmpresa), ((_lancamento as ILancamento).CodigoFilial));
            else if (_origemPagamento != OrigemPagamento.OutrasNotas)
                configuracao = _repositorioFaturamento.ObterConfiguracao(((_lancamento as ILancamento).CodigoEmpresa), ((_lancamento as ILancamento).CodigoFilial));
            _validarPrimeiroDiaVencimento = configuracao?.ValidarMelhorDiaFormaPagamento ?? true;
        }

        private ILancamentoEntidade ObterLancamentoAuxiliar()
        {
            // Returns null unless the document is a NotaFiscal linked to a pedido or an ordem de
            // serviço; when both codes are set, the pedido wins.
            if (!(_lancamento is NotaFiscal) || !((_lancamento as NotaFiscal).CodigoPedido.HasValue || (_lancamento as NotaFiscal).CodigoOrdemServico.HasValue)) return null;
            if ((_lancamento as NotaFiscal).CodigoPedido.HasValue)
                return _repositorioFaturamento.ObterLancamento<Entities.Pedido>((_lancamento as NotaFiscal).CodigoPedido.Value);
            return _repositorioFaturamento.ObterLancamento<OrdemServico>((_lancamento as NotaFiscal).CodigoOrdemServico.Value);
        }

        private DateTime ObterDataBaseVencimentoEntrega<T>(ILancamentoEntrega lancamentoEntrega) where T : IConfiguracaoEntrega
        {
            // The delivery date is used only when that kind of configuration enables
            // GerarParcelasDataEntrega and the date is present; otherwise the emission date is
            // used.
            return _repositorioFaturamento.ObterConfiguracoesEntrega<T>(lancamentoEntrega.CodigoEmpresa, lancamentoEntrega.CodigoFilial).GerarParcelasDataEntrega && lancamentoEntrega.DataEntrega.HasValue ? lancamentoEntrega.DataEntrega.Value : _lancamento.DataEmissao.Value;
        }

        private decimal CalcularValorDescontosImpostos(IPagamento pagamento, FormaPagamento formaPagamento)
        {
            // Only fiscal documents (NotaFiscal and OutrasNotas) have withheld discounts or taxes;
            // every other document yields 0.
            if (_lancamento != null && (_lancamento is NotaFiscal || _lancamento is OutrasNotas))
                return new FinanceiroLancamentoFiscal(_repositorioBase, _origemPagamento, _lancamento.Codigo).CalcularValorDescontosImpostos(pagamento.Valor, formaPagamento);
            return 0;
        }

        private decimal RetornarFreteLancamento() =>
            _lancamento is ILancamentoCompleto
                ? (_lancamento as ILancamentoCompleto).ValorFrete
                : 0;

        private decimal RetornarImpostoSenarLancamento() =>
            _lancamento is OutrasNotas
                ? (_lancamento as OutrasNotas).ValorSenar
                : 0;

        private decimal RetornarImpostoIpiLancamento() =>
            _lancamento is ILancamentoImpostosCompleto
                ? (_lancamento as ILancamentoImpostosCompleto).ValorIpi
                : 0;

        private decimal RetornarImpostoFunruralLancamento() =>
            _lancamento is OutrasNotas
                ? (_lancamento as OutrasNotas).ValorFunrural
                : 0;

        private decimal RetornarImpostoIcmsSubstituicaoLancamento() =>
            _lancamento is ILancamentoImpostosCompleto
                ? (_lancamento as ILancamentoImpostosCompleto).ValorIcmsSubstituicao
                : 0;

        private decimal RetornarImpostoFcpSubstituicao()
        {
            // For fiscal documents the FCP-ST value is read from the repository, not from a field
            // on the document.
            if (_lancamento is NotaFiscal || _lancamento is OutrasNotas)
            {
                return _repositorioFaturamento.ObterValorFcpSubstituicaoLancamentoFiscal(_origemPagamento, _lancamento.Codigo);
            }
            return _lancamento is ILancamentoImpostosCompleto
                ? (_lancamento as ILancamentoImpostosCompleto).ValorFcpSubstituicao
                : 0;
        }

        /// <summary>
        /// Sums the taxes and freight that the payment form bills in the first instalment,
        /// subtracts Senar and Funrural, and prorates the total by the payment's share of the
        /// document. For example, a document of 1000 with ICMS-ST 40 and IPI 20, paid 500, gives 60
        /// × 0.5 = 30. A zero-value document returns 0 instead of dividing by zero.
        /// </summary>
        private decimal CalcularImpostosDiferencial(FormaPagamento formaPagamento)
        {
            decimal impostosLancamento = 0;
            if (formaPagamento.CalcularIcmsSubstPrimeiraParcela)
                impostosLancamento += RetornarImpostoIcmsSubstituicaoLancamento() + RetornarImpostoFcpSubstituicao();

            if (formaPagamento.CalcularIpiPrimeiraParcela)
                impostosLancamento += RetornarImpostoIpiLancamento();

            if (formaPagamento.CalcularFretePrimeiraParcela)
                impostosLancamento += RetornarFreteLancamento();

            impostosLancamento -= RetornarImpostoSenarLancamento();
            impostosLancamento -= RetornarImpostoFunruralLancamento();
            return _lancamento.Valor == 0 ? 0 : _pagamento.Valor / _lancamento.Valor * impostosLancamento;
        }

        public DateTime? ObterDataBaseVencimento()
        {
            // Pedido and OrdemServico origins use the document itself; other origins use the
            // pedido or ordem de serviço linked to a NotaFiscal, if there is one.
            var lancamentoReferencia = _origemPagamento == OrigemPagamento.OrdemServico || _origemPagamento == OrigemPagamento.Pedido ? _lancamento : ObterLancamentoAuxiliar();
            if (lancamentoReferencia == null) return _lancamento?.DataEmissao;
            if (lancamentoReferencia is Entities.Pedido)
                return ObterDataBaseVencimentoEntrega<ConfiguracaoPedido>((Entities.Pedido)lancamentoReferencia);
            return ObterDataBaseVencimentoEntrega<ConfiguracaoOrdemServico>(lancamentoReferencia as OrdemServico);
        }

        /// <summary>
        /// Loads the intervals configured for the payment's form; each interval yields one
        /// instalment.
        /// </summary>
        public List<PagamentoParcela> GerarParcelasAutomaticamente() =>
            GerarParcelasAutomaticamente(_repositorioFaturamento.ObterIntervalosFormaPagamento(_pagamento.CodigoFormaPagamento));

        public List<PagamentoParcela> GerarParcelasAutomaticamente(List<IntervaloFormaPagamento> intervalos)
        {
            var formaPagamento = _repositorioFaturamento.ObterFormaPagamento(_pagamento.CodigoFormaPagamento, _pagamento.TipoPagamento);
            var listaParcelas = new List<PagamentoParcela>();
            var valorPagamento = _pagamento.Valor - CalcularValorDescontosImpostos(_pagamento, formaPagamento) - CalcularImpostosDiferencial(formaPagamento);
            // Returning here also avoids dividing by a zero interval count below.
            if (intervalos.Count <= 0) return new List<PagamentoParcela>();
            foreach (var intervalo in intervalos)
            {
                // Each instalment gets an equal share of the net value plus the surcharge, rounded
                // to cents. For example, net 300 over 3 intervals at 2% gives 102.00 each.
                listaParcelas.Add(new PagamentoParcela
                {
                    CodigoCarteira = formaPagamento.CodigoCarteira,
                    CodigoLancamento = _lancamento.Codigo,
                    NumeroParcela = intervalo.Item,
                    CodigoPagamento = _pagamento.Codigo,
                    CodigoUsuarioAtualizou = _pagamento.CodigoUsuarioAtualizou,
                    CodigoUsuario = _pagamento.CodigoUsuarioAtualizou,
                    DataCadastro = DateTime.Now,
                    DataAtualizacao = DateTime.Now,
                    Valor = Math.Round(CalcularValorParcela(formaPagamento, valorPagamento / intervalos.Count), 2),
                    DataVencimento = ObterDataVencimento(intervalo.Dias)
                });
            }
            // Expected total is base plus fixed surcharges (only without a percentage), plus each
            // instalment's percentage surcharge recovered as value minus value*100/(pct+100) before
            // the taxes are added, plus differential taxes.
            // Example: 102.00 at 2% gives 2.00.
            var valorTotalParcelas = Math.Round(valorPagamento + (formaPagamento.PercentualAdicionalParcelas <= 0 && formaPagamento.ValorAdicionalParcelas > 0 ? formaPagamento.ValorAdicionalParcelas * intervalos.Count : 0) + listaParcelas.Sum(x => Math.Round(x.Valor - x.Valor * 100 / (formaPagamento.PercentualAdicionalParcelas + 100), 2)) + CalcularImpostosDiferencial(formaPagamento), 2);
            // The list is non-empty here because of the early return, and the differential taxes
            // go to the first instalment only.
            listaParcelas.FirstOrDefault().Valor += CalcularImpostosDiferencial(formaPagamento);
            // The rounding leftover also goes to the first instalment. For example, net 100 over 3
            // gives 33.33 × 3 = 99.99 against a total of 100.00, so the first instalment becomes
            // 33.34.
            if (listaParcelas.Count > 0 && listaParcelas.Sum(x => x.Valor) != valorTotalParcelas)
                listaParcelas.First().Valor += valorTotalParcelas - listaParcelas.Sum(x => x.Valor);
            return listaParcelas;
        }
    }
}
