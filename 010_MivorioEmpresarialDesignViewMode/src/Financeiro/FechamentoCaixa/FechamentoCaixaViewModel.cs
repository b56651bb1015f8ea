/*
 * Shows a cash-register session for one user in a Caliburn.Micro screen, builds the list of every
 * cash movement of that session, and lets the user open, close, check and print it. The
 * constructor loads the user and the register history, then rebuilds MovimentacoesCaixa from six
 * repository sources, groups it by wallet into entry, exit and balance lists, computes running
 * balances, and rewrites the non-blind check rows. Most members read the shared _historicoCaixa
 * and MovimentacoesCaixa and treat a null history as "no register". Opening and closing write
 * HistoricoCaixa rows and then refresh the bound header properties. The printing paths fill
 * temporary SQL tables that Crystal Reports layouts then read.
 */
using Caliburn.Micro;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.Design.Tecnologia.Enums;
using Mivorio.Empresarial.Design.ViewModels.Padrao;
using Mivorio.Empresarial.Design.ViewModels.Relatorios;
using Mivorio.Empresarial.Design.Views.Relatorios.Templates;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Entities.Empresa.Enum;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Entities.Financeiro.Enumeradores;
using Mivorio.Empresarial.Entities.Usuarios;
using Mivorio.Empresarial.Negocios.Financeiro;
using Mivorio.Empresarial.Negocios.Relatorio;
using Mivorio.Empresarial.Repositorio;
using Mivorio.Empresarial.Repositorio.Empresa;
using Mivorio.Empresarial.Repositorio.Financeiro;
using Mivorio.Empresarial.Repositorio.Usuarios;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Input;
namespace Mivorio.Empresarial.Design.ViewModels.Financeiro.FechamentoCaixa
{
    /// <summary>
    /// Inherits Screen for NotifyOfPropertyChange, which drives the bindings, and for TryClose,
    /// which FecharTela uses to close the window.
    /// </summary>
    public class FechamentoCaixaViewModel : Screen
    {
        #region Variaveis 
        /// <summary>
        /// Set from ObterStatusCaixa and flipped by the open and close paths. It picks the button
        /// text, the icon and the branch taken in AbrirFecharCaixa.
        /// </summary>
        private bool _caixaAberto;
        private readonly Usuario _usuario;
        private readonly int _codigoEmpresa;
        private readonly int _codigoFilial;
        /// <summary>
        /// Running balance that CalcularSaldoTotal adds onto without clearing it, so a caller must
        /// zero it before recomputing. The constructor relies on the default 0, and both open paths
        /// reset it explicitly.
        /// </summary>
        private decimal _saldoTotal;
        private readonly ConversaoValorMoedaServico _conversaoValorMoedaServico;
        /// <summary>
        /// Null when the repository finds no register for the user. The properties and methods
        /// below guard on that null and fall back to empty text, zero or an early return.
        /// </summary>
        private HistoricoCaixa _historicoCaixa;
        private RelayCommand _atalhoFecharTela;
        #endregion
        #region Repositorios

        private readonly IRepositorioBase _repositorio;
        private readonly EmpresaRepositorio _repositorioEmpresa;
        private readonly FinanceiroRepositorio _repositorioFinanceiro;
        private UsuarioRepositorio _usuarioRepositorio;
        #endregion
        /// <summary>
        /// The three wallet lists are filled by ObterMovimentacaoCarteira through Add on the
        /// existing instances, so their setters and change notifications are not involved.
        /// </summary>
        private List<EntradasSaidasItem> _entradasItens = new List<EntradasSaidasItem>();
        private List<EntradasSaidasItem> _saidasItens = new List<EntradasSaidasItem>();
        private List<EntradasSaidasItem> _saldosItens = new List<EntradasSaidasItem>();
        /// <summary>
        /// Cleared and refilled in place by ObterMovimentacoesCaixa. ConferenciaCaixaViewModel
        /// receives this same instance.
        /// </summary>
        private BindableCollection<MovimentacaoCaixa> _movimentacaoCaixa = new BindableCollection<MovimentacaoCaixa>();
        public BindableCollection<MovimentacaoCaixa> MovimentacoesCaixa
        {
            get { return _movimentacaoCaixa; }
            set
            {
                _movimentacaoCaixa = value;
                NotifyOfPropertyChange(() => MovimentacoesCaixa);
            }
        }
        public ICommand AtalhoFecharTela { get { return _atalhoFecharTela; } }

        /// <summary>
        /// Empty text when no register is loaded, so the header shows nothing rather than a code.
        /// </summary>
        public string CodigoCaixa => _historicoCaixa?.Codigo.ToString() ?? "";

        public List<EntradasSaidasItem> SaldosItens
        {
            get { return _saldosItens; }
            set
            {
                _saldosItens = value;
                NotifyOfPropertyChange(() => SaldosItens);
            }
        }
        public List<EntradasSaidasItem> EntradasItens
        {
            get { return _entradasItens; }
            set
            {
                _entradasItens = value;
                NotifyOfPropertyChange(() => EntradasItens);
            }

        }
        public List<EntradasSaidasItem> SaidasItens
        {
            get { return _saidasItens; }
            set
            {
                _saidasItens = value;
                NotifyOfPropertyChange(() => SaidasItens);
            }
        }
        public string DataAbertura => _historicoCaixa?.DataAbertura.ToString() ?? "";
        /// <summary>
        /// Gives three states: empty with no register, the closing date once closed, and the
        /// literal "CAIXA ABERTO" while the closing date is still null.
        /// </summary>
        public string DataFechamento => _historicoCaixa == null ? "" : _historicoCaixa.DataFechamento?.ToString() ?? "CAIXA ABERTO";

        /// <summary>
        /// Once a register is loaded, this shows the name of the user who opened this screen, not
        /// one read from the history row.
        /// </summary>
        public string DescricaoUsuario => _historicoCaixa == null ?  "" : _usuario.NomeUsuario;

        /// <summary>
        /// Compares against the same literal DataFechamento returns, so an open register gets the
        /// first color and a closed or missing one gets the second.
        /// </summary>
        public string CorFonte => DataFechamento == "CAIXA ABERTO" ? "#87C384" : "#484248";
        public string ConteudoBotaoAbrirFecharCaixa => _caixaAberto ? "FECHAR CAIXA" : "ABRIR CAIXA";

        /// <summary>
        /// Loads the company from the repository on every read. It returns true only when the
        /// company exists and its activity is RamoAtividade.CorretorCambio.
        /// </summary>
        public bool VisibilidadeMoeda
        {
            get
            {
                var empresa = _repositorioEmpresa.ObterEmpresa(_codigoEmpresa);
                return empresa != null && empresa.RamoAtividade == RamoAtividade.CorretorCambio;
            }
        }
        /// <summary>
        /// Reads the company and branch configuration on every evaluation, through
        /// ValidarVisibilidadeMovimentacoes.
        /// </summary>
        public Visibility VisibilidadeMovimentacoes { get { return ValidarVisibilidadeMovimentacoes(); } }

        public string IconeAbrirFecharCaixa => _caixaAberto ? "/Mivorio.Empresarial.Design;component/Icones/cadeado.png" : "/Mivorio.Empresarial.Design;component/Icones/cadeado-aberto.png";

        /// <summary>
        /// Zero when there is no register, otherwise the opening value stored on the history row.
        /// </summary>
        public decimal SaldoInicial => _historicoCaixa?.ValorAbertura ?? 0.00m;

        /// <summary>
        /// Exposes the result of the last CalcularSaldoTotal run. FecharCaixa stores it as the
        /// closing value.
        /// </summary>
        public decimal SaldoTotal => _saldoTotal;

        /// <summary>
        /// Recomputed on every read over the whole collection, including the synthetic "Saldo
        /// Inicial" row, so a positive opening value is counted here as an entry.
        /// </summary>
        public decimal SaldoEntrada => MovimentacoesCaixa.Sum(x => x.ValorEntrada);

        /// <summary>
        /// Like SaldoEntrada, this covers the opening row, so a negative opening value shows up as
        /// an exit.
        /// </summary>
        public decimal SaldoSaida => MovimentacoesCaixa.Sum(x => x.ValorSaida);

        /// <summary>
        /// Administrators see the print button. For everyone else it is hidden, though it still
        /// takes up its layout space.
        /// </summary>
        public Visibility VisibilidadeComprovantes { get
            {
                if (!_usuario.Administrador)
                    return Visibility.Hidden;
                return Visibility.Visible;
            } }

        /// <summary>
        /// Set to true by Suprimento when the supplement prompt is accepted. Nothing in this class
        /// sets it back to false.
        /// </summary>
        public bool geraSuprimento { get; set; }
        #region Construtor
        /// <summary>
        /// codigoCaixa defaults to 0 and is handed straight to ObterHistoricoCaixa together with
        /// the user. The repositories built here all share the same IRepositorioBase.
        /// </summary>
        public FechamentoCaixaViewModel(IRepositorioBase repositorio, int codigoUsuario, int codigoEmpresa, int codigoFilial, int codigoCaixa = 0)
        {
            _repositorio = repositorio;
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _repositorioFinanceiro = new FinanceiroRepositorio(repositorio);
            _repositorioEmpresa = new EmpresaRepositorio(repositorio);
            _conversaoValorMoedaServico = new ConversaoValorMoedaServico(repositorio);
            _usuarioRepositorio = new UsuarioRepositorio(repositorio);
            _usuario = _usuarioRepositorio.ObterUsuario(codigoUsuario);
            // Needs _usuario first, because the history is looked up for that user.
            _historicoCaixa = _repositorioFinanceiro.ObterHistoricoCaixa(_usuario,codigoCaixa);
            _atalhoFecharTela = new RelayCommand(
            (object param) =>
            {
                FecharTela();
            });
            // The status must be set before AtualizarInformacoesCaixa so the button text and icon
            // reflect it. The movements must be loaded before the wallet grouping, the balance and
            // the check rows, because all three read MovimentacoesCaixa.
            _caixaAberto = ObterStatusCaixa();
            AtualizarInformacoesCaixa();
            ObterMovimentacoesCaixa();
            ObterMovimentacaoCarteira();
            CalcularSaldoTotal();
            // Runs last. It normalizes currency codes on the movement objects, which does not
            // touch the balances already computed.
            RecarregarDadosCaixa();
        }

        /// <summary>
        /// Deletes this register's ConferenciaCaixa rows with X_CONFERENCIA_CEGA = 0 and writes
        /// them again from the current movements. Because of this, every time the screen opens the
        /// non-blind check rows match the movements, while other rows stay as they were.
        /// </summary>
        private void RecarregarDadosCaixa()
        {
            if (_historicoCaixa != null)
            {
                _repositorioFinanceiro.ObterEntidades<ConferenciaCaixa>($"CD_CAIXA = {_historicoCaixa.Codigo} AND X_CONFERENCIA_CEGA = 0").ToList().ForEach(x => _repositorioFinanceiro.ExcluirEntidade<ConferenciaCaixa>(x));
                GravarMovimentacoesConferenciaCaixa();
            }
        }

        /// <summary>
        /// Walks the movements by date and stores the cumulative balance on each one, without
        /// reordering the collection itself. For example, an opening entry of 100, then an entry of
        /// 50, then an exit of 30 gives balances of 100, 150 and 120, and _saldoTotal ends at 120.
        /// </summary>
        private void CalcularSaldoTotal()
        {
            foreach (var movimentacaoCaixa in MovimentacoesCaixa.OrderBy(x => x.DataMovimentacao))
            {
                movimentacaoCaixa.Saldo = _saldoTotal + (movimentacaoCaixa.ValorEntrada - movimentacaoCaixa.ValorSaida);
                _saldoTotal = movimentacaoCaixa.Saldo;
            }
        }
        #endregion
        #region Metodos
        /// <summary>
        /// With no history the register counts as closed. Otherwise it is open while the closing
        /// date is still null.
        /// </summary>
        private bool ObterStatusCaixa()
        {
            if (_historicoCaixa == null)
                return false;
            return _historicoCaixa.DataFechamento == null;
        }

        /// <summary>
        /// In blind-check mode, only a user who is both an administrator and flagged ConfereCaixa
        /// sees the movements. In every other mode everyone sees them.
        /// </summary>
        private Visibility ValidarVisibilidadeMovimentacoes()
        {
            if (_repositorioFinanceiro.ObterConfiguracao(_codigoEmpresa, _codigoFilial).ModoConferenciaCaixa == ModoConferenciaCaixa.Cega)
            {
                if (!_usuario.Administrador || !_usuario.ConfereCaixa)
                    return Visibility.Hidden;
                return Visibility.Visible;
            }
            return Visibility.Visible;
        }

        /// <summary>
        /// Asks about a cash supplement first. If that prompt is accepted, ValidarMensagemCondicoes
        /// has already closed the screen and the opening dialog is skipped.
        /// </summary>
        private void AbrirCaixa()
        {
            if (!Suprimento())
            {
                var caixa = new CaixaMensagemViewModel(400, 750, "Deseja realizar a Abertura do Caixa?", 14, "Sim", "Não",Visibility.Visible,Visibility.Visible);
                new WindowManager().ShowDialog(caixa);
                if (caixa.Resposta == CaixaMensagemResposta.Sim)
                {
                    // A user without a cash account cannot open a register. The dialog only
                    // informs the user, and nothing is written.
                    if (_usuario.CodigoContaCorrente == null)
                    {
                        caixa = new CaixaMensagemViewModel(400, 750, "Caixa não pode ser aberto!  \nO usuário não possui uma conta caixa configurada!", 14, "", "Fechar",Visibility.Hidden, Visibility.Visible);
                        new WindowManager().ShowDialog(caixa);
                        return;
                    }
                    // The opening value comes from the repository for this user, and the closing
                    // value starts at zero until FecharCaixa fills it.
                    var historico = new HistoricoCaixa
                    {
                        CodigoUsuario = _usuario.Codigo,
                        DataAbertura = DateTime.Now,
                        DataFechamento = null,
                        ValorAbertura = _repositorioFinanceiro.ObterValorAberturaCaixa(_usuario.Codigo),
                        ValorFechamento = 0.00m
                    };
                    var codigo = _repositorioFinanceiro.CadastrarEntidade(historico);
                    // Reloads the row by its new code so the screen works with the values as the
                    // repository stored them.
                    _historicoCaixa = _repositorioFinanceiro.ObterHistoricoCaixa(codigo);
                    _caixaAberto = true;
                    AtualizarInformacoesCaixa();
                    ObterMovimentacoesCaixa();
                    // Zeroed before recalculating, because CalcularSaldoTotal accumulates onto the
                    // current value.
                    _saldoTotal = 0.00m;
                    CalcularSaldoTotal();
                }
            }
        }
        /// <summary>
        /// First rewrites currency code 1 or null as 0 with a blank description, on the displayed
        /// objects themselves. It then writes one check row per pair of wallet description and
        /// currency, where RegistradoSistema is the group's entries minus its exits. With no drawer
        /// count yet, FaltaSobra is the negative of that: for entries of 200 and exits of 50 it
        /// gives 150 and -150. A wallet or currency code of 0 is stored as null.
        /// </summary>
        private void GravarMovimentacoesConferenciaCaixa()
        {
            foreach (var movimentacaoCaixa in MovimentacoesCaixa.OrderBy(x => x.DataMovimentacao))
            {
                if (movimentacaoCaixa.CodigoMoeda == 1 || movimentacaoCaixa.CodigoMoeda == null)
                {
                    movimentacaoCaixa.CodigoMoeda = 0;
                    movimentacaoCaixa.DescricaoMoeda = "";
                }
            }
            MovimentacoesCaixa.Where(y => y.DescricaoCarteira != "").GroupBy(x => new
            {
                x.DescricaoCarteira,
                x.CodigoMoeda
            }).ToList().ForEach(a =>
            {
                _repositorioFinanceiro.CadastrarEntidade(new ConferenciaCaixa
                {
                    CodigoCaixa = _historicoCaixa.Codigo,
                    CodigoCarteira = a.FirstOrDefault().CodigoCarteira != 0 ? a.FirstOrDefault().CodigoCarteira : null,
                    CodigoMoeda = a.FirstOrDefault().CodigoMoeda != 0 ? a.FirstOrDefault().CodigoMoeda : null,
                    DataAtualizacao = DateTime.Now,
                    DataCadastro = DateTime.Now,
                    FaltaSobra = 0.00m - a.Sum(i => i.ValorEntrada - i.ValorSaida),
                    RegistradoSistema = a.Sum(i => i.ValorEntrada - i.ValorSaida),
                    ValorGaveta = 0.00m,
                    ValorMoeda = 0.00m,
                    UtilizaConferenciaCega = false
                });
            });
        }

        /// <summary>
        /// Groups the movements with a non-empty wallet description and sums their values per
        /// wallet. For example, CAIXA with entries of 300 and exits of 120 lands in all three
        /// lists, with values 300, 120 and a balance of 180. A wallet goes to the exits list when
        /// its exits are nonzero, to the entries list when its entries are positive, and to the
        /// balances list when either holds.
        /// </summary>
        private void ObterMovimentacaoCarteira()
        {
            var soma = MovimentacoesCaixa.Where(y => y.DescricaoCarteira != "").GroupBy(i => i.DescricaoCarteira).Select(x => new MovimentacaoCaixa
            {
                DescricaoCarteira = x.First().DescricaoCarteira,
                ValorEntrada = x.Sum(a => a.ValorEntrada),
                ValorSaida = x.Sum(a => a.ValorSaida),
                ValorJuro = x.Sum(a => a.ValorJuro),
                ValorDesconto = x.Sum(a => a.ValorDesconto),
                ValorMulta = x.Sum(a => a.ValorMulta),
                ValorAcrescimo = x.Sum(a => a.ValorAcrescimo),
                ValorDeducoes = x.Sum(a => a.ValorDeducoes),
            }).ToList();
            soma.Where(x => x.ValorSaida != 0).ToList().ForEach(x => SaidasItens.Add(ObterEntradasItens(x, x.ValorSaida)));
            soma.Where(x => x.ValorEntrada > 0).ToList().ForEach(x => EntradasItens.Add(ObterEntradasItens(x, x.ValorEntrada)));
            soma.Where(x => x.ValorSaida != 0 || x.ValorEntrada > 0).ToList().ForEach(x => SaldosItens.Add(ObterEntradasItens(x, x.ValorEntrada - x.ValorSaida)));
        }

        /// <summary>
        /// Formats the wallet value as N2 text under the current culture. CreateSqlQuery later
        /// turns it back into a number by removing periods and changing the comma to a period,
        /// which matches a culture whose group separator is a period and whose decimal separator is
        /// a comma.
        /// </summary>
        private EntradasSaidasItem ObterEntradasItens(MovimentacaoCaixa movimentacao, decimal valorCarteira)
        {
            return new EntradasSaidasItem
            {
                DescricaoCarteira = movimentacao.DescricaoCarteira,
                ValorCarteira = valorCarteira.ToString("N2"),
                ValorJuro = movimentacao.ValorJuro,
                ValorDesconto = movimentacao.ValorDesconto,
                ValorAcrescimo = movimentacao.ValorAcrescimo,
                ValorMulta = movimentacao.ValorMulta,
                ValorDeducoes = movimentacao.ValorDeducoes
            };
        }

        /// <summary>
        /// Returns without clearing when there is no register, so the existing rows stay. Otherwise
        /// it fetches all six sources by register code before clearing, then adds the opening row
        /// first, followed by each source in a fixed order.
        /// </summary>
        private void ObterMovimentacoesCaixa()
        {
            if (_historicoCaixa == null)
                return;
            var lancamentoDiarios = _repositorioFinanceiro.ObterLancamentosDiario(_historicoCaixa.Codigo);
            var parcelasPagar = _repositorioFinanceiro.ObterMovimentacoesParcelasTitulosAPagar(_historicoCaixa.Codigo);
            var parcelasReceber = _repositorioFinanceiro.ObterMovimentacaoParcelasTitulosAReceber(_historicoCaixa.Codigo);
            var tituloPagarBaixas = _repositorioFinanceiro.ObterTitulosAPagarBaixa(_historicoCaixa.Codigo);
            var tituloReceberBaixas = _repositorioFinanceiro.ObterTitulosAReceberBaixa(_historicoCaixa.Codigo);
            var contaCorrenteTransferencias = _repositorioFinanceiro.ObterTransferencias(_historicoCaixa.Codigo);
            MovimentacoesCaixa.Clear();
            MovimentacoesCaixa.Add(AdicionarSaldoInicial());
            // Diary entries with origin code 17 are kept only when they carry a positive entry
            // value. Entries from every other origin are always kept.
            lancamentoDiarios.Where(a => a.CodigoOrigemDados != 17 || a.ValorEntrada > 0).ToList().ForEach(x => MovimentacoesCaixa.Add(RetornarLancamentoDiario(x)));
            parcelasPagar.ForEach(x => MovimentacoesCaixa.Add(RetornarTituloAPagarParcela(x)));
            parcelasReceber.ForEach(x => MovimentacoesCaixa.Add(RetornarTituloAReceberParcela(x)));
            tituloPagarBaixas.ForEach(x => MovimentacoesCaixa.Add(RetornarTituloAPagarBaixa(x)));
            tituloReceberBaixas.ForEach(x => MovimentacoesCaixa.Add(RetornarTituloAReceberBaixa(x)));
            contaCorrenteTransferencias.ForEach(x => MovimentacoesCaixa.Add(RetornarTransferencias(x)));
        }

        /// <summary>
        /// Splits the signed opening value into one side of the row. For example, 100 gives an
        /// entry of 100, -40 gives an exit of 40, and 0 leaves both at zero. Wallet code 0 becomes
        /// null in the check rows.
        /// </summary>
        private MovimentacaoCaixa AdicionarSaldoInicial()
        {
            return new MovimentacaoCaixa
            {
                DataMovimentacao = _historicoCaixa.DataAbertura,
                CodigoCarteira = 0,
                CodigoMoeda = 0,
                ValorMoeda = 0.00m,
                Saldo = 0.00m,
                DescricaoCarteira = "CAIXA",
                DescricaoMoeda = "",
                Origem = "Saldo Inicial",
                ValorEntrada = _historicoCaixa.ValorAbertura > 0 ?  _historicoCaixa.ValorAbertura : 0.00m,
                ValorSaida = _historicoCaixa.ValorAbertura < 0 ? Math.Abs(_historicoCaixa.ValorAbertura) : 0.00m,
            };
        }

        /// <summary>
        /// Each transfer is one row. Its entry and exit are resolved separately, so a transfer
        /// between two accounts that do not belong to this user shows zero on both sides.
        /// </summary>
        private MovimentacaoCaixa RetornarTransferencias(ContaCorrenteTransferencia transferencia)
        {
            return new MovimentacaoCaixa
            {
                DataMovimentacao = transferencia.DataCadastro,
                CodigoCarteira = 0,
                CodigoMoeda = transferencia.CodigoMoeda,
                ValorEntrada = ObterValorEntradaSaidaTransferencia(transferencia, true),
                ValorSaida = ObterValorEntradaSaidaTransferencia(transferencia, false),
                ValorMoeda = transferencia.ValorMoeda,
                Saldo = 0.00m,
                DescricaoCarteira = "CAIXA",
                DescricaoMoeda = transferencia.CodigoMoeda != 1 ? _repositorioFinanceiro.ObterMoeda(transferencia.CodigoMoeda)?.Descricao ?? "" : "",
                Origem = $"Transfêrencia {transferencia.Codigo}"
            };
        }

        /// <summary>
        /// Returns the full transfer value only when the relevant side's account matches: the entry
        /// account when isEntrada is true, otherwise the exit account. For example, with the user's
        /// account 5, a transfer from 8 into 5 gives an entry of the full value and an exit of 0.
        /// When the user is flagged ConfereCaixa but has no account, the account of the user who
        /// recorded the transfer is compared instead. Comparisons against a null account never
        /// match.
        /// </summary>
        private decimal ObterValorEntradaSaidaTransferencia(ContaCorrenteTransferencia transferencia, bool isEntrada)
        {
            //  Verificar se o usuario tem flag de conferencia de caixa
            if (_usuario.ConfereCaixa)
            {
                //  Verificar se o usuario tiver a conta null, pega a conta do usuario que da entrada e/ou saida
                if (_usuario.CodigoContaCorrente == null)
                {
                    var usuario = _usuarioRepositorio.ObterUsuario(transferencia.CodigoUsuario);
                    if (usuario != null && usuario.CodigoContaCorrente > 0)
                        if (usuario.CodigoContaCorrente == (isEntrada ? transferencia.CodigoContaCorrenteEntrada : transferencia.CodigoContaCorrenteSaida))
                            return transferencia.ValorTransferencia;
                }
            }
            //  Verificar se o usuario tiver a contaCorrente preenchida, pega o valor da transferencia
            if (_usuario.CodigoContaCorrente > 0)
                if (_usuario.CodigoContaCorrente == (isEntrada ? transferencia.CodigoContaCorrenteEntrada : transferencia.CodigoContaCorrenteSaida))
                    return transferencia.ValorTransferencia;
            return 0.00m;
        }

        /// <summary>
        /// The entry value adds interest, fine and other additions to the payment, then subtracts
        /// the discount and other deductions. For example, 100 + 5 + 2 - 3 + 0 - 1 gives 103.
        /// </summary>
        private MovimentacaoCaixa RetornarTituloAReceberBaixa(TituloReceberBaixa tituloReceberBaixa)
        {
            var tituloMovimentacao =  new MovimentacaoCaixa
            {
                DataMovimentacao = tituloReceberBaixa.DataCadastro
                ,CodigoCarteira = 0
                ,CodigoMoeda = tituloReceberBaixa.CodigoMoeda
                ,ValorEntrada = tituloReceberBaixa.ValorPagamento + tituloReceberBaixa.ValorJuros + tituloReceberBaixa.ValorMulta - tituloReceberBaixa.ValorDesconto +
                                tituloReceberBaixa.ValorOutrosAcrescimos - tituloReceberBaixa.ValorOutrasDeducoe
                ,ValorSaida = 0.00m
            };
            // Only the bare payment is converted, and only for currencies other than 1. Passing
            // the result through N2 text and back rounds it to two decimals, and a null conversion
            // becomes zero.
            tituloMovimentacao.ValorMoeda = Convert.ToDecimal((tituloReceberBaixa.CodigoMoeda == 1 ? 0.00m : (_conversaoValorMoedaServico.ConverterValorReal(tituloReceberBaixa.ValorPagamento, tituloReceberBaixa.CodigoMoeda) ?? 0.00m)).ToString("N2"));
            tituloMovimentacao.Saldo = 0.00m;
            tituloMovimentacao.DescricaoCarteira = "CAIXA";
            tituloMovimentacao.DescricaoMoeda = (tituloReceberBaixa.CodigoMoeda != 1 ? (_repositorioFinanceiro.ObterMoeda(tituloReceberBaixa.CodigoMoeda)?.Descricao ?? "") : "");
            // If the title is not found, the origin reads "Baixa de Título " with no number after
            // it.
            tituloMovimentacao.Origem ="Baixa de Título "+ _repositorioFinanceiro.ObterTituloAReceber(tituloReceberBaixa.CodigoLancamento)?.NumeroDocumento;
            tituloMovimentacao.ValorJuro = tituloReceberBaixa.ValorJuros;
            tituloMovimentacao.ValorMulta = tituloReceberBaixa.ValorMulta;
            tituloMovimentacao.ValorDesconto = tituloReceberBaixa.ValorDesconto;
            tituloMovimentacao.ValorAcrescimo = tituloReceberBaixa.ValorOutrosAcrescimos;
            tituloMovimentacao.ValorDeducoes = tituloReceberBaixa.ValorOutrasDeducoe;
            return tituloMovimentacao;
        }

        /// <summary>
        /// Mirrors the receivable settlement but records the total as an exit. A null currency
        /// becomes 0 here, which is not 1, so the conversion and description lookups still run with
        /// 0.
        /// </summary>
        private MovimentacaoCaixa RetornarTituloAPagarBaixa(TituloPagarBaixa tituloPagarBaixa)
        {
            var tituloMovimentacao = new MovimentacaoCaixa
            {
                DataMovimentacao = tituloPagarBaixa.DataCadastro,
                CodigoCarteira = 0,
                CodigoMoeda = tituloPagarBaixa.CodigoMoeda ?? 0,
                ValorEntrada = 0.00m,
                ValorSaida = tituloPagarBaixa.ValorPagamento + tituloPagarBaixa.ValorJuros + tituloPagarBaixa.ValorMulta - tituloPagarBaixa.ValorDesconto + tituloPagarBaixa.ValorOutrosAcrescimos - tituloPagarBaixa.ValorOutrasDeducoes,
                ValorMoeda = Convert.ToDecimal((tituloPagarBaixa.CodigoMoeda != 1 ? (_conversaoValorMoedaServico.ConverterValorReal(tituloPagarBaixa.ValorPagamento, tituloPagarBaixa.CodigoMoeda ?? 0) ?? 0.00m) : 0.00m).ToString("N2")),
                Saldo = 0.00m,
                DescricaoCarteira = "CAIXA",
                DescricaoMoeda = (tituloPagarBaixa.CodigoMoeda != 1 ? (_repositorioFinanceiro.ObterMoeda(tituloPagarBaixa.CodigoMoeda ?? 0)?.Descricao ?? "") : ""),
                Origem = "Baixa de Título " + _repositorioFinanceiro.ObterTituloAPagar(tituloPagarBaixa.CodigoLancamento)?.NumeroDocumento,
                ValorJuro = tituloPagarBaixa.ValorJuros,
                ValorMulta = tituloPagarBaixa.ValorMulta,
                ValorDesconto = tituloPagarBaixa.ValorDesconto,
                ValorAcrescimo = tituloPagarBaixa.ValorOutrosAcrescimos,
                ValorDeducoes = tituloPagarBaixa.ValorOutrasDeducoes
            };
            return tituloMovimentacao;
        }

        /// <summary>
        /// The repository already returns these parcels as MovimentacaoCaixa. The copy fills the
        /// wallet and currency descriptions, converts the entry value, and derives the origin text
        /// from the origin code.
        /// </summary>
        private MovimentacaoCaixa RetornarTituloAReceberParcela(MovimentacaoCaixa tituloMovimentacao)
        {
            var tituloRetorno =  new MovimentacaoCaixa
            {
                DataMovimentacao = tituloMovimentacao.DataMovimentacao
                , CodigoCarteira = tituloMovimentacao.CodigoCarteira ?? 0
                ,CodigoMoeda = tituloMovimentacao.CodigoMoeda ?? 0
                ,ValorEntrada = tituloMovimentacao.ValorEntrada
                ,ValorSaida = 0.00m
                ,ValorMoeda = Convert.ToDecimal((tituloMovimentacao.CodigoMoeda != 1 ? (_conversaoValorMoedaServico.ConverterValorReal(tituloMovimentacao.ValorEntrada, tituloMovimentacao.CodigoMoeda ?? 0) ?? 0.00m) : 0.00m).ToString("N2"))
                ,Saldo = 0.00m
                ,DescricaoCarteira = _repositorioFinanceiro.ObterCarteira(tituloMovimentacao.CodigoCarteira ?? 0)?.Descricao ?? ""
                ,DescricaoMoeda = (tituloMovimentacao.CodigoMoeda != 1 ? (_repositorioFinanceiro.ObterMoeda(tituloMovimentacao.CodigoMoeda ?? 0)?.Descricao ?? "") : "")
                ,Origem = ObterOrigemMovimentacao(tituloMovimentacao)
            };
            return tituloRetorno;
        }

        /// <summary>
        /// Unlike the receivable version, this keeps the wallet code as it is, including null. The
        /// origin text is set only for origin code 16 and is empty otherwise.
        /// </summary>
        private MovimentacaoCaixa RetornarTituloAPagarParcela(MovimentacaoCaixa tituloMovimentacao)
        {
            var tituloRetorno =  new MovimentacaoCaixa
            {
                DataMovimentacao = tituloMovimentacao.DataMovimentacao
                ,CodigoCarteira = tituloMovimentacao.CodigoCarteira
                ,CodigoMoeda = tituloMovimentacao.CodigoMoeda ?? 0
                ,ValorEntrada = 0.00m
                ,ValorSaida = tituloMovimentacao.ValorSaida
                ,ValorMoeda = Convert.ToDecimal((tituloMovimentacao.CodigoMoeda != 1 ? (_conversaoValorMoedaServico.ConverterValorReal(tituloMovimentacao.ValorSaida, tituloMovimentacao.CodigoMoeda ?? 0) ?? 0.00m) : 0.00m).ToString("N2"))
                ,Saldo = 0.00m
                ,DescricaoCarteira = _repositorioFinanceiro.ObterCarteira(tituloMovimentacao.CodigoCarteira ?? 0)?.Descricao ?? ""
                ,DescricaoMoeda = (tituloMovimentacao.CodigoMoeda != 1 ? (_repositorioFinanceiro.ObterMoeda(tituloMovimentacao.CodigoMoeda ?? 0)?.Descricao ?? "") : "")
                ,Origem = tituloMovimentacao.CodigoOrigemDados == 16 ? $"NF Compra {tituloMovimentacao.NumeroDocumento}" : ""
            };
            return tituloRetorno;
        }

        /// <summary>
        /// When there is no positive entry, the exit value is converted for ValorMoeda, otherwise
        /// the entry value. No wallet code is set, and the origin code is copied so the wallet
        /// grouping and the origin text can use it.
        /// </summary>
        private MovimentacaoCaixa RetornarLancamentoDiario(LancamentoDiario lancamentoDiario)
        {
            return new MovimentacaoCaixa
            {
                CodigoMoeda = lancamentoDiario.CodigoMoeda ?? 0,
                DataMovimentacao = lancamentoDiario.DataCadastro,
                ValorEntrada = lancamentoDiario.ValorEntrada,
                ValorSaida = lancamentoDiario.ValorSaida,
                ValorMoeda = Convert.ToDecimal(((lancamentoDiario.CodigoMoeda == 1 ? 0.00m : (lancamentoDiario.ValorEntrada <= 0 ? (_conversaoValorMoedaServico.ConverterValorReal(lancamentoDiario.ValorSaida, lancamentoDiario.CodigoMoeda ?? 0) ?? 0.00m) : (_conversaoValorMoedaServico.ConverterValorReal(lancamentoDiario.ValorEntrada, lancamentoDiario.CodigoMoeda ?? 0) ?? 0.00m)))).ToString("N2")),
                Saldo = 0.00m,
                DescricaoMoeda = (lancamentoDiario.CodigoMoeda != 1 ? (_repositorioFinanceiro.ObterMoeda(lancamentoDiario.CodigoMoeda ?? 0)?.Descricao ?? "") : ""),
                DescricaoCarteira = "CAIXA",
                CodigoOrigemDados = lancamentoDiario.CodigoOrigemDados,
                Origem = ObterOrigemMovimentacao(lancamentoDiario),
            };
        }

        /// <summary>
        /// After confirmation, it stamps the closing time, stores the current SaldoTotal as the
        /// closing value, and persists the history. It then closes this screen and opens a fresh
        /// one with the default register code, so the new screen looks up the user's register
        /// again.
        /// </summary>
        private void FecharCaixa()
        {
            Thread.Sleep(TimeSpan.FromSeconds(2));
            var caixa = new CaixaMensagemViewModel(400, 750, "Deseja realizar o Fechamento do Caixa?", 14, "Sim", "Não",Visibility.Visible,Visibility.Visible);
            new WindowManager().ShowDialog(caixa);
            if (caixa.Resposta == CaixaMensagemResposta.Sim)
            {
                _historicoCaixa.DataFechamento = DateTime.Now;
                _historicoCaixa.ValorFechamento = SaldoTotal;
                _repositorioFinanceiro.AtualizarEntidade(_historicoCaixa);
                _caixaAberto = false;
                AtualizarInformacoesCaixa();
                FecharTela();
                Thread.Sleep(TimeSpan.FromSeconds(2));
                var view = new FechamentoCaixaViewModel(_repositorio, _usuario.Codigo, _codigoEmpresa, _codigoFilial);
                new WindowManager().ShowDialog(view);
            }

        }

        /// <summary>
        /// Raises change notifications for the header fields that depend on _historicoCaixa and
        /// _caixaAberto, so the bindings reread them after an open or close.
        /// </summary>
        private void AtualizarInformacoesCaixa()
        {
            NotifyOfPropertyChange(() => CodigoCaixa);
            NotifyOfPropertyChange(() => DataAbertura);
            NotifyOfPropertyChange(() => DataFechamento);
            NotifyOfPropertyChange(() => DescricaoUsuario);
            NotifyOfPropertyChange(() => CorFonte);
            NotifyOfPropertyChange(() => ConteudoBotaoAbrirFecharCaixa);
            NotifyOfPropertyChange(() => IconeAbrirFecharCaixa);
            NotifyOfPropertyChange(() => SaldoInicial);
        }

        /// <summary>
        /// Each check is a separate if statement on a distinct code, so at most one label applies.
        /// An unknown code leaves the text empty. For diary entries, origin 0 uses the entry's own
        /// code instead of the document number, so code 42 gives "Lançamento Diário 42".
        /// </summary>
        private string ObterOrigemMovimentacao(object movimento)
        {
            var retorno = string.Empty;
            if (movimento is MovimentacaoCaixa movimentocaixa)
            {
                if (movimentocaixa.CodigoOrigemDados == (int)OrigemDados.NotaFiscal)//Venda NF
                    retorno = $"NF Venda {movimentocaixa.NumeroDocumento}";
                if (movimentocaixa.CodigoOrigemDados == 0)
                    retorno = $"Contas a Receber {movimentocaixa.NumeroDocumento}";
                if (movimentocaixa.CodigoOrigemDados == (int)OrigemDados.OutrasNotas)
                    retorno = $"Outras NF {movimentocaixa.NumeroDocumento}";
                if (movimentocaixa.CodigoOrigemDados == 17)//Venda PDV
                    retorno = $"Venda PDV {movimentocaixa.NumeroDocumento}";

            }
            else if (movimento is LancamentoDiario lancamentoDiario)
            {
                var numeroNota = lancamentoDiario.CodigoOrigemDados != 0 ? lancamentoDiario.NumeroDocumento : lancamentoDiario.Codigo.ToString();
                if (lancamentoDiario.CodigoOrigemDados == (int)OrigemDados.NotaFiscal)//Venda NF
                    retorno = $"NF Venda {numeroNota}";
                if (lancamentoDiario.CodigoOrigemDados == (int)OrigemDados.OutrasNotas)
                    retorno = $"Outras NF {numeroNota}";
                if (lancamentoDiario.CodigoOrigemDados == 0)
                    retorno = $"Lançamento Diário {numeroNota}";
                if (lancamentoDiario.CodigoOrigemDados == 17)//Venda PDV
                    retorno = $"Venda PDV {numeroNota}";
                if (lancamentoDiario.CodigoOrigemDados == 16)
                    retorno = $"NF Compra {numeroNota}";
            }
            return retorno;
        }

        /// <summary>
        /// Closes the screen before returning true, so a caller that gets true is working on a view
        /// that is already closing.
        /// </summary>
        private bool ValidarMensagemCondicoes(string mensagem)
        {
            if (AbrirCaixaMensagemCondicoes(mensagem, "Sim", "Não") == CaixaMensagemResposta.Sim)
            {
                FecharTela();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shows the dialog modally and returns the button chosen. botaoUm corresponds to
        /// CaixaMensagemResposta.Sim.
        /// </summary>
        private CaixaMensagemResposta AbrirCaixaMensagemCondicoes(string mensagem, string botaoUm, string botaoDois)
        {
            var caixa = new CaixaMensagemViewModel(500, 200, mensagem, 14, botaoUm, botaoDois,Visibility.Visible,Visibility.Visible);
            new WindowManager().ShowDialog(caixa);
            return caixa.Resposta;
        }

        /// <summary>
        /// The first button, "Resumido", comes back as Sim and prints the summary. Any other answer
        /// prints the full report. Nothing happens without a register.
        /// </summary>
        private void Condicoes(string mensagem)
        {
            if (_historicoCaixa != null)
            {
                var resp = AbrirCaixaMensagemCondicoes(mensagem, "Resumido", "Completo");
                if (resp == CaixaMensagemResposta.Sim)
                    ImprimirMovimentacoesCaixaResumido();
                else
                    ImprimirMovimentacoesCaixa();
            }
        }

        /// <summary>
        /// Empties the temporary table without a filter and then inserts one row per movement.
        /// Decimal commas are changed to periods in the SQL, and text has its quotes doubled. The
        /// layout file is loaded from rpt\grafico under the application's base folder and refreshed
        /// before printing.
        /// </summary>
        private void ImprimirMovimentacoesCaixa()
        {
            if (_historicoCaixa == null)
                return;
            var relatorio = new RelatorioServico(ConexaoAtualSingleton.ObterInstancia);
            var documento = new CrystalDecisions.CrystalReports.Engine.ReportDocument();

            var Sql = "DELETE FROM  DBO.TMP_REL_FECHAMENTO_COMPLETO ";
            _repositorioFinanceiro.ExecutarComando(Sql);

            foreach (MovimentacaoCaixa movimentacaoCaixa in MovimentacoesCaixa)
            {             

                Sql = "INSERT INTO DBO.TMP_REL_FECHAMENTO_COMPLETO( DT_MOVIMENTACAO, CD_CARTEIRA, CD_MOEDA, DS_CARTEIRA, VL_ENTRADA, VL_SAIDA, VL_MOEDA, VL_SALDO, DS_MOEDA, DS_ORIGEM, CD_USUARIO, VL_JUROS, VL_MULTAS, VL_DESCONTOS, VL_ACRESCIMOS, VL_DEDUCOES)" + string.Format(" VALUES ('{0}' , '{1}','{2}', '{3}',", movimentacaoCaixa.DataMovimentacao, movimentacaoCaixa.CodigoCarteira, movimentacaoCaixa.CodigoMoeda, EscaparTextoParaQuery(movimentacaoCaixa.DescricaoCarteira)) + " " + System.Convert.ToString(movimentacaoCaixa.ValorEntrada).Replace(",", ".") + " , " + System.Convert.ToString(movimentacaoCaixa.ValorSaida).Replace(",", ".") + " , " + System.Convert.ToString(movimentacaoCaixa.ValorMoeda).Replace(",", ".") + " , " + string.Format("{0} ,'{1}', '{2}' , {3}, {4}, {5}, {6}, {7}, {8})", System.Convert.ToString(movimentacaoCaixa.Saldo).Replace(",", "."), EscaparTextoParaQuery(movimentacaoCaixa.DescricaoMoeda), EscaparTextoParaQuery(movimentacaoCaixa.Origem), _usuario.Codigo, System.Convert.ToString(movimentacaoCaixa.ValorJuro).Replace(",", "."), System.Convert.ToString(movimentacaoCaixa.ValorMulta).Replace(",", "."), System.Convert.ToString(movimentacaoCaixa.ValorDesconto).Replace(",", "."), System.Convert.ToString(movimentacaoCaixa.ValorAcrescimo).Replace(",", "."), System.Convert.ToString(movimentacaoCaixa.ValorDeducoes).Replace(",", "."));
                _repositorioFinanceiro.ExecutarComando(Sql);
                Sql = String.Empty;
            }
           
            documento.Load(AppDomain.CurrentDomain.BaseDirectory + "rpt" + "\\" + "grafico" + "\\" + "rel_Fechamento_Caixa_Completo.lay");
            documento.Refresh();
            relatorio.ImprimirRelatorioImpressaoPadrao(documento);

        }

        /// <summary>
        /// PopularDadosTmp must run before Refresh so the layout reads the rows written for this
        /// register.
        /// </summary>
        private void ImprimirMovimentacoesCaixaResumido()
        {
            if (_historicoCaixa == null)
                return;
            PopularDadosTmp();
            var documento = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
            var relatorio = new RelatorioServico(ConexaoAtualSingleton.ObterInstancia);
            documento.Load(AppDomain.CurrentDomain.BaseDirectory + "rpt" + "\\" + "grafico" + "\\" + "rel_Fechamento_CaixaResumido.lay");
            documento.Refresh();
            relatorio.ImprimirRelatorioImpressaoPadrao(documento);
        }

        /// <summary>
        /// Writes the "Saldo Inicial" row first, then one row per wallet in each list. Each row
        /// carries the matching screen total (SaldoEntrada, SaldoSaida or SaldoTotal) as its origin
        /// value. The flag passed as true for exits and balances zeroes their interest, fine,
        /// discount, addition and deduction columns, so those amounts appear only on entry rows.
        /// </summary>
        private void PopularDadosTmp()
        {
            var codigoContaCorrente = _repositorio.BuscarPorQueryGerador<Usuario>(_usuario.Codigo).CodigoContaCorrente;

            _repositorioFinanceiro.ExecutarComando("DELETE FROM  DBO.TMP_REL_FECHAMENTO");
            _repositorioFinanceiro.ExecutarComando(CreateSqlQuery(new EntradasSaidasItem(), SaldoInicial, "Saldo Inicial", codigoContaCorrente, true));

            EntradasItens.ForEach(x => _repositorioFinanceiro.ExecutarComando(CreateSqlQuery(x, SaldoEntrada, "(+) Entradas", codigoContaCorrente, false, false)));
            SaidasItens.ForEach(x => _repositorioFinanceiro.ExecutarComando(CreateSqlQuery(x, SaldoSaida, "(-) Saídas", codigoContaCorrente, false, true)));
            SaldosItens.ForEach(x => _repositorioFinanceiro.ExecutarComando(CreateSqlQuery(x, SaldoTotal, "(=) Saldo", codigoContaCorrente, false, true)));
        }

        /// <summary>
        /// Turns a decimal into SQL numeric text by swapping a culture decimal comma for a period.
        /// For example, 12,5 becomes 12.5.
        /// </summary>
        private string ValidarValorDecimalParaQuery(decimal valor)
        {
           return Convert.ToString(valor).Replace(",", ".");
        }

        /// <summary>
        /// Doubles single quotes so the text stays inside a quoted SQL literal. Null stays null.
        /// </summary>
        private string EscaparTextoParaQuery(string texto)
        {
            return texto?.Replace("'", "''");
        }

        /// <summary>
        /// Opens a register without the supplement prompt. It refuses when a register is already
        /// open or the user has no cash account, and reports success with the new register code.
        /// Any exception from the dialogs or repositories is caught and replaced with a generic
        /// failure message.
        /// </summary>
        public void AbrirCaixaPDV()
        {
            var caixa = new CaixaMensagemViewModel(400, 750, "Deseja realizar a Abertura do Caixa?", 14, "Sim", "Não",
                Visibility.Visible, Visibility.Visible);
            try
            {
                new WindowManager().ShowDialog(caixa);
                if (caixa.Resposta == CaixaMensagemResposta.Sim)
                {
                    if (_caixaAberto)
                    {
                        caixa = new CaixaMensagemViewModel(400, 750, "O Caixa Já Está Aberto !", 14, "", "Fechar",
                            Visibility.Hidden, Visibility.Visible);
                        new WindowManager().ShowDialog(caixa);
                        return;
                    }

                    if (_usuario.CodigoContaCorrente == null)
                    {
                        caixa = new CaixaMensagemViewModel(400, 750,
                            "Caixa não pode ser aberto!  \nO usuário não possui uma conta caixa configurada!", 14, "",
                            "Fechar", Visibility.Hidden, Visibility.Visible);
                        new WindowManager().ShowDialog(caixa);
                        return;
                    }
                    else
                    {
                        var historico = new HistoricoCaixa
                        {
                            CodigoUsuario = _usuario.Codigo,
                            DataAbertura = DateTime.Now,
                            DataFechamento = null,
                            ValorAbertura = _repositorioFinanceiro.ObterValorAberturaCaixa(_usuario.Codigo),
                            ValorFechamento = 0.00m
                        };
                        var codigo = _repositorioFinanceiro.CadastrarEntidade(historico);
                        _historicoCaixa = _repositorioFinanceiro.ObterHistoricoCaixa(codigo);
                        _caixaAberto = true;
                        AtualizarInformacoesCaixa();
                        ObterMovimentacoesCaixa();
                        _saldoTotal = 0.00m;
                        CalcularSaldoTotal();
                    }

                    // The constructor argument is only the initial capacity. The builder grows as
                    // needed.
                    var sb = new StringBuilder(76);
                    sb.AppendLine($"Abertura do Caixa {_historicoCaixa.Codigo} ");
                    sb.AppendLine("Realizada pelo usuário " + _usuario.NomeUsuario);
                    sb.AppendLine("Concluida com Sucesso!");

                    caixa = new CaixaMensagemViewModel(400, 750, sb.ToString(), 14, "Ok", "Não", Visibility.Visible,
                        Visibility.Hidden);
                    new WindowManager().ShowDialog(caixa);
                }
            }
            catch (Exception)
            {
                // Every failure shows the same text, so the exception itself is not shown or kept.
                var sb = new StringBuilder(126);
                sb.AppendLine("Não Foi Possível Realizar a Abertura do Caixa!");
                sb.AppendLine("Verifique as Configurações do Usuário Ou Se Esse Caixa Já Não Está Aberto!");
                caixa = new CaixaMensagemViewModel(400, 750, sb.ToString(), 14, "Ok", "Não", Visibility.Visible,
                    Visibility.Hidden);
                new WindowManager().ShowDialog(caixa);
            }
        }

        /// <summary>
        /// Chooses the action from the current register state, so the same button opens or closes.
        /// </summary>
        public void AbrirFecharCaixa()
        {
            if (_caixaAberto)
                FecharCaixa();
            else
                AbrirCaixa();
        }

        /// <summary>
        /// Passes the live movement collection, so anything the check screen does to those objects
        /// is visible here.
        /// </summary>
        public void ChamarTelaConferencia()
        {
            if (_historicoCaixa == null)
                return;
            var view = new ConferenciaCaixaViewModel(_repositorio,MovimentacoesCaixa, _codigoEmpresa, _codigoFilial, _historicoCaixa.Codigo, _usuario.Codigo);
            new WindowManager().ShowDialog(view);
        }

        /// <summary>
        /// Screen.TryClose lets the window manager close this screen's window.
        /// </summary>
        public void FecharTela()
        {
            TryClose();
        }

        /// <summary>
        /// The print entry point. It does nothing when no register is loaded, because Condicoes
        /// checks for that.
        /// </summary>
        public void Comprovantes()
        {
            Condicoes("Selecione o tipo de comprovante que deseja imprimir!");
        }

        /// <summary>
        /// Reads the user's account again through BuscarPorQueryGerador, where a null account
        /// converts to 0. It shows the opening balance for that account and asks about a
        /// supplement. Accepting closes the screen and sets geraSuprimento. Because the flag is
        /// never cleared, the result stays true after the first acceptance.
        /// </summary>
        public bool Suprimento()
        {
            var codigoContaCorrente = Convert.ToInt32(_repositorio.BuscarPorQueryGerador<Usuario>(_usuario.Codigo).CodigoContaCorrente);
            var query = $"CD_USUARIO = {_usuario.Codigo} AND (CD_CONTA_CORRENTE = {codigoContaCorrente} )";
            var saldo = _repositorioFinanceiro.ObterSaldoContaCorrente(codigoContaCorrente, query, _usuario.Codigo);
            var resp = ValidarMensagemCondicoes(
                $"Saldo inicial: {saldo} \rDeseja incluir um suprimento de caixa?");
            if (resp)
                geraSuprimento = true;
            return geraSuprimento;
        }

        /// <summary>
        /// Builds one INSERT for TMP_REL_FECHAMENTO. NR_CAIXA gets the register code and CD_CAIXA
        /// gets the given account code. For the opening row, the type label and valorOrigem fill
        /// the wallet columns. Otherwise the wallet's N2 text is turned back into a number, so
        /// "1.234,50" becomes 1234,50 and then 1234.50.
        /// </summary>
        private string CreateSqlQuery(EntradasSaidasItem entradasSaidas, decimal valorOrigem, string tipoEntradaSaida, int? codigoContaCorrente, bool registroInicial = false, bool apenasEntradas = false)
        {
            var sql = new StringBuilder();
            sql.AppendLine("INSERT INTO DBO.TMP_REL_FECHAMENTO(NR_CAIXA, CD_CAIXA, DT_ABERTURA, DT_FECHAMENTO, DS_USUARIO, VL_SALDO_INICIAL, DS_CARTEIRA, VL_CARTEIRA, CD_USUARIO, DS_ORIGEM, VL_ORIGEM, VL_JUROS, VL_MULTAS, VL_DESCONTOS, VL_ACRESCIMOS, VL_DEDUCOES)");
            sql.AppendLine("VALUES (");
            sql.AppendLine($"{_historicoCaixa.Codigo},");
            sql.AppendLine($"{codigoContaCorrente},");
            sql.AppendLine($"'{_historicoCaixa.DataAbertura}',");
            // While the register is open, this column receives the literal "CAIXA ABERTO" rather
            // than a date.
            sql.AppendLine("'" + DataFechamento + "',");
            sql.AppendLine("'" + EscaparTextoParaQuery(_usuario.NomeUsuario) + "',");
            sql.AppendLine($"{ValidarValorDecimalParaQuery(_historicoCaixa.ValorAbertura)},");
            if (!registroInicial)
            {
                sql.AppendLine("'" + EscaparTextoParaQuery(entradasSaidas.DescricaoCarteira) + "',");
                sql.AppendLine($"{Convert.ToString(entradasSaidas.ValorCarteira.Replace(".", "")).Replace(",", ".")},");
            }
            else
            {
                sql.AppendLine("'" + tipoEntradaSaida + "',");
                sql.AppendLine($"{Convert.ToString(valorOrigem).Replace(",", ".")},");
            }
            sql.AppendLine($"{_usuario.Codigo},");
            sql.AppendLine("'" + tipoEntradaSaida + "',");
            sql.AppendLine($"{ValidarValorDecimalParaQuery(valorOrigem)},");
            // When apenasEntradas is true, the five detail amounts are written as 0 whatever the
            // item holds.
            sql.AppendLine($"{ValidarValorDecimalParaQuery(!apenasEntradas ? entradasSaidas.ValorJuro : 0.00m)},");
            sql.AppendLine($"{ValidarValorDecimalParaQuery(!apenasEntradas ? entradasSaidas.ValorMulta : 0.00m)},");
            sql.AppendLine($"{ValidarValorDecimalParaQuery(!apenasEntradas ? entradasSaidas.ValorDesconto : 0.00m)},");
            sql.AppendLine($"{ValidarValorDecimalParaQuery(!apenasEntradas ? entradasSaidas.ValorAcrescimo : 0.00m)},");
            sql.AppendLine(ValidarValorDecimalParaQuery(!apenasEntradas ? entradasSaidas.ValorDeducoes : 0.00m) ?? "");
            sql.AppendLine(")");
            return sql.ToString();
        }
        #endregion
    }
}
