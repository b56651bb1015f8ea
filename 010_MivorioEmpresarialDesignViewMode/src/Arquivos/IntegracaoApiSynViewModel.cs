/*
 * A WPF screen, built on Caliburn.Micro, from which a user picks a company, a branch, a date
 * range, document filters and a set of checkboxes, then sends fiscal, financial, inventory and
 * accounting data to the Syn integration services one day at a time. Every bound property writes
 * either into one shared FiltrosIntegracao instance or into a private flag. Integrar walks each
 * day in the range and rewrites the day window on that shared filter. It then calls every service
 * whose flag is on, and collects one LogIntegracao per call. After the last day it calls a single
 * log merge, and it reports any exception as an error toast.
 */
using Caliburn.Micro;
using Ninject;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.Design.ViewModels.Arquivos.Enum;
using Mivorio.Empresarial.Entities.Contabilidade.Enumeradores;
using Mivorio.Empresarial.Entities.Financeiro.Enumeradores;
using Mivorio.Empresarial.IntegracaoSyn;
using Mivorio.Empresarial.IntegracaoSyn.Entidades;
using Mivorio.Empresarial.IntegracaoSyn.Servicos;
using Mivorio.Empresarial.Negocios;
using Mivorio.Empresarial.Repositorio.FilialRepositorio;
using Mivorio.IntegracaoSyn.Entidades;
using Mivorio.IntegracaoSyn.Integracoes;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using ToastNotifications.Messages;

namespace Mivorio.Empresarial.Design.ViewModels.Arquivos
{
    /// <summary>
    /// Holds the integration screen's state: the filters, the checkbox flags and the log list. It
    /// runs the chosen integrations synchronously, so Integrar returns only after the whole date
    /// range is done or an exception stops it.
    /// </summary>
    public class IntegracaoApiSynViewModel : Screen
    {
        /// <summary>
        /// A single filter object, created once and shared. Text and checkbox properties write into
        /// it, DefinirFiltrosData overwrites its date window on each day, and every service
        /// receives this same instance, so each service sees whatever values it holds at the moment
        /// of the call.
        /// </summary>
        private readonly FiltrosIntegracao _filtros = new FiltrosIntegracao();
        /// <summary>
        /// Loaded once in the constructor for the branch passed there. Changing CodigoFilial later
        /// does not reload it, so services get the new branch code but these original data.
        /// </summary>
        private readonly DadosErp _dadosErp;
        /// <summary>
        /// Hold the user's whole range. These are kept apart from the per-day dates that are
        /// written into _filtros on each loop pass.
        /// </summary>
        private DateTime _dataInicial , _dataFinal;
        /// <summary>
        /// One entry is added per service call per day, so a three-day run with two services
        /// checked yields six entries. The receivable write-offs option adds two entries per day.
        /// </summary>
        private BindableCollection<LogIntegracao> _logsIntegracao = new BindableCollection<LogIntegracao>();
        /// <summary>
        /// Resolved from the Ninject kernel in the constructor. Every service built by this screen
        /// is handed this same context.
        /// </summary>
        private readonly BancoContexto _contexto;
        /// <summary>
        /// Backing fields for the checkboxes. RealizarIntegracoes reads these fields, not the
        /// properties, to decide which services run.
        /// </summary>
        private bool _integraNotasEntrada,
                     _integraNotasSaida,
                     _integraOutrasNotasSaidas,
                     _integraOutrasNotasEntrada,
                     _integraCte,
                     _integracaoPDV,
                     _integracaoDuplicataApagar,
                     _integracaoDuplicataAreceber,
                     _integracaoInventario,
                     _integrarCTBPessoaContaContabilCliente,
                     _integrarCTBPessoaContaContabilFornecedor,
                     _integrarCTBNotaFiscalSaida,
                     _integrarCTBNotaFiscalEntrada,
                     _integrarCTBOutrasNotas,
                     _integrarCTBContasAreceber,
                     _integrarCTBContasAreceberBaixas,
                     _integrarCTBContasApagar,
                     _integrarCTBContasApagarBaixas,
                     _integrarCTBLancamentosDiarios,
                     _integrarCTBTransferenciaEntreContasCorrentes,
                     _integrarCTBRequisicaoContabilizacao,
                     _integrarCTBMovimentacaoChequesRecebidos,
                     _integrarCTBConhecimentoTransporte,
                     _integrarCTBOrdemProducao;

        /// <summary>
        /// Checkbox captions. Each one is also passed to its service's Integrar call, and in most
        /// cases into the identifier tuple, so changing a caption also changes what the service
        /// receives.
        /// </summary>
        public string txtIntegraNotasEntrada => "Notas de Entrada - Compras";
        public string txtIntegraOutrasNotasEntrada => "Notas de Entrada - Outras";
        public string txtIntegraNotasSaida => "Notas de Saída - Vendas";
        public string txtIntegraOutrasNotasSaida => "Notas de Saída - Outras";
        public string txtIntegraCTE => "Saídas - Conhecimento de Frete";
        public string txtIntegrarPdv => "PDV";
        public string txtIntegrarDuplicataApagar => "Duplicatas - Baixas - Entradas";
        public string txtIntegrarDuplicataAreceber => "Duplicatas - Baixas - Saídas";
        public string txtIntegraInventario => "Inventário";
        public string txtIntegrarCTBPessoaContaContabilCliente => "Pessoa Conta Contábil - Cliente";
        public string txtIntegrarCTBPessoaContaContabilFornecedor => "Pessoa Conta Contábil - Fornecedor";
        public string txtIntegrarCTBNotaFiscalSaida => "Nota Fiscal de Venda";
        public string txtIntegrarCTBNotaFiscalEntrada => "Nota Fiscal de Entrada";
        public string txtIntegrarCTBOutrasNotas => "Outras Notas";
        public string txtIntegrarCTBContasAreceber => "Contas a Receber";
        public string txtIntegrarCTBContasAreceberBaixas => "Contas a receber - Baixas";
        public string txtIntegrarCTBContasApagar => "Contas a Pagar";
        public string txtIntegrarCTBContasApagarBaixas => "Contas a Pagar - Baixas";
        public string txtIntegrarCTBLancamentosDiarios => "Lançamentos Diários";
        public string txtIntegrarCTBTransferenciaEntreContasCorrentes => "Transf. Entre Contas Correntes";
        public string txtIntegrarCTBRequisicaoContabilizacao => "Requisição Contabilização";
        public string txtIntegrarCTBMovimentacaoChequesRecebidos => "Movimentação Cheques Recebidos";
        public string txtIntegrarCTBConhecimentoTransporte => "Conhecimento de Transporte";
        public string txtIntegrarCTBOrdemProducao => "Ordem de Produção";

        /// <summary>
        /// The methods below add to and clear the backing field directly rather than replacing it,
        /// so the view refreshes through the collection's own change events. This setter notifies
        /// only when the whole collection is swapped.
        /// </summary>
        public BindableCollection<LogIntegracao> LogsIntegracao
        {
            get => _logsIntegracao;
            set
            {
                _logsIntegracao = value;
                NotifyOfPropertyChange(() => LogsIntegracao);
            }
        }

        /// <summary>
        /// Displayed as text. A stored 0 shows as an empty box, and typed text keeps only its
        /// digits, so "01a2" is stored as 12.
        /// </summary>
        public string CodigoEmpresa
        {
            get => TratarZeroDefault(_filtros.CodigoEmpresa); set
            {
                _filtros.CodigoEmpresa = ConverterParaInteiro(value);
                NotifyOfPropertyChange(() => CodigoEmpresa);
            }
        }

        public string CodigoFilial
        {
            get => TratarZeroDefault(_filtros.CodigoFilial);
            set
            {
                _filtros.CodigoFilial = ConverterParaInteiro(value);
                NotifyOfPropertyChange(() => CodigoFilial);
            }
        }

        /// <summary>
        /// Start of the range that ProcessarIntegracoesPorData walks day by day.
        /// </summary>
        public DateTime DataEmissaoInicial
        {
            get => _dataInicial;
            set
            {
                // The new value is clamped so it never goes past the current final date. With a
                // final date of the 10th, setting the 12th stores the 10th.
                _dataInicial = ValidarDataInicial(value);
                NotifyOfPropertyChange(() => DataEmissaoInicial);
            }
        }

        /// <summary>
        /// End of the range, inclusive of its own day when its time of day is not earlier than the
        /// start's.
        /// </summary>
        public DateTime DataEmissaoFinal
        {
            get => _dataFinal;
            set
            {
                // The new value is clamped so it never falls before the initial date. Because the
                // constructor makes both dates equal, moving the range later requires setting the
                // final date first, or the initial date will snap back.
                _dataFinal = ValidarDataFinal(value);
                NotifyOfPropertyChange(() => DataEmissaoFinal);
            }
        }

        /// <summary>
        /// The filter field is nullable. A null or zero value displays as blank, and any typed
        /// value, including an empty one, is stored as a number, so after an edit the field is
        /// never null again.
        /// </summary>
        public string NumeroDocumentoInicial
        {
            get => TratarZeroDefault(_filtros.NumeroDocumentoInicial.GetValueOrDefault());
            set
            {
                _filtros.NumeroDocumentoInicial = ConverterParaInteiro(value);
                NotifyOfPropertyChange(() => NumeroDocumentoInicial);
            }
        }

        public string NumeroDocumentoFinal
        {
            get => TratarZeroDefault(_filtros.NumeroDocumentoFinal.GetValueOrDefault());
            set
            {
                _filtros.NumeroDocumentoFinal = ConverterParaInteiro(value);
                NotifyOfPropertyChange(() => NumeroDocumentoFinal);
            }
        }

        /// <summary>
        /// Stored exactly as typed, with no digit filtering, unlike the numeric fields.
        /// </summary>
        public string SerieNotaFiscal
        {
            get => _filtros.CodigoSerieNota;
            set
            {
                _filtros.CodigoSerieNota = value;
                NotifyOfPropertyChange(() => SerieNotaFiscal);
            }
        }

        /// <summary>
        /// Written into the shared filter, so every service called in the run receives the same
        /// choice.
        /// </summary>
        public bool ReintegrarLancamentos
        {
            get => _filtros.ReintegrarLancamentos;
            set
            {
                _filtros.ReintegrarLancamentos = value;
                NotifyOfPropertyChange(() => ReintegrarLancamentos);
            }
        }

        /// <summary>
        /// Each flag property only stores its value and raises a change notification. None of them
        /// triggers any work until Integrar runs.
        /// </summary>
        public bool IntegraNotasEntrada
        {
            get => _integraNotasEntrada;
            set
            {
                _integraNotasEntrada = value;
                NotifyOfPropertyChange(() => IntegraNotasEntrada);
            }
        }

        public bool IntegraNotasSaida
        {
            get => _integraNotasSaida;
            set
            {
                _integraNotasSaida = value;
                NotifyOfPropertyChange(() => IntegraNotasSaida);
            }
        }

        public bool IntegraOutrasNotasSaida
        {
            get => _integraOutrasNotasSaidas;
            set
            {
                _integraOutrasNotasSaidas = value;
                NotifyOfPropertyChange(() => IntegraOutrasNotasSaida);
            }
        }

        public bool IntegraOutrasNotasEntrada
        {
            get => _integraOutrasNotasEntrada;
            set
            {
                _integraOutrasNotasEntrada = value;
                NotifyOfPropertyChange(() => IntegraOutrasNotasEntrada);
            }
        }

        public bool IntegraCTE
        {
            get => _integraCte;
            set
            {
                _integraCte = value;
                NotifyOfPropertyChange(() => IntegraCTE);
            }
        }

        public bool IntegrarPdv
        {
            get => _integracaoPDV;
            set
            {
                _integracaoPDV = value;
                NotifyOfPropertyChange(() => IntegrarPdv);
            }
        }

        public bool IntegrarDuplicataApagar
        {
            get => _integracaoDuplicataApagar;
            set
            {
                _integracaoDuplicataApagar = value;
                NotifyOfPropertyChange(() => IntegrarDuplicataApagar);
            }
        }

        public bool IntegrarDuplicataAreceber
        {
            get => _integracaoDuplicataAreceber;
            set
            {
                _integracaoDuplicataAreceber = value;
                NotifyOfPropertyChange(() => IntegrarDuplicataAreceber);
            }
        }

        public bool IntegraInventario
        {
            get => _integracaoInventario;
            set
            {
                _integracaoInventario = value;
                NotifyOfPropertyChange(() => IntegraInventario);
            }
        }

        public bool IntegrarCTBPessoaContaContabilCliente
        {
            get => _integrarCTBPessoaContaContabilCliente;
            set
            {
                _integrarCTBPessoaContaContabilCliente = value;
                NotifyOfPropertyChange(() => IntegrarCTBPessoaContaContabilCliente);
            }
        }

        public bool IntegrarCTBPessoaContaContabilFornecedor
        {
            get => _integrarCTBPessoaContaContabilFornecedor;
            set
            {
                _integrarCTBPessoaContaContabilFornecedor = value;
                NotifyOfPropertyChange(() => IntegrarCTBPessoaContaContabilFornecedor);
            }
        }

        public bool IntegrarCTBNotaFiscalSaida
        {
            get => _integrarCTBNotaFiscalSaida;
            set
            {
                _integrarCTBNotaFiscalSaida = value;
                NotifyOfPropertyChange(() => IntegrarCTBNotaFiscalSaida);
            }
        }

        public bool IntegrarCTBNotaFiscalEntrada
        {
            get => _integrarCTBNotaFiscalEntrada;
            set
            {
                _integrarCTBNotaFiscalEntrada = value;
                NotifyOfPropertyChange(() => IntegrarCTBNotaFiscalEntrada);
            }
        }

        public bool IntegrarCTBOutrasNotas
        {
            get => _integrarCTBOutrasNotas;
            set
            {
                _integrarCTBOutrasNotas = value;
                NotifyOfPropertyChange(() => IntegrarCTBOutrasNotas);
            }
        }

        public bool IntegrarCTBContasAreceber
        {
            get => _integrarCTBContasAreceber;
            set
            {
                _integrarCTBContasAreceber = value;
                NotifyOfPropertyChange(() => IntegrarCTBContasAreceber);
            }
        }

        public bool IntegrarCTBContasAreceberBaixas
        {
            get => _integrarCTBContasAreceberBaixas;
            set
            {
                _integrarCTBContasAreceberBaixas = value;
                NotifyOfPropertyChange(() => IntegrarCTBContasAreceberBaixas);
            }
        }

        public bool IntegrarCTBContasApagar
        {
            get => _integrarCTBContasApagar;
            set
            {
                _integrarCTBContasApagar = value;
                NotifyOfPropertyChange(() => IntegrarCTBContasApagar);
            }
        }

        public bool IntegrarCTBContasApagarBaixas
        {
            get => _integrarCTBContasApagarBaixas;
            set
            {
                _integrarCTBContasApagarBaixas = value;
                NotifyOfPropertyChange(() => IntegrarCTBContasApagarBaixas);
            }
        }

        public bool IntegrarCTBLancamentosDiarios
        {
            get => _integrarCTBLancamentosDiarios;
            set
            {
                _integrarCTBLancamentosDiarios = value;
                NotifyOfPropertyChange(() => IntegrarCTBLancamentosDiarios);
            }
        }

        public bool IntegrarCTBTransferenciaEntreContasCorrentes
        {
            get => _integrarCTBTransferenciaEntreContasCorrentes;
            set
            {
                _integrarCTBTransferenciaEntreContasCorrentes = value;
                NotifyOfPropertyChange(() => IntegrarCTBTransferenciaEntreContasCorrentes);
            }
        }

        public bool IntegrarCTBRequisicaoContabilizacao
        {
            get => _integrarCTBRequisicaoContabilizacao;
            set
            {
                _integrarCTBRequisicaoContabilizacao = value;
                NotifyOfPropertyChange(() => IntegrarCTBRequisicaoContabilizacao);
            }
        }

        public bool IntegrarCTBMovimentacaoChequesRecebidos
        {
            get => _integrarCTBMovimentacaoChequesRecebidos;
            set
            {
                _integrarCTBMovimentacaoChequesRecebidos = value;
                NotifyOfPropertyChange(() => IntegrarCTBMovimentacaoChequesRecebidos);
            }
        }

        public bool IntegrarCTBConhecimentoTransporte
        {
            get => _integrarCTBConhecimentoTransporte;
            set
            {
                _integrarCTBConhecimentoTransporte = value;
                NotifyOfPropertyChange(() => IntegrarCTBConhecimentoTransporte);
            }
        }

        public bool IntegrarCTBOrdemProducao
        {
            get => _integrarCTBOrdemProducao;
            set
            {
                _integrarCTBOrdemProducao = value;
                NotifyOfPropertyChange(() => IntegrarCTBOrdemProducao);
            }
        }

        /// <summary>
        /// Starting values are written straight into the fields, which skips the validation
        /// setters. The range therefore begins as the single day given by dataInicial.
        /// </summary>
        public IntegracaoApiSynViewModel(int codigoEmpresa, int codigoFilial, DateTime dataInicial)
        {
            _filtros.CodigoEmpresa = codigoEmpresa;
            _filtros.CodigoFilial = codigoFilial;
            _dataInicial = dataInicial;
            _dataFinal = dataInicial;
            // Uses the branch code passed here, not any later value of CodigoFilial.
            _dadosErp = new FilialRepositorio().RetornarDadosErp(codigoFilial);
            _contexto = Mivorio.Empresarial.Negocios.IoC.Kernel.Get<BancoContexto>();
        }

        /// <summary>
        /// The entry point for a run. Any exception from any day or service ends the whole run at
        /// that point and is shown as a toast. Logs added before the failure stay in the list, the
        /// remaining days and services are skipped, and the log merge does not happen.
        /// </summary>
        public void Integrar()
        {
            try
            {
                // Clears entries from the previous run so the list shows only this run.
                _logsIntegracao.Clear();
                ProcessarIntegracoesPorData();
            }
            catch (Exception ex)
            {
                NotificarErro(ex);
            }
        }

        /// <summary>
        /// Runs every checked integration for each calendar day from the initial date onward, then
        /// merges the logs once at the end.
        /// </summary>
        private void ProcessarIntegracoesPorData()
        {
            // The result is fractional when the two times of day differ. With a start of the 1st
            // at 00:00 and an end of the 3rd at 00:00 it is 2.0, and the loop runs for offsets 0,
            // 1 and 2, which is three days.
            double diasParaProcessar = (_dataFinal - _dataInicial).TotalDays;
            // The comparison is against the double. An end of the 3rd at 12:00 gives 2.5 and still
            // three passes. A start of the 1st at 10:00 with an end of the 3rd at 09:00 gives
            // about 1.96, so the 3rd is not processed.
            for (var item = 0; item <= diasParaProcessar; item++)
            {
                DefinirFiltrosData(item);
                RealizarIntegracoes();
            }

            // Called only once, after all days have finished, and only when no exception occurred.
            MergeArquivosLogsSyn.Merge("IntegracaoSyn.txt", @"C:\nMivorioEmp\Syn");
        }

        /// <summary>
        /// Moves the shared filter's window to the chosen day. Services read this window, so it
        /// must be set before RealizarIntegracoes runs.
        /// </summary>
        private void DefinirFiltrosData(int dia)
        {
            DateTime diaDaIntegracao = _dataInicial.AddDays(dia);
            _filtros.DataEmissaoInicial = diaDaIntegracao;
            // The window ends at the same time of day on the following day. For offset 1 from the
            // 1st at 00:00, it runs from the 2nd at 00:00 to the 3rd at 00:00.
            _filtros.DataEmissaoFinal = diaDaIntegracao.AddDays(1);
        }

        /// <summary>
        /// Runs each enabled service once for the current day in a fixed order: fiscal documents
        /// first, then payables and receivables, inventory, account registration and finally the
        /// accounting entries. Each call finishes and logs before the next one starts.
        /// </summary>
        private void RealizarIntegracoes()
        {
            if (_integraNotasEntrada)
                IntegrarNotaEntrada();

            if (_integraOutrasNotasEntrada)
                IntegrarOutrasNotasEntrada();

            if (_integraNotasSaida)
                IntegrarNotaSaida();

            if (_integraOutrasNotasSaidas)
                IntegrarOutrasNotasSaida();

            if (_integraCte)
                IntegrarCte();

            if (_integracaoPDV)
                IntegrarPDV();

            if (_integracaoDuplicataApagar)
                IntegrarDuplicataApagarServico();

            if (_integracaoDuplicataAreceber)
                IntegrarDuplicataAReceberServico();

            if (_integracaoInventario)
                IntegrarInventario();

            // The two account registration steps run before the accounting entries within the same
            // day.
            if (_integrarCTBPessoaContaContabilCliente)
                IntegrarCTBPessoaContaContabilClienteServico();

            if (_integrarCTBPessoaContaContabilFornecedor)
                IntegrarCTBPessoaContaContabilFornecedorServico();

            if (_integrarCTBNotaFiscalSaida)
                IntegrarCTBNotaFiscalSaidaServico();

            if (_integrarCTBNotaFiscalEntrada)
                IntegrarCTBNotaFiscalEntradaServico();

            if (_integrarCTBOutrasNotas)
                IntegrarCTBOutrasNotasServico();

            if (_integrarCTBContasAreceber)
                IntegrarCTBContasAReceber();

            if (_integrarCTBContasAreceberBaixas)
                IntegrarCTBContasAReceberBaixas();

            if (_integrarCTBContasApagar)
                IntegrarCTBContasApagarServico();

            if (_integrarCTBContasApagarBaixas)
                IntegrarCTBContasApagarBaixasServico();

            if (_integrarCTBLancamentosDiarios)
                IntegrarCTBLancamentosDiariosServico();

            if (_integrarCTBTransferenciaEntreContasCorrentes)
                IntegrarCTBTransferenciaEntreContasCorrentesServico();

            if (_integrarCTBRequisicaoContabilizacao)
                IntegrarCTBRequisicaoContabilizacaoServico();

            if (_integrarCTBConhecimentoTransporte)
                IntegrarCTBConhecimentoTransporteServico();

            if (_integrarCTBOrdemProducao)
                IntegrarCTBOrdemProducaoServico();

        }

        /// <summary>
        /// Each fiscal and financial service follows the same pattern. It is built with the shared
        /// context, the ERP data, the branch code and a tuple holding the caption and a table name.
        /// It is run with the shared filter and the caption, and its returned log is appended.
        /// </summary>
        private void IntegrarNotaEntrada()
        {
            // The table name is the enum member's name taken as a string through ToString.
            var identificadorTabela =
                (txtIntegraNotasEntrada, TabelasEnum.TBL_COMPRAS_NOTAFISCAL_ENTRADA.ToString());
            var servicoEntrada = new NotaEntradaServico(_contexto, _dadosErp, _filtros.CodigoFilial, identificadorTabela);
            var logIntegracao = servicoEntrada.Integrar(_filtros, txtIntegraNotasEntrada);
            _logsIntegracao.Add(logIntegracao);
        }

        private void IntegrarOutrasNotasEntrada()
        {
            // The same table name is also used by IntegrarOutrasNotasSaida. The two services
            // differ only in their type and caption.
            var identificadorTabela =
               (txtIntegraOutrasNotasEntrada, TabelasEnum.TBL_NOTAS_EMITIDAS.ToString());
            var servicoOutrasNotasEntrada = new OutrasNotasEntradaServico(_contexto, _dadosErp, _filtros.CodigoFilial, identificadorTabela);
            var logIntegracao = servicoOutrasNotasEntrada.Integrar(_filtros, txtIntegraOutrasNotasEntrada);
            _logsIntegracao.Add(logIntegracao);
        }

        private void IntegrarNotaSaida()
        {
            var identificadorTabela =
               (txtIntegraNotasSaida, TabelasEnum.TBL_NOTAS_FATURAMENTO.ToString());
            var notaSaidaService = new NotaSaidaServico(_contexto, _dadosErp, _filtros.CodigoFilial, identificadorTabela);
            var logIntegracao = notaSaidaService.Integrar(_filtros, txtIntegraNotasSaida);
            _logsIntegracao.Add(logIntegracao);
        }

        private void IntegrarOutrasNotasSaida()
        {
            var identificadorTabela =
               (txtIntegraOutrasNotasSaida, TabelasEnum.TBL_NOTAS_EMITIDAS.ToString());
            var outrasNotasSaidaService =
                new OutrasNotasSaidaServico(_contexto, _dadosErp, _filtros.CodigoFilial, identificadorTabela);
            var logIntegracao = outrasNotasSaidaService.Integrar(_filtros, txtIntegraOutrasNotasSaida);
            _logsIntegracao.Add(logIntegracao);
        }

        private void IntegrarCte()
        {
            var identificadorTabela =
               (txtIntegraCTE, TabelasEnum.TBL_TRANSPORTES_CONHECIMENTO_FRETE.ToString());
            var cteServico = new CteServico(_contexto, _dadosErp, _filtros.CodigoFilial, identificadorTabela);
            var logIntegracao = cteServico.Integrar(_filtros, txtIntegraCTE);
            _logsIntegracao.Add(logIntegracao);
        }

        private void IntegrarPDV()
        {
            var identificadorTabela =
                (txtIntegrarPdv, TabelasEnum.TBL_PDV.ToString());
            var pdvServico = new PdvServico(_contexto, _dadosErp, _filtros.CodigoFilial, identificadorTabela);
            var logIntegracao = pdvServico.Integrar(_filtros, txtIntegrarPdv);
            _logsIntegracao.Add(logIntegracao);
        }

        private void IntegrarDuplicataApagarServico()
        {
            var identificadorTabela =
                (txtIntegrarDuplicataApagar, TabelasEnum.TBL_FINANCEIRO_TITULOS_APAGAR.ToString());
            var duplicataApagarServico = new DuplicataApagarServico(_contexto, _dadosErp, _filtros.CodigoFilial, identificadorTabela);
            var logIntegracao = duplicataApagarServico.Integrar(_filtros, txtIntegrarDuplicataApagar);
            _logsIntegracao.Add(logIntegracao);
        }

        private void IntegrarDuplicataAReceberServico()
        {
            var identificadorTabela =
                                (txtIntegrarDuplicataAreceber, TabelasEnum.TBL_FINANCEIRO_TITULOS_ARECEBER.ToString());
            var duplicataAReceberServio = new DuplicataAReceberServio(_contexto, _dadosErp, _filtros.CodigoFilial, identificadorTabela);
            var logIntegracao = duplicataAReceberServio.Integrar(_filtros, txtIntegrarDuplicataAreceber);
            _logsIntegracao.Add(logIntegracao);
        }

        /// <summary>
        /// Unlike the other fiscal services, this one gets no identifier tuple, only the context,
        /// the ERP data and the branch code.
        /// </summary>
        private void IntegrarInventario()
        {
            var servicoInventario = new InventarioServico(_contexto, _dadosErp, _filtros.CodigoFilial);
            var logIntegracao = servicoInventario.Integrar(_filtros, txtIntegraInventario);
            _logsIntegracao.Add(logIntegracao);
        }

        /// <summary>
        /// Registers customer accounts through the chart-of-accounts service. The call differs from
        /// the supplier version only in its caption and in TipoIntegracaoSynPlanoConta.Pessoa.
        /// </summary>
        private void IntegrarCTBPessoaContaContabilClienteServico()
        {
            (string identificador, string tabela) identificadorTabela =
                                (txtIntegrarCTBPessoaContaContabilCliente, TabelasEnum.TBL_CONTABIL_PLANO_CONTAS.ToString());
            var planoContaServico = new PlanoContaServico(
                _contexto,
                _dadosErp,
                _filtros.CodigoFilial,
                TipoIntegracaoSynPlanoConta.Pessoa,
                identificadorTabela);
            var logIntegracao = planoContaServico.Integrar(_filtros, txtIntegrarCTBPessoaContaContabilCliente);
            _logsIntegracao.Add(logIntegracao);
        }

        /// <summary>
        /// The same call as the customer version, but with TipoIntegracaoSynPlanoConta.Fornecedor
        /// and the supplier caption.
        /// </summary>
        private void IntegrarCTBPessoaContaContabilFornecedorServico()
        {
            (string identificador, string tabela) identificadorTabela =
                                (txtIntegrarCTBPessoaContaContabilFornecedor, TabelasEnum.TBL_CONTABIL_PLANO_CONTAS.ToString());
            var planoContaServico = new PlanoContaServico(
                _contexto,
                _dadosErp,
                _filtros.CodigoFilial,
                TipoIntegracaoSynPlanoConta.Fornecedor,
                identificadorTabela);
            var logIntegracao = planoContaServico.Integrar(_filtros, txtIntegrarCTBPessoaContaContabilFornecedor);
            _logsIntegracao.Add(logIntegracao);
        }

        /// <summary>
        /// The accounting entry services are all LancamentoContabilServico instances. They differ
        /// only in the list of origins passed to the constructor and in the caption passed to
        /// Integrar. None of them receives a table tuple.
        /// </summary>
        private void IntegrarCTBNotaFiscalSaidaServico()
        {
            var lancamentoContabilServico = new LancamentoContabilServico(
                _contexto,
                _dadosErp,
                _filtros.CodigoFilial,
                new List<OrigemContabilizacao>
                {
                    OrigemContabilizacao.NotaFiscal
                });
            var logIntegracao = lancamentoContabilServico.Integrar(_filtros, txtIntegrarCTBNotaFiscalSaida);
            _logsIntegracao.Add(logIntegracao);
        }

        private void IntegrarCTBNotaFiscalEntradaServico()
        {
            var lancamentoContabilServico = new LancamentoContabilServico(
                _contexto,
                _dadosErp,
                _filtros.CodigoFilial,
                new List<OrigemContabilizacao>
                {
                    OrigemContabilizacao.NotaEntrada
                });
            var logIntegracao = lancamentoContabilServico.Integrar(_filtros, txtIntegrarCTBNotaFiscalEntrada);
            _logsIntegracao.Add(logIntegracao);
        }

        /// <summary>
        /// One service call covers both the entry and exit variants of other notes, so it yields a
        /// single log entry per day.
        /// </summary>
        private void IntegrarCTBOutrasNotasServico()
        {
            var lancamentoContabilServico = new LancamentoContabilServico(
                _contexto,
                _dadosErp,
                _filtros.CodigoFilial,
                new List<OrigemContabilizacao>
                {
                    OrigemContabilizacao.OutrasNotasEntrada,
					OrigemContabilizacao.OutrasNotasSaida
				});
            var logIntegracao = lancamentoContabilServico.Integrar(_filtros, txtIntegrarCTBOutrasNotas);
            _logsIntegracao.Add(logIntegracao);
        }

        private void IntegrarCTBContasAReceber()
        {
            var lancamentoContabilServico = new LancamentoContabilServico(
                _contexto,
                _dadosErp,
                _filtros.CodigoFilial,
                new List<OrigemContabilizacao>
                {
                    OrigemContabilizacao.ContasReceber
                });
            var logIntegracao = lancamentoContabilServico.Integrar(_filtros, txtIntegrarCTBContasAreceber);
            _logsIntegracao.Add(logIntegracao);
        }

        /// <summary>
        /// Runs two separate services for receivable write-offs: one for ordinary write-offs and
        /// one for exchange-rate adjustments. Both use the same caption.
        /// </summary>
        private void IntegrarCTBContasAReceberBaixas()
        {
            var lancamentoContabilServico = new LancamentoContabilServico(
                _contexto,
                _dadosErp,
                _filtros.CodigoFilial,
                new List<OrigemContabilizacao>
                {
                    OrigemContabilizacao.ContasReceberBaixa
                });

            var lancamentoContabilServicoAcertoCambial = new LancamentoContabilServico(
                _contexto,
                _dadosErp,
                _filtros.CodigoFilial,
                new List<OrigemContabilizacao>
                {
                    OrigemContabilizacao.AcertoCambialContasReceber
                });
            // Both services run before either log is added. If the second one throws, the log from
            // the first is lost along with the rest of the run.
            var integrarBaixaContasAReceber = lancamentoContabilServico.Integrar(_filtros, txtIntegrarCTBContasAreceberBaixas);
            var integrarAcertoCambialContasAReceber =
                lancamentoContabilServicoAcertoCambial.Integrar(_filtros, txtIntegrarCTBContasAreceberBaixas);
            // Two entries are added in this order, both carrying the same caption, so the list
            // shows the ordinary write-offs first.
            _logsIntegracao.Add(integrarBaixaContasAReceber);
            _logsIntegracao.Add(integrarAcertoCambialContasAReceber);
        }

        private void IntegrarCTBContasApagarServico()
        {
            var lancamentoContabilServico = new LancamentoContabilServico(
                _contexto,
                _dadosErp,
                _filtros.CodigoFilial,
                new List<OrigemContabilizacao>
                {
                    OrigemContabilizacao.ContasPagar
                });
            var logIntegracao = lancamentoContabilServico.Integrar(_filtros, txtIntegrarCTBContasApagar);
            _logsIntegracao.Add(logIntegracao);
        }

        private void IntegrarCTBContasApagarBaixasServico()
        {
            var lancamentoContabilServico = new LancamentoContabilServico(
                _contexto,
                _dadosErp,
                _filtros.CodigoFilial,
                new List<OrigemContabilizacao>
                {
                    OrigemContabilizacao.ContasPagarBaixa
                });
            var logIntegracao = lancamentoContabilServico.Integrar(_filtros, txtIntegrarCTBContasApagarBaixas);
            _logsIntegracao.Add(logIntegracao);
        }

        /// <summary>
        /// One call covers three origins together, so they share one log entry per day.
        /// </summary>
        private void IntegrarCTBLancamentosDiariosServico()
        {
            var lancamentoContabilServico = new LancamentoContabilServico(
                _contexto,
                _dadosErp,
                _filtros.CodigoFilial,
                new List<OrigemContabilizacao>
                {
                    OrigemContabilizacao.LancamentoDiarioSaida,
					OrigemContabilizacao.TabelaRestos,
					OrigemContabilizacao.LancamentoDiarioOutraEmpresa
                });
            var logIntegracao = lancamentoContabilServico.Integrar(_filtros, txtIntegrarCTBLancamentosDiarios);
            _logsIntegracao.Add(logIntegracao);
        }

        private void IntegrarCTBTransferenciaEntreContasCorrentesServico()
        {
            var lancamentoContabilServico = new LancamentoContabilServico(
                _contexto,
                _dadosErp,
                _filtros.CodigoFilial,
                new List<OrigemContabilizacao>
                {
                    OrigemContabilizacao.TransferenciarContaCorrente
                });
            var logIntegracao = lancamentoContabilServico.Integrar(_filtros, txtIntegrarCTBTransferenciaEntreContasCorrentes);
            _logsIntegracao.Add(logIntegracao);
        }

        private void IntegrarCTBRequisicaoContabilizacaoServico()
        {
            var lancamentoContabilServico = new LancamentoContabilServico(
                _contexto,
                _dadosErp,
                _filtros.CodigoFilial,
                new List<OrigemContabilizacao>
                {
                    OrigemContabilizacao.Requisicao
                });
            var logIntegracao = lancamentoContabilServico.Integrar(_filtros, txtIntegrarCTBRequisicaoContabilizacao);
            _logsIntegracao.Add(logIntegracao);
        }

        private void IntegrarCTBConhecimentoTransporteServico()
        {
            var lancamentoContabilServico = new LancamentoContabilServico(
                _contexto,
                _dadosErp,
                _filtros.CodigoFilial,
                new List<OrigemContabilizacao>
                {
                    OrigemContabilizacao.ConhecimentoTransporte
                });
            var logIntegracao = lancamentoContabilServico.Integrar(_filtros, txtIntegrarCTBConhecimentoTransporte);
            _logsIntegracao.Add(logIntegracao);
        }

        private void IntegrarCTBOrdemProducaoServico()
        {
            var lancamentoContabilServico = new LancamentoContabilServico(
                _contexto,
                _dadosErp,
                _filtros.CodigoFilial,
                new List<OrigemContabilizacao>
                {
                    OrigemContabilizacao.OrdemProducao
                });
            var logIntegracao = lancamentoContabilServico.Integrar(_filtros, txtIntegrarCTBOrdemProducao);
            _logsIntegracao.Add(logIntegracao);
        }

        /// <summary>
        /// Shows an error toast naming the type and method where the exception was raised. When
        /// there is an inner exception its message is shown instead of the outer one, so with a
        /// wrapped database error the toast shows the underlying cause.
        /// </summary>
        private void NotificarErro(Exception ex)
        {
            Notificador
                .ObterInstancia
                .ShowError($"Local: {ex.TargetSite.DeclaringType.Name}\n" +
                           $"Método: {ex.TargetSite.Name}\n" +
                           $"Erro: {(ex.InnerException != null ? ex.InnerException.Message : ex.Message)}");
        }

        /// <summary>
        /// Compares the value against the property, which reads the current final date.
        /// </summary>
        private DateTime ValidarDataInicial(DateTime dataInicial)
        {
            return dataInicial <= DataEmissaoFinal ? dataInicial : DataEmissaoFinal;
        }

        /// <summary>
        /// Mirror of ValidarDataInicial: a final date before the current initial date becomes the
        /// initial date.
        /// </summary>
        private DateTime ValidarDataFinal(DateTime dataFinal)
        {
            return dataFinal >= DataEmissaoInicial ? dataFinal : DataEmissaoInicial;
        }

        /// <summary>
        /// Keeps only the digits and parses them, so "12-3a" becomes 123 and "-5" becomes 5, losing
        /// the sign. Text with no digits gives 0. Digit strings past the int range, such as
        /// "99999999999", make int.Parse throw.
        /// </summary>
        private int ConverterParaInteiro(string value)
        {
            // The regex runs twice, once for the emptiness test and once for the value. An empty
            // result is replaced with "0" because int.Parse would reject an empty string.
            return int.Parse(Regex.Replace(value, @"[^\d]", "") == ""
                ? "0"
                : Regex.Replace(value, @"[^\d]", ""));
        }

        /// <summary>
        /// The inverse display rule for ConverterParaInteiro. Zero shows as an empty string, so a
        /// cleared box stays blank after the round trip through 0.
        /// </summary>
        private string TratarZeroDefault(int valor)
        {
            return valor == 0
                ? ""
                : valor.ToString();
        }
    }
}
