/*
 * Generates and removes the receivables side of a fiscal document, which is either a NotaFiscal or
 * an OutrasNotas depending on OrigemPagamento. The constructor loads the document and every
 * setting it needs once, and all later methods read only these fields. GerarFinanceiro reads the
 * document's payments with their parcels and payment forms. Cash-type forms become daily cash
 * entries split into materials and services, with optional accounting and cost splitting. All
 * other forms become a title receivable with parcels and, for card forms, a card-fee expense
 * entry. ExcluirLancamentosFinanceiro undoes all of this as long as nothing has been settled yet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Entities.Empresa;
using Mivorio.Empresarial.Entities.Entidades;
using Mivorio.Empresarial.Entities.Excecoes;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Entities.Faturamento.NotaFiscal;
using Mivorio.Empresarial.Entities.Faturamento.OutrasNotas;
using Mivorio.Empresarial.Entities.Filial;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Entities.Financeiro.Cartoes;
using Mivorio.Empresarial.Entities.Financeiro.Enumeradores;
using Mivorio.Empresarial.Entities.Padroes;
using Mivorio.Empresarial.Negocios.Faturamento;
using Mivorio.Empresarial.Repositorio.Empresa;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.FilialRepositorio;
using Mivorio.Empresarial.Repositorio.Financeiro;
using Mivorio.Empresarial.Repositorio.Padroes;

namespace Mivorio.Empresarial.Financeiro.Faturamento
{
    public class FinanceiroLancamentoFiscal
    {
        /// <summary>
        /// Set by BuscarDadosFinanceiros at the end of the constructor. It supplies the receiving
        /// cash account, the history and revenue accounts, and the cost-regime number.
        /// </summary>
        protected Filial _filial;
        /// <summary>
        /// Stays null when the document has no series code, so readers use null-conditional access
        /// (see DescricaoEspecie).
        /// </summary>
        protected SerieNota _serie;
        protected Empresa _empresa;
        protected Entidade _cliente;
        protected OrigemPagamento _origemPagamento;
        protected IRepositorioBase _repositorioBase;
        /// <summary>
        /// Holds a NotaFiscal when the origin is NotaFiscal and an OutrasNotas otherwise. Several
        /// methods cast it to NotaFiscal only after checking the origin.
        /// </summary>
        protected ILancamentoFiscal _lancamentoFiscal;
        protected FinanceiroRepositorio _repositorioFinanceiro;
        protected FaturamentoRepositorio _repositorioFaturamento;
        protected ConfiguracoesFinanceiro _configuracoesFinanceiro;
        protected ConfiguracoesPadraoSistema _configuracoesPadraoSistema;
        protected FaturamentoConfiguracao _configuracoesFaturamento;

        #region Construtores

        /// <summary>
        /// Everything is keyed on the loaded document. The origin and the faturamento repository
        /// must therefore be assigned before BuscarLancamento, which reads both. The remaining
        /// lookups use the document's company, branch and entity codes.
        /// </summary>
        public FinanceiroLancamentoFiscal(IRepositorioBase repositorio, OrigemPagamento origemPagamento,
            int codigoLancamento)
        {
            _origemPagamento = origemPagamento;
            _repositorioBase = repositorio;
            _repositorioFaturamento = new FaturamentoRepositorio(repositorio);
            _repositorioFinanceiro = new FinanceiroRepositorio(repositorio);

            _lancamentoFiscal = BuscarLancamento(codigoLancamento);
            _configuracoesFinanceiro =
                _repositorioFinanceiro.ObterConfiguracao(_lancamentoFiscal.CodigoEmpresa,
                    _lancamentoFiscal.CodigoFilial);

            _cliente = _repositorioFaturamento.BuscarEntidadeLancamento(_lancamentoFiscal.CodigoEntidade);
            _empresa = (new EmpresaRepositorio(repositorio)).ObterEmpresa(_lancamentoFiscal.CodigoEmpresa);
            _configuracoesPadraoSistema = (new PadroesRepositorio(repositorio)).ObterConfiguracoesPadraoSistema();

            _configuracoesFaturamento =
                _repositorioFaturamento.ObterConfiguracoesNotasFaturamento(_lancamentoFiscal.CodigoEmpresa,
                    _lancamentoFiscal.CodigoFilial);

            // This runs last because it needs _lancamentoFiscal's branch, company and series
            // codes.
            BuscarDadosFinanceiros(repositorio);
        }

        #endregion

        #region Métodos Privados

        #region Métodos Privados Lançamento Diario

        /// <summary>
        /// Builds, without saving, a cash-in daily entry for one share of a cash payment. The
        /// caller's account goes in as CodigoContaCorrenteEntrada, and the branch's receiving cash
        /// account and history are used. The entry is linked to exactly one of the two document
        /// kinds by origin. ValorEntrada is the share less its proportional tax deduction: a share
        /// of 60 with a deduction of 6 stores 54.
        /// </summary>
        private LancamentoDiario CriarLancamentoDiarioPagamentoAVista(FormaPagamento formaPagamento, int contaContabil,
            decimal valorLancamentoDiario)
        {
            var lancamentoDiario = new LancamentoDiario
                                       {
                                           CodigoUsuarioAtualizou = _lancamentoFiscal.CodigoUsuarioAtualizou,
                                           CodigoUsuario = _lancamentoFiscal.CodigoUsuarioAtualizou,
                                           DataAtualizacao = DateTime.Now,
                                           DataCadastro = DateTime.Now,
                                           DataContabil = DateTime.Now,
                                           DataLancamento = DateTime.Now,
                                           CodigoEmpresa = _lancamentoFiscal.CodigoEmpresa,
                                           CodigoFilial = _lancamentoFiscal.CodigoFilial,
                                           CodigoEntidade = _lancamentoFiscal.CodigoEntidade,
                                           CodigoContaCorrenteEntrada = contaContabil,
                                           CodigoOrigemDados =
                                               (int?)
                                               (_origemPagamento == OrigemPagamento.NotaFiscal ? OrigemDados.NotaFiscal : OrigemDados.OutrasNotas),
                                           CodigoContaCorrente = _filial.CodigoContaCorrenteRecebimentos,
                                           CodigoHistorico = (int)_filial.CodigoHistoricoContabilRecebimentos,
                                           Referente = "'Lancamento Automático Venda a Vista",
                                           Observacao = _lancamentoFiscal.Observacao,
                                           NumeroDocumento = _lancamentoFiscal.NumeroDocumento,
                                           ValorEntrada = valorLancamentoDiario - CalcularValorDescontosImpostos(valorLancamentoDiario, formaPagamento),
                                           CodigoNotaFaturamento = _origemPagamento != OrigemPagamento.NotaFiscal ? null : _lancamentoFiscal.Codigo,
                                           CodigoOutrasNotas = _origemPagamento != OrigemPagamento.OutrasNotas ? null : _lancamentoFiscal.Codigo
                                       };

            return lancamentoDiario;
        }

        #endregion

        #region Métodos Privados Custo Desdobrado

        /// <summary>
        /// Builds one cost-split line for a saved cash daily entry, so lancamentoDiario.Codigo must
        /// already be set. ValorCusto takes the item's fraction of the document's split total. For
        /// example, ValorEntrada 90, ValorItem 30 and ValorTotal 120 give 22.5. ValorTotal must be
        /// nonzero because decimal division by zero throws.
        /// </summary>
        private CustoDesdobrado CriarCustoDesdobradoPagamentoAVista(LancamentoDiario lancamentoDiario,
            DadosDesdobramentoCusto dadosDesdobramento)
        {
            var custoDesdobrado = new CustoDesdobrado
                                      {
                                          CodigoUsuarioAtualizou = _lancamentoFiscal.CodigoUsuarioAtualizou,
                                          CodigoUsuario = _lancamentoFiscal.CodigoUsuarioAtualizou,
                                          CodigoOrigem =
                                              _origemPagamento == OrigemPagamento.NotaFiscal
                                                  ? OrigemCustoDesdobrado.NotaFiscal
                                                  : OrigemCustoDesdobrado.OutrasNotas,
                                          CodigoEmpresa = _lancamentoFiscal.CodigoEmpresa,
                                          CodigoLancamento = lancamentoDiario.Codigo,
                                          DataLancamento = DateTime.Now,
                                          DataCompetencia = DateTime.Now.ToString("MM/yyyy"),
                                          CodigoCentroCusto = (int)dadosDesdobramento.CodigoCentroCusto,
                                          NomeFormulario = "frm_Financeiro_Lancamentos_Diarios",
                                          ValorCusto = lancamentoDiario.ValorEntrada * dadosDesdobramento.ValorItem / dadosDesdobramento.ValorTotal,
                                          Percentual = dadosDesdobramento.PercetualDesdobramento,
                                          DataAtualizacao = DateTime.Now,
                                          DataCadastro = DateTime.Now,
                                          CodigoContaGerencial =
                                              dadosDesdobramento.CodigoContaGerencial == null
                                                  ? null
                                                  : dadosDesdobramento.CodigoContaGerencial,
                                          CodigoItem = 1
                                      };

            // Under cost regime 2 the line also carries issue and due dates, the entry's cash
            // account, and a single installment numbered 1.
            if (_filial.NumeroRegimeApuracaoCustos == 2)
            {
                custoDesdobrado.DataEmissao = DateTime.Now;
                custoDesdobrado.DataVencimento = DateTime.Now;
                custoDesdobrado.CodigoContaCorrente = lancamentoDiario.CodigoContaCorrente;
                custoDesdobrado.QuantidadeParcelas = 1;
                custoDesdobrado.NumeroParcela = 1;
                custoDesdobrado.CodigoItemParcela = 1;
            }

            return custoDesdobrado;
        }

        #endregion

        #region Métodos Privados Caixa Pagamento a Vista

        /// <summary>
        /// Validation runs first, so a branch that is missing its receiving settings throws before
        /// any record is written. At most two daily entries are then created, one for materials and
        /// one for services, each only when that part of the document is positive. Each entry posts
        /// its share of this payment to its own revenue account.
        /// </summary>
        private void GerarTitulosPagamentoAVista(Pagamento pagamento, FormaPagamento formaPagamento)
        {
            ValidarGeracaoDeCaixaAVista();

            if (_lancamentoFiscal.ValorMateriais > 0)
                GerarLancamentoDiarioPagamentoAVista(formaPagamento, (int)_filial.CodigoContaContabilReceitaAVista,
                                                     CalcularValorLancamentoDiarioDiscriminado(pagamento,
                                                                                               DiscriminacaoLancamentoDiario.Produto));

            if (_lancamentoFiscal.ValorServicos > 0)
                GerarLancamentoDiarioPagamentoAVista(formaPagamento,
                                                     (int)_filial.CodigoContaContabilReceitaServicosAVista,
                                                     CalcularValorLancamentoDiarioDiscriminado(pagamento,
                                                                                               DiscriminacaoLancamentoDiario.Servico));
        }

        /// <summary>
        /// Splits a payment between services and materials in the same ratio as the document's
        /// totals, rounded to cents. Any rounding difference is added to the larger part, or to
        /// services on a tie, so the two parts always add up to pagamento.Valor. Example: document
        /// 100 with 50/50 and a payment of 10.01. Both parts round to 5.00 under Math.Round's
        /// default to-even rounding. The missing 0.01 goes to services, giving 5.01 and 5.00. A
        /// document Valor of zero would throw on the division.
        /// </summary>
        private decimal CalcularValorLancamentoDiarioDiscriminado(Pagamento pagamento,
                                                                  DiscriminacaoLancamentoDiario discriminacao)
        {
            decimal parteServicos = Math.Round(((_lancamentoFiscal.ValorServicos*100)/_lancamentoFiscal.Valor/100)*pagamento.Valor,2);
            decimal partMateriais = Math.Round(((_lancamentoFiscal.ValorMateriais*100)/_lancamentoFiscal.Valor/100)*pagamento.Valor,2);

            if (parteServicos + partMateriais != pagamento.Valor)
            {
                if (partMateriais > parteServicos)
                    partMateriais += pagamento.Valor - (parteServicos + partMateriais);
                else
                    parteServicos += pagamento.Valor - (parteServicos + partMateriais);
            }
            return discriminacao == DiscriminacaoLancamentoDiario.Produto ? partMateriais : parteServicos;
        }

        private void GerarLancamentoDiarioPagamentoAVista(FormaPagamento formaPagamento, int codigoContaContabil,
            decimal valorLancamentoDiario)
        {
            LancamentoDiario lancamentoDiario = CriarLancamentoDiarioPagamentoAVista(formaPagamento,
                codigoContaContabil,
                valorLancamentoDiario);

            // The saved entry's code is used for the accounting posting. It is also written back
            // onto the entity, because the cost split reads lancamentoDiario.Codigo.
            int codigoLancamentoDiario = _repositorioFinanceiro.CadastrarEntidade(lancamentoDiario);
            lancamentoDiario.Codigo = codigoLancamentoDiario;

            GerarContabilizacaoLancamentoDiarioAVista(codigoLancamentoDiario);
            GerarDesdobramentoCustoLancamentoDiarioAVista(lancamentoDiario);
        }

        /// <summary>
        /// The posting happens only when the system setting Contabilizar is on. It is posted as an
        /// incoming daily entry for the document's branch, and the two trailing arguments are fixed
        /// as 1.
        /// </summary>
        private void GerarContabilizacaoLancamentoDiarioAVista(int codigoLancamentoDiario)
        {
            if (_configuracoesPadraoSistema.Contabilizar)
            {
                _repositorioFinanceiro.ExecutarContabilizacao(codigoLancamentoDiario,
                    OrigemContabilizacao.LancamentoDiarioEntrada,
                    _lancamentoFiscal.CodigoFilial, 1,1);
            }
        }

        /// <summary>
        /// Reads the document's cost-split rows from the table matching the origin and skips rows
        /// without a cost centre. The query is deferred and re-run on each enumeration. Each cash
        /// daily entry therefore gets its own full split, sized by its own ValorEntrada.
        /// </summary>
        public IEnumerable<DadosDesdobramentoCusto> ObterDesdobramentoCustoLancamentoFiscal()
        {
            return _origemPagamento == OrigemPagamento.NotaFiscal
                ? _repositorioFinanceiro.ObterDadosDesdobramentoCustoNotaFiscal(_lancamentoFiscal.Codigo).Where(x=>x.CodigoCentroCusto != null)
                : _repositorioFinanceiro.ObterDadosDesdobramentoCustoOutrasNotas(_lancamentoFiscal.Codigo).Where(
                    x => x.CodigoCentroCusto != null);
        }

        /// <summary>
        /// Each filtered split row produces one saved CustoDesdobrado. When there are no rows,
        /// nothing is written.
        /// </summary>
        private void GerarDesdobramentoCustoLancamentoDiarioAVista(LancamentoDiario lancamentoDiario)
        {
            foreach (var desdobramento in ObterDesdobramentoCustoLancamentoFiscal())
            {
                _repositorioFinanceiro.CadastrarEntidade(CriarCustoDesdobradoPagamentoAVista(lancamentoDiario,
                    desdobramento));
            }
        }

        /// <summary>
        /// These two branch settings are read, and one is cast to int, by
        /// CriarLancamentoDiarioPagamentoAVista. A null in either one stops generation with a
        /// GeracaoFinanceiroLancamentoFiscalExcecao.
        /// </summary>
        private void ValidarGeracaoDeCaixaAVista()
        {
            if (_filial.CodigoHistoricoContabilRecebimentos == null)
            {
                throw new GeracaoFinanceiroLancamentoFiscalExcecao(
                    "Código do Histórico Contábil de Recebimentos não Configurado no cadastro da filial.");
            }
            if (_filial.CodigoContaCorrenteRecebimentos == null)
            {
                throw new GeracaoFinanceiroLancamentoFiscalExcecao(
                    "Código da Conta Caixa de Recebimentos não Configurado no cadastro da filial.");
            }
        }

        #endregion

        #region Métodos Privados Titulo a Receber Pagamento a Prazo

        /// <summary>
        /// Builds, without saving, the title receivable for a non-cash payment. The value is the
        /// payment less its proportional tax deduction. When the form routes receivables to a card
        /// entity, that entity becomes the debtor instead of the customer. The form's wallet
        /// replaces the document's only when faturamento settings allow it and the form has one.
        /// Agreement, currency, NFS-e number and competence date exist only on NotaFiscal and are
        /// null or 0 for OutrasNotas. QuantidadeParcelas counts the payment's loaded parcels.
        /// </summary>
        private TituloReceber CriarTituloReceber(Pagamento pagamento, FormaPagamento formaPagamento, bool movimentarLimiteCredito)
        {
            decimal valor = pagamento.Valor - CalcularValorDescontosImpostos(pagamento.Valor, formaPagamento);

            int? convenio = _origemPagamento != OrigemPagamento.NotaFiscal
                ? null
                : (_lancamentoFiscal as NotaFiscal).CodigoConvenio;

            var tituloReceber = new TituloReceber
                                    {
                                        CodigoEmpresa = _lancamentoFiscal.CodigoEmpresa,
                                        CodigoFilial = _lancamentoFiscal.CodigoFilial,
                                        CodigoEntidade = formaPagamento.GerarContasReceberEntidadeTefNotaFiscal ? (int)formaPagamento.CodigoEntidadeTEF : _lancamentoFiscal.CodigoEntidade,
                                        CodigoHistorico = _configuracoesFinanceiro.CodigoHistorioContasReceber,
                                        CodigoConvenio = convenio,
                                        CodigoFuncionario = (convenio > 0 && _cliente.CodigoConvenioEmpresa > 0) ? _cliente.Codigo : null,
                                        CodigoVendedor = _lancamentoFiscal.CodigoVendedor,
                                        CodigoCarteira = _configuracoesFaturamento.UtilizarCarteiraFormaPagamento && formaPagamento.CodigoCarteira != null ? (int)formaPagamento.CodigoCarteira : _lancamentoFiscal.CodigoCarteira,
                                        CodigoFormaPagamento = formaPagamento.Codigo,
                                        OrigemDados = _origemPagamento == OrigemPagamento.NotaFiscal ? OrigemDados.NotaFiscal : OrigemDados.OutrasNotas,
                                        CodigoPagamento = pagamento.Codigo,
                                        CodigoUsuarioAtualizou = _lancamentoFiscal.CodigoUsuarioAtualizou,
                                        CodigoUsuario = _lancamentoFiscal.CodigoUsuario,
                                        CodigoMoeda = _lancamentoFiscal is NotaFiscal ? (_lancamentoFiscal as NotaFiscal).CodigoMoeda : null,
                                        ValorCotacao = _lancamentoFiscal is NotaFiscal ? (_lancamentoFiscal as NotaFiscal).ValorCotacao : 0,
                                        DataEmissao = (DateTime)_lancamentoFiscal.DataEmissao,
                                        DataLancamento = (DateTime)_lancamentoFiscal.DataEmissao,
                                        QuantidadeParcelas = pagamento.Parcelas.Count,
                                        Observacao = _lancamentoFiscal.Observacao,
                                        NumeroDocumento = _lancamentoFiscal.NumeroDocumento,
                                        Valor = valor,
                                        NumeroNFSe = _origemPagamento != OrigemPagamento.NotaFiscal ? null : ((NotaFiscal)_lancamentoFiscal).NumeroNFSe?.ToString(),
                                        DescricaoEspecie = _serie?.Especie,
                                        MovimentaLimiteCredito = movimentarLimiteCredito,
                                        DataCompetencia = _origemPagamento != OrigemPagamento.NotaFiscal ? null : (_lancamentoFiscal as NotaFiscal).DataCompetencia,
                                        CodigoNotaFaturamento = _origemPagamento != OrigemPagamento.OutrasNotas ? _lancamentoFiscal.Codigo : null,
                                        CodigoOutrasNotas = _origemPagamento != OrigemPagamento.NotaFiscal ? _lancamentoFiscal.Codigo : null,
                                        DataAtualizacao = DateTime.Now,
                                        DataCadastro = DateTime.Now
                                    };
            return tituloReceber;
        }

        /// <summary>
        /// Builds the card-fee expense entry, charged to the card entity and the company's fee
        /// account and history. The fee is a percentage of the title's value before the card
        /// discount is applied. When an installment count is known, the percentage comes from the
        /// repository for that form and count. Otherwise the form's own percentage is used.
        /// Example: a title of 1000 at 3% gives a ValorSaida of 30.
        /// </summary>
        private LancamentoDiario CriarLancamentoDiarioTarifaTEF(TituloReceber tituloReceber, FormaPagamento formaPagamento, int? quantidadeParcelas)
        {
            var lancamentoDiario = new LancamentoDiario
                                       {
                                           CodigoUsuarioAtualizou = _lancamentoFiscal.CodigoUsuarioAtualizou,
                                           CodigoUsuario = _lancamentoFiscal.CodigoUsuarioAtualizou,
                                           DataAtualizacao = DateTime.Now,
                                           DataCadastro = DateTime.Now,
                                           DataContabil = DateTime.Now,
                                           DataLancamento = DateTime.Now,
                                           CodigoEmpresa = _lancamentoFiscal.CodigoEmpresa,
                                           CodigoFilial = _lancamentoFiscal.CodigoFilial,
                                           CodigoEntidade = (int)formaPagamento.CodigoEntidadeTEF,
                                           CodigoContaCorrente = _empresa.CodigoContaCorrenteTarifaTef,
                                           CodigoHistorico = _empresa.CodigoHistoricoTarifaTef,
                                           NumeroDocumento = tituloReceber.NumeroDocumento,
                                           ValorSaida = tituloReceber.Valor * (quantidadeParcelas != null ? _repositorioFinanceiro.BuscarPercetualAdministradoraTefFormaPagamento(formaPagamento.Codigo, (int)quantidadeParcelas) : formaPagamento.PercentualAdministradoraCartao) / 100,
                                           ContaCorrenteSaida = _empresa.CodigoContaContabilTarifaTef,
                                           Referente = "TARIFA TEF",
                                           CodigoNotaFaturamento = _origemPagamento != OrigemPagamento.NotaFiscal ? null : _lancamentoFiscal.Codigo,
                                           CodigoOutrasNotas = _origemPagamento != OrigemPagamento.OutrasNotas ? null : _lancamentoFiscal.Codigo
                                       };
            return lancamentoDiario;
        }

        /// <summary>
        /// Maps one payment parcel onto the saved title. When the form routes receivables to a card
        /// entity, the form's administrator percentage is taken off each parcel: 200 at 3% becomes
        /// 194. Otherwise the parcel value is kept as it is.
        /// </summary>
        private TituloReceberParcela CriarParcelaReceber(IPagamentoParcela parcela, FormaPagamento formaPagamento, int codigoTitulo)
        {
            var lancamentoParcela = new TituloReceberParcela
                                        {
                                            CodigoTituloReceber = codigoTitulo,
                                            CodigoCarteira = _configuracoesFaturamento.UtilizarCarteiraFormaPagamento && formaPagamento.CodigoCarteira != null ? formaPagamento.CodigoCarteira.Value: _lancamentoFiscal.CodigoCarteira,
                                            NumeroParcela = parcela.NumeroParcela,
                                            CodigoUsuarioAtualizou = parcela.CodigoUsuarioAtualizou,
                                            CodigoUsuario = parcela.CodigoUsuario,
                                            DataVencimento = parcela.DataVencimento,
                                            Valor = parcela.Valor - (formaPagamento.GerarContasReceberEntidadeTefNotaFiscal ? parcela.Valor * formaPagamento.PercentualAdministradoraCartao / 100 : 0),
                                            DataAtualizacao = DateTime.Now,
                                            DataCadastro = DateTime.Now
                                        };

            return lancamentoParcela;
        }

        #endregion

        #region Dados Desdobramento

        /// <summary>
        /// Builds the single cost-split line for a saved fee entry. It carries the whole fee at
        /// 100% on the company's fee cost centre. A management account of zero or less is stored as
        /// null.
        /// </summary>
        private CustoDesdobrado CriarCustoDesdobradoTarifaTEF(LancamentoDiario lancamentoDiario)
        {
            var custoDesdobrado = new CustoDesdobrado
            {
                CodigoUsuarioAtualizou = _lancamentoFiscal.CodigoUsuarioAtualizou,
                CodigoUsuario = _lancamentoFiscal.CodigoUsuarioAtualizou,
                CodigoOrigem =
                    _origemPagamento == OrigemPagamento.NotaFiscal
                        ? OrigemCustoDesdobrado.NotaFiscal
                        : OrigemCustoDesdobrado.OutrasNotas,
                CodigoEmpresa = _lancamentoFiscal.CodigoEmpresa,
                CodigoLancamento = lancamentoDiario.Codigo,
                DataLancamento = DateTime.Now,
                DataCompetencia = DateTime.Now.ToString("MM/yyyy"),
                CodigoCentroCusto = _empresa.CodigoCentroCustoTarifaTef,
                NomeFormulario = "frm_Financeiro_Lancamentos_Diarios",
                ValorCusto = lancamentoDiario.ValorSaida,
                Percentual = 100,
                DataAtualizacao = DateTime.Now,
                DataCadastro = DateTime.Now,
                CodigoContaGerencial = 
                    _empresa.CodigoContaGerencialTarifaTef <= 0
                        ? null
                        : _empresa.CodigoContaGerencialTarifaTef,
                CodigoItem = 1
            };

            // As with cash entries, regime 2 adds dates, the company fee cash account and one
            // installment.
            if (_filial.NumeroRegimeApuracaoCustos == 2)
            {
                custoDesdobrado.DataEmissao = DateTime.Now;
                custoDesdobrado.DataVencimento = DateTime.Now;
                custoDesdobrado.CodigoContaCorrente = _empresa.CodigoContaCorrenteTarifaTef;
                custoDesdobrado.QuantidadeParcelas = 1;
                custoDesdobrado.NumeroParcela = 1;
                custoDesdobrado.CodigoItemParcela = 1;
            }

            return custoDesdobrado;
        }

        #endregion

        #region Contabilizacao

        /// <summary>
        /// This mirrors the cash posting, but the entry is posted as an outgoing daily entry.
        /// </summary>
        private void GerarContabilizacaoTarifaTEF(int codigoLancamentoDiario)
        {
            if (_configuracoesPadraoSistema.Contabilizar)
            {
                _repositorioFinanceiro.ExecutarContabilizacao(codigoLancamentoDiario,
                    OrigemContabilizacao.LancamentoDiarioSaida,
                    _lancamentoFiscal.CodigoFilial, 1,1);
            }
        }

        #endregion

        #region Desdobramento

        /// <summary>
        /// The fee cost split is written only when the company has a positive fee cost centre.
        /// </summary>
        private void GerarDesdobramentoCustosTarifaTEF(LancamentoDiario lancamentoDiario)
        {
            if (_empresa.CodigoCentroCustoTarifaTef > 0)
            {
                _repositorioFinanceiro.CadastrarEntidade(CriarCustoDesdobradoTarifaTEF(lancamentoDiario));
            }
        }

        #endregion

        #region Lançamento

        /// <summary>
        /// The fee is recorded only when the form routes receivables to a card entity and the
        /// company has both a fee cash account and a fee history configured. Otherwise the call
        /// does nothing. The entry is saved through the base repository's generator insert, and the
        /// returned code is stored on it before it is posted and split.
        /// </summary>
        private void GerarLancamentoTarifaTEF(TituloReceber tituloReceber, FormaPagamento formaPagamento, int? quantidadeParcelas)
        {
            if (formaPagamento.GerarContasReceberEntidadeTefNotaFiscal &&
                _empresa.CodigoContaCorrenteTarifaTef > 0 &&
                _empresa.CodigoHistoricoTarifaTef > 0)
            {
                LancamentoDiario lancamentoTarifaCartao = CriarLancamentoDiarioTarifaTEF(tituloReceber, formaPagamento, quantidadeParcelas);

                lancamentoTarifaCartao.Codigo = _repositorioBase.InserirGerador<LancamentoDiario>(lancamentoTarifaCartao);

                GerarContabilizacaoTarifaTEF(lancamentoTarifaCartao.Codigo);
                GerarDesdobramentoCustosTarifaTEF(lancamentoTarifaCartao);
            }
        }

        #endregion

        #region Parcela

        /// <summary>
        /// Saves one receivable parcel for each parcel already attached to the payment by
        /// GerarFinanceiro.
        /// </summary>
        private void GerarParcelasTitulosReceber(Pagamento pagamento, FormaPagamento formaPagamento, int codigoTituloReceber)
        {
            pagamento.Parcelas.ForEach(parcela => _repositorioFinanceiro.CadastrarEntidade(CriarParcelaReceber(parcela, formaPagamento, codigoTituloReceber)));
        }

        /// <summary>
        /// For card payments the parcels are not read from the payment. PagamentoParcelas generates
        /// them from monthly intervals sized by the card record's installment count, which defaults
        /// to 1 when it is null. Each generated parcel is then saved against the title.
        /// </summary>
        private void GerarParcelasTitulosReceberTef(IPagamento pagamento, IPagamentoCartao pagamentoCartao, FormaPagamento formaPagamento, int codigoTituloReceber)
        {
            var classePagamento = new PagamentoParcelas(_origemPagamento, pagamento, _repositorioBase);

            classePagamento.GerarParcelasAutomaticamente(GerarIntervalosPagamentoTef(pagamentoCartao.NumeroParcelas ?? 1).ToList()).ForEach(parcela => _repositorioFinanceiro.CadastrarEntidade(CriarParcelaReceber(parcela, formaPagamento, codigoTituloReceber)));
            
        }

        /// <summary>
        /// This lazy sequence yields one interval per installment at 30-day steps. Three
        /// installments give days 30, 60 and 90 with items 1, 2 and 3. A count below 1 yields
        /// nothing.
        /// </summary>
        private IEnumerable<IntervaloFormaPagamento> GerarIntervalosPagamentoTef(int quantidadeParcelas)
        {
            for (int i = 1; i <= quantidadeParcelas; i++)
            {
                yield return new IntervaloFormaPagamento
                {
                    Dias = (30 * i),
                    Item = i
                };
            }
        }
        #endregion

        #region Valor TituloReceber

        /// <summary>
        /// Changes the passed title in place and returns it. With the card-entity flag, the value
        /// drops by the form's administrator percentage: 970 from 1000 at 3%. Without the flag, the
        /// value is unchanged.
        /// </summary>
        private TituloReceber DescontarValorOperadoraTEFTituloReceber(TituloReceber titulo, FormaPagamento formaPagamento)
        {
            titulo.Valor = titulo.Valor - (formaPagamento.GerarContasReceberEntidadeTefNotaFiscal ? titulo.Valor * formaPagamento.PercentualAdministradoraCartao / 100 : 0);

            return titulo;
        }

        #endregion

        /// <summary>
        /// A card payment goes ahead only when its card record exists and is not cancelled. Other
        /// payment types always go ahead. The order of steps matters. The fee is computed from the
        /// title before the card discount, then the discounted title is saved, and its new code is
        /// needed by the parcels.
        /// </summary>
        private void GerarTitulosPagamentoAPrazo(Pagamento pagamento, FormaPagamento formaPagamento, bool movimentarLimiteCredito)
        {
            IPagamentoCartao pagamentoCartao = pagamento.TipoPagamento == TipoPagamento.Cartao ? _repositorioFaturamento.BuscarPagamentoCartao(_origemPagamento, pagamento.Codigo) : null;

            if (pagamento.TipoPagamento != TipoPagamento.Cartao || (pagamentoCartao != null && pagamentoCartao.DataCancelamento == null))
            {
                TituloReceber tituloReceber = CriarTituloReceber(pagamento, formaPagamento, movimentarLimiteCredito);

                GerarLancamentoTarifaTEF(tituloReceber, formaPagamento, pagamento.TipoPagamento == TipoPagamento.Cartao ? pagamentoCartao?.NumeroParcelas : null);

                tituloReceber.Codigo  = _repositorioFinanceiro.CadastrarEntidade(DescontarValorOperadoraTEFTituloReceber(tituloReceber, formaPagamento));

                if (pagamento.TipoPagamento == TipoPagamento.Cartao)
                    GerarParcelasTitulosReceberTef(pagamento, pagamentoCartao, formaPagamento, tituloReceber.Codigo);
                else
                    GerarParcelasTitulosReceber(pagamento, formaPagamento, tituloReceber.Codigo);
            }
        }
        #endregion

        /// <summary>
        /// Loads the document type that matches the origin. Any other origin throws
        /// NotImplementedException, so the constructor fails.
        /// </summary>
        private ILancamentoFiscal BuscarLancamento(int codigoLancamento)
        {
            switch (_origemPagamento)
            {
                case OrigemPagamento.NotaFiscal:
                    return _repositorioFaturamento.ObterLancamento<NotaFiscal>(codigoLancamento);
                case OrigemPagamento.OutrasNotas:
                    return _repositorioFaturamento.ObterLancamento<OutrasNotas>(codigoLancamento);
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Any origin other than NotaFiscal reads the OutrasNotas parcel table.
        /// </summary>
        private IEnumerable<IPagamentoParcela> BusarParcelasPagamento(int codigoPagamento)
        {
            if (_origemPagamento == OrigemPagamento.NotaFiscal)
            {
                return _repositorioFaturamento.ObterParcelasPagamento<PagamentoParcelaNotaFiscal>(codigoPagamento);
            }
            else
            {
                return _repositorioFaturamento.ObterParcelasPagamento<PagamentoParcelaOutrasNotas>(codigoPagamento);
            }
        }

        /// <summary>
        /// Loads the document's branch, and its series only when a series code is present.
        /// </summary>
        private void BuscarDadosFinanceiros(IRepositorioBase repositorio)
        {
            var repositorioFilial = new FilialRepositorio(repositorio);

            _filial = repositorioFilial.ObterFilial(_lancamentoFiscal.CodigoFilial, _lancamentoFiscal.CodigoEmpresa);

            if (_lancamentoFiscal.CodigoSerieNotaFiscal != null)
                _serie = repositorioFilial.ObterSerieNota(_lancamentoFiscal.CodigoSerieNotaFiscal.Value);
        }

        #region Métodos Publicos

        /// <summary>
        /// Does nothing when titles or daily entries already exist for the document, so calling it
        /// again does not duplicate records. Payments are read with TipoPagamento.Outros as the
        /// type argument. Each payment gets its parcels, and all the forms are loaded in one call.
        /// Every payment's form is expected to be in that list, because a missing form would make
        /// the lookup return null. AVista forms go to cash entries, and all others go to titles.
        /// </summary>
        public virtual void GerarFinanceiro(bool movimentarLimiteCredito)
        {
            if (_repositorioFinanceiro.ObterQuantidadeTitulosReceberLancamento(_origemPagamento,
                                                                               _lancamentoFiscal.Codigo) <= 0 &&
                _repositorioFinanceiro.ObterQuantidadeLancamentoDiarioLancamento(_origemPagamento,
                                                                                 _lancamentoFiscal.Codigo) <= 0)
            {
                List<Pagamento> pagamentos = _repositorioFaturamento.BuscarPagamentos(_origemPagamento,
                                                                                      TipoPagamento.Outros,
                                                                                      _lancamentoFiscal.Codigo);

                pagamentos.ForEach(
                    x => BusarParcelasPagamento(x.Codigo).ToList().ForEach(y => x.AdicionarParcela(y)));

                List<FormaPagamento> formasPagamento =
                    _repositorioFaturamento.ObterListaFormaPagamento(
                        (pagamentos.Select(x => x.CodigoFormaPagamento)).ToList(), TipoPagamento.Outros);

                foreach (Pagamento pagamento in pagamentos)
                {
                    FormaPagamento formaPagamento =
                        formasPagamento.FirstOrDefault(x => x.Codigo == pagamento.CodigoFormaPagamento);

                    if (formaPagamento.TipoPagamento == TipoPagamento.AVista)
                        GerarTitulosPagamentoAVista(pagamento, formaPagamento);
                    else
                        GerarTitulosPagamentoAPrazo(pagamento, formaPagamento, movimentarLimiteCredito);
                }
            }
        }

        /// <summary>
        /// Deletes everything generated for the document, but only when no settlements exist.
        /// Parcels and history, which reference titles, are removed before the titles themselves.
        /// After that come accounting entries, daily entries, postings and cost splits. The method
        /// either returns true or throws TituloBaixadoExcecao, and it never returns false.
        /// </summary>
        public virtual bool ExcluirLancamentosFinanceiro()
        {
            if (_repositorioFinanceiro.ObterQuantidadeBaixasLancamentoFiscal(_origemPagamento,
                _lancamentoFiscal.Codigo) == 0)
            {
                _repositorioFinanceiro.ExcluirParcelasTitulosReceberLancamentoFiscal(_origemPagamento,
                                                                                     _lancamentoFiscal.Codigo);
                _repositorioFinanceiro.ExcluirHistoricoTitulosReceberLancamentoFiscal(_origemPagamento,
                                                                                      _lancamentoFiscal.Codigo);
                _repositorioFinanceiro.ExcluirTitulosReceberLancamentoFiscal(_origemPagamento,
                                                                             _lancamentoFiscal.Codigo);
                _repositorioFinanceiro.ExcluirLancamentosContabeisLancamentoFiscal(_origemPagamento,
                                                                                   _lancamentoFiscal.Codigo);
                _repositorioFinanceiro.ExcluirLancamentosDiariosLancamentoFiscal(_origemPagamento,
                                                                                 _lancamentoFiscal.Codigo);
                _repositorioFinanceiro.ExcluirContabilizacoesLancamentoFiscal(_origemPagamento,
                                                                              _lancamentoFiscal.Codigo);
                _repositorioFinanceiro.ExcluirDesdobramentoCustos(
                    _origemPagamento == OrigemPagamento.NotaFiscal
                        ? OrigemCustoDesdobrado.NotaFiscal
                        : OrigemCustoDesdobrado.OutrasNotas, _lancamentoFiscal.Codigo);

                return true;
            }
            else
            {
                throw new TituloBaixadoExcecao(
                    "Atenção! Titulo a receber já baixado pelo Financeiro! Para Cancelar Cancele a Baixa do Titulo.");
            }
        }

        /// <summary>
        /// Returns the part of the document's retentions that belongs to a given amount, in
        /// proportion to the document total. Service retentions apply only when the customer does
        /// not deduct on the whole note and the form deducts per parcel, and only for NotaFiscal.
        /// When the form does not deduct per parcel but deducts PIS/Cofins per parcel, product
        /// retentions are used instead, or PIS plus Cofins when those retentions are not positive.
        /// Example: an amount of 50 on a total of 200 gives 25%, so retentions of 40 yield 10.
        /// </summary>
        public decimal CalcularValorDescontosImpostos(decimal valor, FormaPagamento formaPagamento)
        {
            // Calcular o percentual correspondente ao pagamento
            decimal percentualValorPagamento = valor*100/_lancamentoFiscal.Valor;

            decimal valorDescontosImpostos = 0;

            //Descontar Retenções dos impostos
            if (_cliente.DescontarRetencaoTotalNota == false && formaPagamento.DescontarRetencaoParcelas == true)
            {
                valorDescontosImpostos = _origemPagamento == OrigemPagamento.NotaFiscal ? (_lancamentoFiscal as NotaFiscal).ValorRetencoesServicos : 0;
            }
            else if(_cliente.DescontarRetencaoTotalNota == false && formaPagamento.DescontarRetencaoParcelas == false && formaPagamento.DescontarRetencaoPisCofinsParcelas == true)
            {
                valorDescontosImpostos = _lancamentoFiscal.ValorRetencoesProdutos > 0 ? _lancamentoFiscal.ValorRetencoesProdutos : _lancamentoFiscal.ValorPIS + _lancamentoFiscal.ValorConfins;
            }
         
            return (valorDescontosImpostos * percentualValorPagamento) / 100;
        }
        #endregion
    }
}
