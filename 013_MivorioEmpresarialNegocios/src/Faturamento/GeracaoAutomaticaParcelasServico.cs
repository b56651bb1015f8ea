/*
 * Splits a payment from a billing record into dated instalments and, for purchase entry notes,
 * stores them. Each constructor loads the client, configuration, base due date and payment form
 * into fields before any instalment is built, and due-date calculation depends on those fields.
 * GerarParcelas then runs a fixed pipeline: compute the down payment, emit the entry instalment,
 * divide what remains over the intervals, then correct the totals and the first instalment. The
 * interval list, entry amount and last due date are fields shared by these steps. So each step
 * depends on what the previous ones left behind.
 */
using Ninject;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Dominio;
using Mivorio.Empresarial.Dominio.Entidades;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Entities.Entidades;
using Mivorio.Empresarial.Entities.Excecoes;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.NotaFiscal;
using Mivorio.Empresarial.Entities.Faturamento.OrdemServico;
using Mivorio.Empresarial.Entities.Faturamento.OutrasNotas;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Entities.Impostos;
using Mivorio.Empresarial.Financeiro.Faturamento;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Servico;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Entidade = Mivorio.Empresarial.Entities.Entidades.Entidade;
using FormaPagamento = Mivorio.Empresarial.Entities.FormaPagamento;
using NotaFiscal = Mivorio.Empresarial.Entities.Faturamento.NotaFiscal.NotaFiscal;
using OrdemServico = Mivorio.Empresarial.Entities.Faturamento.OrdemServico.OrdemServico;
using Pedido = Mivorio.Empresarial.Entities.Pedido;

namespace Mivorio.Empresarial.Negocios.Faturamento
{
    /// <summary>
    /// Holds state for one payment of one billing record; instalments are appended to the list held
    /// by the instance.
    /// </summary>
    public class GeracaoAutomaticaParcelasServico
    {
        private IPagamento _pagamento;
        private FaturamentoRepositorio _repositorioFaturamento;
        /// <summary>
        /// Selects which configuration is loaded, how due dates are adjusted and whether parcels
        /// can be persisted.
        /// </summary>
        private OrigemPagamento _origemPagamento;
        private ILancamentoEntidade _lancamento;
        private IRepositorioBase _repositorioBase;
        private bool _validarPrimeiroDiaVencimento;
        protected Entidade _cliente;
        /// <summary>
        /// Anchor date for every due-date calculation; resolved once during initialisation.
        /// </summary>
        private DateTime? _dataBaseVencimento;
        private FormaPagamento _formaPagamento;
        private List<PagamentoParcela> _parcelas;
        /// <summary>
        /// The caller's interval list is stored here and mutated: the entry instalment removes its
        /// first element, so Count afterwards means the remaining regular instalments.
        /// </summary>
        private List<IntervaloFormaPagamento> _intervalosFormaPagamento;
        private FaturamentoConfiguracao _configuracaoFaturamento;
        /// <summary>
        /// Rounded down-payment amount, already converted from a percentage when the payment form
        /// requires it.
        /// </summary>
        private decimal _valorEntrada;
        /// <summary>
        /// Starts as default(DateTime); CriarParcela overwrites it, so each automatic instalment is
        /// dated from the previous one.
        /// </summary>
        private DateTime _dataUltimaParcela;
        /// <summary>
        /// Stays null for carnê origins; it is only read when withholding income tax from
        /// public-entity clients.
        /// </summary>
        private readonly Imposto _imposto;

        /// <summary>
        /// Looks up the billing record from the origin and the payment's record code, then
        /// initialises state from it.
        /// </summary>
        public GeracaoAutomaticaParcelasServico(OrigemPagamento origem, IPagamento pagamento, IRepositorioBase repositorioBase)
        {
            InicializarRepositorios(repositorioBase);
            // The repository must exist before this call, because initialisation queries it for
            // the client, configuration and payment form.
            InicializarObjetos(origem, pagamento, _repositorioFaturamento.ObterLancamento(origem, pagamento.CodigoLancamento));

            // The cast to ILancamento assumes every non-carnê record carries a company code.
            if (origem != OrigemPagamento.Carne)
                _imposto = _repositorioFaturamento.ObterConfiguacoesImpostoEmpresa((_lancamento as ILancamento).CodigoEmpresa);
        }

        /// <summary>
        /// Same as the other constructor but takes an already loaded billing record, skipping the
        /// lookup.
        /// </summary>
        public GeracaoAutomaticaParcelasServico(OrigemPagamento origem, IPagamento pagamento, IRepositorioBase repositorioBase, ILancamentoEntidade lancamento)
        {
            InicializarRepositorios(repositorioBase);
            InicializarObjetos(origem, pagamento, lancamento);

            if (origem != OrigemPagamento.Carne)
                _imposto = _repositorioFaturamento.ObterConfiguacoesImpostoEmpresa((_lancamento as ILancamento).CodigoEmpresa);
        }

        /// <summary>
        /// Orders and service orders are their own source for the delivery date; other records use
        /// the order or service order linked to a fiscal note, if any.
        /// </summary>
        public DateTime? ObterDataBaseVencimento()
        {
            ILancamentoEntidade lancamentoAuxiliar = (_origemPagamento == OrigemPagamento.Pedido || _origemPagamento == OrigemPagamento.OrdemServico) ? _lancamento : ObterLancamentoAuxiliar();

            // No linked order means the emission date is the anchor.
            if (lancamentoAuxiliar == null)
                return _lancamento?.DataEmissao;

            if (lancamentoAuxiliar is Pedido)
                return ObterDataBaseVencimentoEntrega<ConfiguracaoPedido>((Pedido)lancamentoAuxiliar);

            // Anything not a Pedido at this point is treated as a service order, so the cast
            // throws for other record types.
            return ObterDataBaseVencimentoEntrega<ConfiguracaoOrdemServico>((OrdemServico)lancamentoAuxiliar);
        }

        /// <summary>
        /// Uses the intervals registered for the payment's payment form.
        /// </summary>
        public List<PagamentoParcela> GerarParcelas(decimal valorEntrada = 0)
        {
            return GerarParcelas(_repositorioFaturamento.ObterIntervalosFormaPagamento(_pagamento.CodigoFormaPagamento), valorEntrada);
        }

        /// <summary>
        /// Accepts days separated by slashes; for example "30/60/90" yields items 1, 2, 3 with 30,
        /// 60 and 90 days.
        /// </summary>
        public List<PagamentoParcela> GerarParcelas(string intervalos, decimal valorEntrada = 0)
        {
            return GerarParcelas(GerarInterervalosPersonalizados(intervalos).ToList(), valorEntrada);
        }

        public List<PagamentoParcela> GerarParcelas(List<IntervaloFormaPagamento> intervalos, decimal valorEntrada = 0)
        {
            // With no intervals nothing is computed and the current list is returned unchanged.
            if (intervalos.Count <= 0)
                return _parcelas;

            _intervalosFormaPagamento = intervalos;
            // Order matters: the entry must exist before the base amount subtracts it, and the
            // correction step needs all instalments already in the list.
            CalcularValorEntrada(valorEntrada);
            GerarParcelaEntrada();
            GerarParcelasAutomaticamente(CalcularValorGerarParcelas());
            DeduzirValoresPrimeiraParcela();

            // Purchase entry notes replace the computed dates with plain day offsets from the base
            // date.
            if (_origemPagamento == OrigemPagamento.NotaCompraEntrada)
                AjustarDatasVencimentosNotaEntrada();

            return _parcelas;
        }

        /// <summary>
        /// Each date is computed from the base date alone, without chaining from a previous
        /// instalment.
        /// </summary>
        public List<DateTime> GerarDatasVencimento()
        {
            return _repositorioFaturamento.ObterIntervalosFormaPagamento(_pagamento.CodigoFormaPagamento).Select(x => ObterDataVencimento(x.Dias)).ToList();
        }

        /// <summary>
        /// Only purchase entry notes can be persisted; every other origin throws
        /// NotImplementedException.
        /// </summary>
        public void GravarParcelas(List<PagamentoParcela> parcelasNfe)
        {
            if (_origemPagamento == OrigemPagamento.NotaCompraEntrada)
            {
                var contexto = IoC.Kernel.Get<BancoContexto>();
                CriarParcelasNotaEntrada(parcelasNfe).ForEach(x => contexto.Inserir(x));
            }
            else
            {
                throw new NotImplementedException("Origem de pagamento não configurado para gravar parcelas.");
            }
        }

        /// <summary>
        /// ObterConfiguracoes must run before ObterDataBaseVencimento and any due-date call,
        /// because it sets the first-day validation flag those calls read.
        /// </summary>
        private void InicializarObjetos(OrigemPagamento origem, IPagamento pagamento, ILancamentoEntidade lancamento)
        {
            _pagamento = pagamento;
            _origemPagamento = origem;
            _lancamento = lancamento;
            _cliente = _repositorioFaturamento.BuscarEntidadeLancamento(_lancamento.CodigoEntidade);
            ObterConfiguracoes();
            _dataBaseVencimento = ObterDataBaseVencimento();
            _formaPagamento = _repositorioFaturamento.ObterFormaPagamento(_pagamento.CodigoFormaPagamento, _pagamento.TipoPagamento);
            _parcelas = new List<PagamentoParcela>();
        }
        private void InicializarRepositorios(IRepositorioBase repositorioBase)
        {
            var repo = repositorioBase;
            var repoFat = new FaturamentoRepositorio(repositorioBase);

            _repositorioBase = repo;
            _repositorioFaturamento = repoFat;
        }

        /// <summary>
        /// Pairs interval i with instalment i and sets the date to base plus that interval's days,
        /// e.g. base day 10 plus 30 days gives day 40 from the base.
        /// </summary>
        private void AjustarDatasVencimentosNotaEntrada()
        {
            for (var indiceParcela = 0; indiceParcela < _intervalosFormaPagamento.Count; indiceParcela++)
            {
                var dataParcela = _dataBaseVencimento.Value.AddDays(_intervalosFormaPagamento[indiceParcela].Dias);

                _parcelas[indiceParcela].DataVencimento = dataParcela;
            }
        }

        /// <summary>
        /// A percentage surcharge takes precedence over a fixed one, so both are never added. For
        /// example, base 500 with 2% becomes 510.00; base 500 with a fixed 5 becomes 505.
        /// </summary>
        private decimal CalcularValorParcela(FormaPagamento formaPagamento, decimal valorBase)
        {
            decimal valor = valorBase;

            if (formaPagamento.PercentualAdicionalParcelas > 0)
                valor += Math.Round((formaPagamento.PercentualAdicionalParcelas / 100) * valor, 2);
            else if (formaPagamento.ValorAdicionalParcelas > 0)
                valor += formaPagamento.ValorAdicionalParcelas;

            // The minimum is checked after the surcharge, so the surcharge can lift an instalment
            // above it.
            if (valor < formaPagamento.ValorMinimoParcela)
            {
                var mensagem = new StringBuilder();
                mensagem.AppendLine("EXISTEM PARCELAS ABAIXO DO MÍNIMO PERMITIDO!");
                mensagem.AppendLine("PARCELAS NÃO PODEM SER GERADAS!");
                mensagem.AppendLine($"Mínimo Permitido: {formaPagamento.ValorMinimoParcela:N2}");
                mensagem.AppendLine($"Valor Parcela: {valor:N2}");

                throw new ValorMinimoPermitidoParcelaExcecao(mensagem.ToString());
            }

            return valor;
        }

        /// <summary>
        /// Spreads the compound-interest amount evenly over the remaining intervals, rounded to
        /// cents; zero when the form has no compound rate.
        /// </summary>
        private decimal CalcularValorJuroCompostoParcela(FormaPagamento formaPagamento)
        {
            return formaPagamento.PercentualJuroComposto > 0 ? Math.Round(CalcularValorMontanteJuroComposto(formaPagamento) / _intervalosFormaPagamento.Count, 2) : decimal.Zero;
        }

        /// <summary>
        /// Computes payment × (1 + rate/100)^n with n equal to the current interval count, so it
        /// includes the principal. For example, 1000 at 1% over 3 intervals gives 1000 × 1.030301 =
        /// 1030.30.
        /// </summary>
        private decimal CalcularValorMontanteJuroComposto(FormaPagamento formaPagamento)
        {
            decimal valor = default;

            if (formaPagamento.PercentualJuroComposto > 0)
                valor = Math.Round(Convert.ToDecimal(_pagamento.Valor) * Convert.ToDecimal(Math.Pow(1 + Convert.ToDouble((formaPagamento.PercentualJuroComposto / 100)), _intervalosFormaPagamento.Count)),
                               2);

            return valor;
        }

        /// <summary>
        /// Delegates the actual calendar rules to CalculoDataVencimento; the optional previous date
        /// lets the calculation chain from the last instalment.
        /// </summary>
        private DateTime ObterDataVencimento(int diasIntervalo, DateTime? dataUltimaParcela = null)
        {
            var dados = new CalculoDataVencimentoOpcoes
            {
                CodigoFormaPagamento = _pagamento.CodigoFormaPagamento,
                DataBaseVencimento = _dataBaseVencimento.ToString(),
                CodigoCliente = _lancamento.CodigoEntidade,
                CodigoConvenio = RetornarCodigoConvenio(),
                ValidarPrimeiroDiaVencimentoFormaPagamento = _validarPrimeiroDiaVencimento
            };

            // A fiscal note's own best due day overrides the default only when it is a positive
            // number.
            if (_lancamento is NotaFiscal notaFiscal && notaFiscal.MelhorDiaVencimento is int diaVencimento && diaVencimento > 0)
                dados.MelhorDiaVencimentoPersonalizado = notaFiscal.MelhorDiaVencimento;

            return new CalculoDataVencimento(dados, _repositorioBase, dataUltimaParcela).CalcularProximaDataVencimento(diasIntervalo);
        }

        /// <summary>
        /// The date-validation flag comes from an origin-specific configuration, while
        /// _configuracaoFaturamento always comes from the general billing configuration.
        /// </summary>
        private void ObterConfiguracoes()
        {
            IConfiguracaoFaturamento configuracao = null;

            if (_origemPagamento == OrigemPagamento.Orcamento)
            {
                configuracao = _repositorioFaturamento.ObterConfiguracoesOrcamento((_lancamento as ILancamento).CodigoEmpresa, (_lancamento as ILancamento).CodigoFilial);
            }
            else if (_origemPagamento == OrigemPagamento.NotaCompraEntrada)
            {
                configuracao = _repositorioFaturamento.ObterConfiguracoesEntrada((_lancamento as ILancamento).CodigoEmpresa, (_lancamento as ILancamento).CodigoFilial) as IConfiguracaoFaturamento;
            }
            else if (_origemPagamento == OrigemPagamento.Pedido)
            {
                configuracao = _repositorioFaturamento.ObterConfiguracoesPedido((_lancamento as ILancamento).CodigoEmpresa, (_lancamento as ILancamento).CodigoFilial);
            }
            else if (_origemPagamento != OrigemPagamento.Carne)
            {
                configuracao = _repositorioFaturamento.ObterConfiguracao((_lancamento as ILancamento).CodigoEmpresa, (_lancamento as ILancamento).CodigoFilial);
            }

            _validarPrimeiroDiaVencimento = configuracao?.ValidarMelhorDiaFormaPagamento ?? true;

            // Records that are not ILancamento leave _configuracaoFaturamento null, which disables
            // the carteira override and the financial discount.
            if (_lancamento is ILancamento)
            {
                var _repositorio = new FaturamentoRepositorio(_repositorioBase);
                _configuracaoFaturamento = _repositorio.ObterConfiguracao((_lancamento as ILancamento).CodigoEmpresa, (_lancamento as ILancamento).CodigoFilial);
            }
        }

        /// <summary>
        /// Returns null unless the record is a fiscal note linked to an order or a service order;
        /// the order link wins when both are present.
        /// </summary>
        private ILancamentoEntidade ObterLancamentoAuxiliar()
        {
            if (!(_lancamento is NotaFiscal) || (!(_lancamento as NotaFiscal).CodigoPedido.HasValue && !(_lancamento as NotaFiscal).CodigoOrdemServico.HasValue))
                return null;

            if ((_lancamento as NotaFiscal).CodigoPedido.HasValue)
                return _repositorioFaturamento.ObterLancamento<Pedido>((_lancamento as NotaFiscal).CodigoPedido.Value);

            return _repositorioFaturamento.ObterLancamento<OrdemServico>((_lancamento as NotaFiscal).CodigoOrdemServico.Value);
        }

        /// <summary>
        /// Uses the delivery date only when the delivery configuration enables it and the record
        /// has one; otherwise it uses the emission date.
        /// </summary>
        private DateTime ObterDataBaseVencimentoEntrega<T>(ILancamentoEntrega lancamentoEntrega) where T : IConfiguracaoEntrega
        {
            var configuracaoEntrega = _repositorioFaturamento.ObterConfiguracoesEntrega<T>(lancamentoEntrega.CodigoEmpresa, lancamentoEntrega.CodigoFilial);
            return configuracaoEntrega.GerarParcelasDataEntrega && lancamentoEntrega.DataEntrega.HasValue ? lancamentoEntrega.DataEntrega.Value : (DateTime)_lancamento.DataEmissao;
        }

        /// <summary>
        /// Only fiscal notes and other notes have tax discounts; the amount is computed by
        /// FinanceiroLancamentoFiscal for the payment value.
        /// </summary>
        private decimal CalcularValorDescontosImpostos(IPagamento pagamento, FormaPagamento formaPagamento)
        {
            if (_lancamento == null || (!(_lancamento is NotaFiscal) && !(_lancamento is OutrasNotas)))
                return decimal.Zero;

            return new FinanceiroLancamentoFiscal(_repositorioBase, _origemPagamento, _lancamento.Codigo).CalcularValorDescontosImpostos(pagamento.Valor, formaPagamento);
        }

        private decimal RetornarFreteLancamento() =>
            !(_lancamento is ILancamentoCompleto) ? decimal.Zero : ((ILancamentoCompleto)_lancamento).ValorFrete;

        private decimal RetornarImpostoSenarLancamento() =>
            !(_lancamento is OutrasNotas) ? decimal.Zero : ((OutrasNotas)_lancamento).ValorSenar;

        private decimal RetornarImpostoIpiLancamento() =>
            !(_lancamento is ILancamentoImpostosCompleto) ? decimal.Zero : ((ILancamentoImpostosCompleto)_lancamento).ValorIpi;

        private decimal RetornarImpostoFunruralLancamento() =>
            !(_lancamento is OutrasNotas) ? decimal.Zero : ((OutrasNotas)_lancamento).ValorFunrural;

        private decimal RetornarImpostoIcmsSubstituicaoLancamento() =>
            !(_lancamento is ILancamentoImpostosCompleto) ? decimal.Zero : ((ILancamentoImpostosCompleto)_lancamento).ValorIcmsSubstituicao;

        /// <summary>
        /// Fiscal notes read the value from the repository by origin and code; other records read
        /// it from their own property.
        /// </summary>
        private decimal RetornarImpostoFcpSubstituicao()
        {
            if (_lancamento is NotaFiscal || _lancamento is OutrasNotas)
                return _repositorioFaturamento.ObterValorFcpSubstituicaoLancamentoFiscal(_origemPagamento, _lancamento.Codigo);
            if (_lancamento is ILancamentoImpostosCompleto)
                return ((ILancamentoImpostosCompleto)_lancamento).ValorFcpSubstituicao;
            return decimal.Zero;
        }

        /// <summary>
        /// Only fiscal notes look up a covenant; a missing one becomes 0.
        /// </summary>
        private int RetornarCodigoConvenio()
        {
            return (_lancamento is NotaFiscal) ? _repositorioFaturamento.ObterCodigoConvenio(_origemPagamento, _lancamento.Codigo).GetValueOrDefault() : 0;
        }

        /// <summary>
        /// Adds the charges flagged for the first instalment, subtracts Senar and Funrural, then
        /// scales by this payment's share of the record. For example, a payment of 500 on a record
        /// of 1000 with 100 of ICMS ST gives 50.
        /// </summary>
        private decimal CalcularImpostosDiferencial()
        {
            decimal valor = default;

            if (_formaPagamento.CalcularIcmsSubstPrimeiraParcela)
                valor += RetornarImpostoIcmsSubstituicaoLancamento();

            if (_formaPagamento.CalcularFCPSTPrimeiraParcela)
                valor += RetornarImpostoFcpSubstituicao();

            if (_formaPagamento.CalcularIpiPrimeiraParcela)
                valor += RetornarImpostoIpiLancamento();

            if (_formaPagamento.CalcularFretePrimeiraParcela)
                valor += RetornarFreteLancamento();

            valor -= RetornarImpostoSenarLancamento();
            valor -= RetornarImpostoFunruralLancamento();

            // A zero record value yields zero and avoids dividing by zero.
            return _lancamento.Valor != decimal.Zero ? _pagamento.Valor / _lancamento.Valor * valor : decimal.Zero;
        }

        /// <summary>
        /// Records the due date so the next automatic instalment is dated from this one.
        /// </summary>
        private PagamentoParcela CriarParcela(int numeroParcela, DateTime dataVencimento, decimal valor, decimal valorJuros = 0)
        {
            _dataUltimaParcela = dataVencimento;

            return new PagamentoParcela
            {
                CodigoCarteira = BuscarCodigoCarteira(),
                CodigoLancamento = _lancamento.Codigo,
                NumeroParcela = numeroParcela,
                CodigoPagamento = _pagamento.Codigo,
                CodigoUsuarioAtualizou = _pagamento.CodigoUsuarioAtualizou,
                CodigoUsuario = _pagamento.CodigoUsuarioAtualizou,
                DataCadastro = DateTime.Now,
                DataAtualizacao = DateTime.Now,
                Valor = valor,
                ValorJurosCompostos = valorJuros,
                DataVencimento = dataVencimento
            };
        }

        /// <summary>
        /// The payment form's carteira is used only when the general configuration enables it and
        /// the form defines one; otherwise the record's carteira is used.
        /// </summary>
        private int? BuscarCodigoCarteira()
        {
            return _configuracaoFaturamento?.UtilizarCarteiraFormaPagamento == true && _formaPagamento.CodigoCarteira.HasValue ? _formaPagamento.CodigoCarteira : (_lancamento as ILancamentoCarteira).CodigoCarteira;
        }

        private void CalcularValorEntrada(decimal valorEntrada)
        {
            // For example, payment 1000 with entry 10 gives 100.00 in percentage mode, or 10.00
            // otherwise.
            _valorEntrada = Math.Round(_formaPagamento.InformarValorEntradaEmPercentual ? _pagamento.Valor * (valorEntrada / 100) : valorEntrada, 2);
        }

        private void GerarParcelaEntrada()
        {
            // The entry always becomes instalment 1 on the first interval's date. That interval is
            // then removed, so the remaining intervals keep their original item numbers 2, 3 and
            // so on.
            if (_valorEntrada > decimal.Zero)
            {
                _parcelas.Add(CriarParcela(1, ObterDataVencimento(_intervalosFormaPagamento.First().Dias), _valorEntrada, decimal.Zero));
                _intervalosFormaPagamento.Remove(_intervalosFormaPagamento.First());
            }
        }

        /// <summary>
        /// Divides the amount evenly, except for public entities whose form withholds on the first
        /// instalment. Then the total is grossed up by the IRRF rate and the whole retention is
        /// taken from item 1. For example, 900 at 10% becomes 1000; with 2 intervals item 1 gets
        /// 400 and item 2 gets 500.
        /// </summary>
        private decimal DescontarValorIRRFParcela(decimal totalDescontadoIRRF, int nParcela)
        {
            if (_cliente.EntidadePublica.Equals(TipoEntidadePublica.EntidadePublica) && _formaPagamento.DescontarRetencaoPrimeiraParcela)
            {
                var valorTotalNotaSomadoIRRF = totalDescontadoIRRF / ((1 - _imposto.PercentualIRRFNotaFiscal / 100));

                var parcela = valorTotalNotaSomadoIRRF / _intervalosFormaPagamento.Count;

                return nParcela.Equals(1) ? parcela - (valorTotalNotaSomadoIRRF - totalDescontadoIRRF) : parcela;
            }

            return totalDescontadoIRRF / _intervalosFormaPagamento.Count;
        }

        private void GerarParcelasAutomaticamente(decimal valor)
        {
            // The instalment number is the interval's Item, and each value is split, surcharged,
            // checked against the minimum and rounded to cents.
            _intervalosFormaPagamento.ForEach(x =>
                _parcelas.Add(
                    CriarParcela(
                        x.Item,
                        ObterDataVencimento(x.Dias, _dataUltimaParcela),
                        Math.Round(CalcularValorParcela(_formaPagamento, DescontarValorIRRFParcela(valor, x.Item)), 2),
                        CalcularValorJuroCompostoParcela(_formaPagamento))));
        }

        /// <summary>
        /// The part still to be split: payment minus tax discounts, first-instalment charges, entry
        /// and financial discount.
        /// </summary>
        private decimal CalcularValorGerarParcelas() =>
            _pagamento.Valor - CalcularValorDescontosImpostos(_pagamento, _formaPagamento) - CalcularImpostosDiferencial() - _valorEntrada - CalcularDescontoFinanceiro();


        /// <summary>
        /// Deducted only for fiscal notes when the general configuration enables it, e.g. payment
        /// 1000 with 2% gives 20.
        /// </summary>
        private decimal CalcularDescontoFinanceiro()
        {
            if (_configuracaoFaturamento == null)
                return decimal.Zero;

            if (_lancamento is NotaFiscal && _configuracaoFaturamento.DeduzirPercentualDescontoFinanceiro)
                return _pagamento.Valor * ((_lancamento as NotaFiscal).PercentualDescontoFinanceiro / 100);

            return decimal.Zero;
        }

        /// <summary>
        /// Rebuilds the expected total: base, entry, fixed surcharges for each remaining interval,
        /// the first-instalment charges, and each instalment's percentage surcharge. That surcharge
        /// is extracted as Valor − Valor×100/(pct+100); for example, 510 at 2% gives 10.
        /// </summary>
        private decimal CalcularValorTotalParcelar()
        {
            return Math.Round(CalcularValorGerarParcelas() + _valorEntrada + (_formaPagamento.ValorAdicionalParcelas * _intervalosFormaPagamento.Count)
                + _parcelas.Sum(x => Math.Round(x.Valor - ((x.Valor * 100) / (_formaPagamento.PercentualAdicionalParcelas + 100)), 2)) + CalcularImpostosDiferencial(), 2);
        }

        /// <summary>
        /// The first-instalment charges removed from the base are added back to the first
        /// instalment in the list, which is the entry when one exists.
        /// </summary>
        private void DeduzirValoresPrimeiraParcela()
        {
            _parcelas.FirstOrDefault().Valor += CalcularImpostosDiferencial();

            // Rounding residue goes to the first regular instalment. For example, 1000 over 3
            // gives 333.33 each, sum 999.99, so that instalment becomes 333.34.
            if (_parcelas.Count > 0 && _parcelas.Sum(x => x.Valor) != CalcularValorTotalParcelar())
                _parcelas.Skip(_valorEntrada > decimal.Zero ? 1 : 0).First().Valor += CalcularValorTotalParcelar() - _parcelas.Sum(x => x.Valor);

            // Compound-interest shares are corrected the same way, so they sum to the full amount
            // from CalcularValorMontanteJuroComposto.
            if (_parcelas.Count > 0 && _parcelas.Sum(x => x.ValorJurosCompostos) != CalcularValorMontanteJuroComposto(_formaPagamento))
                _parcelas.Skip(_valorEntrada > decimal.Zero ? 1 : 0).First().ValorJurosCompostos += CalcularValorMontanteJuroComposto(_formaPagamento) - _parcelas.Sum(x => x.ValorJurosCompostos);
        }

        /// <summary>
        /// Lazily yields one interval for each slash-separated part, numbering from 1; each part
        /// must parse as an integer or Convert.ToInt32 throws.
        /// </summary>
        private IEnumerable<IntervaloFormaPagamento> GerarInterervalosPersonalizados(string intervalos)
        {
            int item = 1;

            foreach (var dias in intervalos.Split('/'))
            {
                yield return new IntervaloFormaPagamento { CodigoFormaPagamento = _pagamento.CodigoFormaPagamento, Item = item, Dias = Convert.ToInt32(dias) };
                item++;
            }
        }

        /// <summary>
        /// Maps each instalment to a purchase-note instalment; the record code becomes the row's
        /// Codigo and the boleto acceptance date starts empty.
        /// </summary>
        private List<NotaCompraParcela> CriarParcelasNotaEntrada(List<PagamentoParcela> parcelasNfe)
        {
            List<NotaCompraParcela> lista = new List<NotaCompraParcela>();

            parcelasNfe.ForEach(x =>
            {
                var parcela = new NotaCompraParcela
                {
                    Codigo = x.CodigoLancamento,
                    CodigoUsuario = x.CodigoUsuario,
                    CodigoUsuarioAtualizou = x.CodigoUsuarioAtualizou,
                    DataAtualizacao = x.DataAtualizacao,
                    DataCadastro = x.DataCadastro,
                    DataVencimento = x.DataVencimento,
                    NumeroParcela = x.NumeroParcela,
                    ValorParcela = x.Valor,
                    DataAceiteBoleto = null
                };

                lista.Add(parcela);
            });

            return lista;
        }
    }
}
