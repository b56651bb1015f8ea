/*
 * Backs a grid for checking one cash register's takings. Check rows for the register are loaded
 * from the repository, and each row is described in the grid by wallet and currency text. Edits to
 * the drawer value or the currency amount recompute the shortage/surplus, save the row and reload
 * the grid. The financial configuration decides between blind and open mode, which sets the row
 * filter, whether differences are shown, and whether clearing resets rows or deletes them. Wallet
 * and currency lookups must be filled before rows load, because rows are joined to them through
 * their "code - description" text. Rows can also be rebuilt from the cash movements and printed
 * through a temporary report table.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Entities.Financeiro.Enumeradores;
using Mivorio.Empresarial.Entities.Usuarios;
using Mivorio.Empresarial.Repositorio.Empresa;
using Mivorio.Empresarial.Repositorio.Financeiro;
using DevExpress.Mvvm;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Negocios.Financeiro;
using Mivorio.Empresarial.Design.Tecnologia.Enums;
using Mivorio.Empresarial.Design.ViewModels.Padrao;
using Mivorio.Empresarial.Negocios.Relatorio;
using Mivorio.Empresarial.Repositorio;
using Mivorio.Empresarial.Repositorio.Usuarios;
using ToastNotifications.Messages;

namespace Mivorio.Empresarial.Design.ViewModels.Financeiro.FechamentoCaixa
{
    /// <summary>
    /// Screen that holds the check rows and the totals, lookups and commands the grid binds to.
    /// </summary>
    public class ConferenciaCaixaViewModel : Screen
    {
        private readonly FinanceiroRepositorio _repositorioFinanceiro;
        private readonly ConversaoValorMoedaServico _conversaoValorMoedaServico;
        /// <summary>
        /// Replaced in the constructor by the caller's movement collection; only
        /// GravarMovimentacoesConferenciaCaixa reads it, to build default rows.
        /// </summary>
        private readonly BindableCollection<MovimentacaoCaixa> _movimentacoesCaixa = new BindableCollection<MovimentacaoCaixa>();
        private bool _modoEdicao;       
        private readonly int _codigoEmpresa;
        private readonly EmpresaRepositorio _empresaRepositorio;
        private readonly int _codigoFilial;
        private readonly int _codigoCaixa;
        private readonly ConfiguracoesFinanceiro _configuracoesFinanceiro;
        /// <summary>
        /// Assigned at the end of the constructor and used only when printing, together with
        /// _usuario.
        /// </summary>
        private readonly IRepositorioBase _repositorio;
        private readonly Usuario _usuario;

        /// <summary>
        /// Runs ValidarColunaAlterada for each edited grid cell, which carries the row, the column
        /// name and the new value.
        /// </summary>
        public ICommand<CellValue> AlteracaoValorColunaComando { get; private set; }
        public ICommand<ConferenciaCaixa> ExcluirLinhaComando { get; private set; }
        /// <summary>
        /// When currency conversion is shown, drawer values are converted amounts, so the header
        /// says they are in reais.
        /// </summary>
        public string CabecalhoValorGaveta => VisibilidadeMoeda ? "Valor Gaveta em Reais" : "Valor gaveta";

        private BindableCollection<ConferenciaCaixa> _conferenciaCaixa = new BindableCollection<ConferenciaCaixa>();
        private ObservableCollection<Carteira> _carteiras = new ObservableCollection<Carteira>();
        private ObservableCollection<Moeda> _moedas = new ObservableCollection<Moeda>();
        public ObservableCollection<Carteira> Carteiras
        {
            get { return _carteiras; }
            set
            {
                _carteiras = value;
                NotifyOfPropertyChange(() => Carteiras);
            }
        }
        public ObservableCollection<Moeda> Moedas
        {
            get { return _moedas; }
            set
            {
                _moedas = value;
                NotifyOfPropertyChange(() => Moedas);
            }
        }
        /// <summary>
        /// In blind mode the system movements are hidden; LimparConferencias also uses this value
        /// to choose between reset and delete.
        /// </summary>
        public Visibility VisibilidadeMovimentacoes => _configuracoesFinanceiro.ModoConferenciaCaixa == ModoConferenciaCaixa.Cega ? Visibility.Hidden : Visibility.Visible;
        /// <summary>
        /// Reads the company from the repository on every access; currency columns apply only to
        /// the supermarket/convenience line of business.
        /// </summary>
        public bool VisibilidadeMoeda => _empresaRepositorio.ObterEmpresa(_codigoEmpresa).RamoAtividade == Entities.Empresa.Enum.RamoAtividade.SupermercadoConveniencia;
        /// <summary>
        /// The blind-mode flag, reused as the database filter value when loading and as
        /// UtilizaConferenciaCega when saving.
        /// </summary>
        public bool VisibilidadeCampoExcluir => _configuracoesFinanceiro.ModoConferenciaCaixa == ModoConferenciaCaixa.Cega;

        public BindableCollection<ConferenciaCaixa> ConferenciasCaixa
        {
            get { return _conferenciaCaixa; }
            set
            {
                _conferenciaCaixa = value;
                NotifyOfPropertyChange(() => ConferenciasCaixa);
            }
        }

        public bool ModoEdicao
        {
            get { return _modoEdicao; }
            set
            {
                _modoEdicao = value;
                NotifyOfPropertyChange(() => ModoEdicao);
            }
        }

        /// <summary>
        /// Totals are recomputed from the collection on every read and format with the current
        /// culture; AtualizarInformacoesConferencia must raise their change notifications after
        /// edits.
        /// </summary>
        public string RegistradoSistemaValorTotal => $"R$ {_conferenciaCaixa.Sum(x => x.RegistradoSistema):n2}";
        public string FaltaSobraValorTotal => $"R$ {_conferenciaCaixa.Sum(x => x.FaltaSobra):n2}";
        public string ValorGavetaValorTotal => $"R$ {_conferenciaCaixa.Sum(x => x.ValorGaveta):n2}";

        /// <summary>
        /// The configuration must be loaded before the rows, because ObterMovimentacaoConferencia
        /// reads VisibilidadeCampoExcluir, which reads _configuracoesFinanceiro.
        /// </summary>
        public ConferenciaCaixaViewModel(IRepositorioBase repositorio, BindableCollection<MovimentacaoCaixa> movimentacoesCaixa, int codigoEmpresa, int codigoFilial, int codigoCaixa, int codigoUsuario)
        {
            //Setar Propriedades
            _codigoEmpresa = codigoEmpresa;
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _codigoCaixa = codigoCaixa;
            _conversaoValorMoedaServico = new ConversaoValorMoedaServico(repositorio);
            _empresaRepositorio = new EmpresaRepositorio(repositorio);
            _repositorioFinanceiro = new FinanceiroRepositorio(repositorio);
            // The configuration is per company and branch, so the codes must be set before this
            // call.
            _configuracoesFinanceiro = _repositorioFinanceiro.ObterConfiguracao(_codigoEmpresa, _codigoFilial);
            _movimentacoesCaixa = movimentacoesCaixa;

            // Wallets and currencies are loaded first, because each loaded row gets its display
            // text by looking up these lists.
            BuscarCarteiras();
            BuscarMoedas();
            ObterMovimentacaoConferencia();

            AlteracaoValorColunaComando = new DelegateCommand<CellValue>(ValidarColunaAlterada);
            ExcluirLinhaComando = new DelegateCommand<ConferenciaCaixa>(arg => { ExcluirConferencia(arg); });

            AtualizarInformacoesConferencia();

            _repositorio = repositorio;
            _usuario = new UsuarioRepositorio(repositorio).ObterUsuario(codigoUsuario);

            Notificador.Dispose();
        }

        /// <summary>
        /// Keeps only wallets marked both sale-only and shown at cash opening/closing, and labels
        /// each one as "code - description", for example "3 - Cartão".
        /// </summary>
        private void BuscarCarteiras()
        {
            _repositorioFinanceiro.ObterCarteiras("")
                .Where(x => x.SomenteVenda && x.ExibirAberturaFechamentoCaixa)
                .ToList().ToList()
                .ForEach(x=>
                {
                    _carteiras.Add(new Carteira
                    {
                        Codigo = x.Codigo, Descricao = $"{x.Codigo} - {x.Descricao}"
                    });
                });

            // Adds a code 0 entry for cash itself. Saved rows store code 0 as null (see
            // RetornarConferenciaCaixaGravar), and null wallet codes load back as this entry.
            _carteiras.Add(new Carteira { Codigo = 0, Descricao = $"0 - CAIXA"});
        }

        /// <summary>
        /// Uses the same "code - description" labels; the grid's Moeda column edits this text, and
        /// ValidarColunaAlterada maps it back to a code.
        /// </summary>
        private void BuscarMoedas()
        {
            _repositorioFinanceiro.ObterMoedas("")
                .ToList()
                .ForEach(x =>
                {
                    Moedas.Add(new Moeda
                    {
                        Codigo = x.Codigo,
                        Descricao = $"{x.Codigo} - {x.Descricao}"
                    });
                });
        }

        /// <summary>
        /// Deletes the row in the repository, then drops it from the grid list. Totals are not
        /// re-notified here.
        /// </summary>
        private void ExcluirConferencia(ConferenciaCaixa conferenciaCaixa)
        {
            //Realizar Exclusão 
            _repositorioFinanceiro.ExcluirEntidade(conferenciaCaixa);
            //Excluir da Lista
            ConferenciasCaixa.Remove(conferenciaCaixa);
            //Recarregar DataGrid
            ConferenciasCaixa.Refresh();
        }

        /// <summary>
        /// Rebuilds the list from stored rows for this register and mode. bool.GetHashCode returns
        /// 1 for true and 0 for false, so blind mode filters on X_CONFERENCIA_CEGA = 1.
        /// </summary>
        private void ObterMovimentacaoConferencia()
        {
            ConferenciasCaixa.Clear();

            _repositorioFinanceiro.ObterEntidades<ConferenciaCaixa>($"CD_CAIXA = {_codigoCaixa} AND X_CONFERENCIA_CEGA = {VisibilidadeCampoExcluir.GetHashCode()}")
                .ToList()
                .ForEach(x =>
                {
                    ConferenciasCaixa.Add(new ConferenciaCaixa
                    {
                        Codigo = x.Codigo,
                        DataAtualizacao = x.DataAtualizacao,
                        DataCadastro = x.DataCadastro,
                        Carteira = _carteiras.FirstOrDefault(y => y.Codigo == x.CodigoCarteira.GetValueOrDefault())?.Descricao ?? "",
                        CodigoCaixa = x.CodigoCaixa,
                        CodigoCarteira = x.CodigoCarteira,
                        CodigoMoeda = x.CodigoMoeda,
                        FaltaSobra = !VisibilidadeCampoExcluir ? x.FaltaSobra : 0,
                        Moeda = x.CodigoMoeda == null ? "" : _moedas.FirstOrDefault(y => y.Codigo == x.CodigoMoeda).Descricao,
                        RegistradoSistema = x.RegistradoSistema,
                        ValorMoeda = x.ValorMoeda,
                        ValorGaveta = x.ValorGaveta
                    });
                });
        }

        /// <summary>
        /// The totals are computed properties with no setters, so their change must be raised here
        /// after any change to the rows.
        /// </summary>
        private void AtualizarInformacoesConferencia()
        {
            NotifyOfPropertyChange(() => ValorGavetaValorTotal);
            NotifyOfPropertyChange(() => FaltaSobraValorTotal);
            NotifyOfPropertyChange(() => RegistradoSistemaValorTotal);
            NotifyOfPropertyChange(() => ConferenciasCaixa);
        }

        /// <summary>
        /// A row needs a wallet text and a nonzero drawer value. A fresh row from
        /// AdicionarConferenciaCaixaEditavel fails here until both are filled in, and the user sees
        /// a warning instead of a save.
        /// </summary>
        private bool ValidarGravacaoConferenciaCaixa(ConferenciaCaixa conferenciaCaixa)
        {
            if (conferenciaCaixa.Carteira == "")
            {
                Notificador.ObterInstancia.ShowWarning("Para Salvar Uma Conferência é Necessário Informar a Carteira");
                return false;
            }

            if (conferenciaCaixa.ValorGaveta == 0)
            {
                Notificador.ObterInstancia.ShowWarning("Para Salvar Uma Conferência é Necessário Informar Valor Contido Na Gaveta");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Changes and returns the same object. The wallet code comes from matching the row's
        /// wallet text against _carteiras. "0 - CAIXA" gives 0, which is stored as null, and
        /// unmatched text leaves null. Both dates are set to now on every call.
        /// </summary>
        private ConferenciaCaixa RetornarConferenciaCaixaGravar(ConferenciaCaixa conferenciaCaixa)
        {
            var codigoCarteira = _carteiras.FirstOrDefault(x => x.Descricao == conferenciaCaixa.Carteira)?.Codigo;
            conferenciaCaixa.DataAtualizacao = DateTime.Now;
            conferenciaCaixa.DataCadastro = DateTime.Now;
            conferenciaCaixa.CodigoCaixa = _codigoCaixa;
            conferenciaCaixa.CodigoCarteira = codigoCarteira == 0 ? null : codigoCarteira;
            conferenciaCaixa.UtilizaConferenciaCega = VisibilidadeCampoExcluir;

            return conferenciaCaixa;
        }

        /// <summary>
        /// Code 0 means the row has not been stored yet. After an insert the new code is read back
        /// from the repository, so later edits of the same row take the update branch.
        /// </summary>
        private void GravarConferencia(ConferenciaCaixa conferenciaCaixa)
        {
            if (!ValidarGravacaoConferenciaCaixa(conferenciaCaixa))
                return;

            conferenciaCaixa = RetornarConferenciaCaixaGravar(conferenciaCaixa);

            if (conferenciaCaixa.Codigo == 0)
            {
                _repositorioFinanceiro.CadastrarEntidade(conferenciaCaixa);
                conferenciaCaixa.Codigo = _repositorioFinanceiro.ObterCodigoUltimaConferenciaCaixa();
                Notificador.ObterInstancia.ShowSuccess("Conferência de Caixa Salva Com Sucesso.");
            }
            else
            {
                conferenciaCaixa.DataAtualizacao = DateTime.Now;
                _repositorioFinanceiro.AtualizarEntidade(conferenciaCaixa);
                Notificador.ObterInstancia.ShowSuccess("Conferência de Caixa Atualizada Com Sucesso.");
            }
        }

        /// <summary>
        /// Turns the cash movements into default check rows, one for each distinct wallet text and
        /// currency code.
        /// </summary>
        private void GravarMovimentacoesConferenciaCaixa()
        {
            // Currency code 1 is set to 0 with an empty description, so those movements group with
            // movements that have code 0. This changes the caller's movement objects.
            foreach (var movimentacao in _movimentacoesCaixa.OrderBy(x => x.DataMovimentacao))
            {
                if (movimentacao.CodigoMoeda == 1)
                {
                    movimentacao.CodigoMoeda = 0;
                    movimentacao.DescricaoMoeda = "";
                }
            }

            // Movements with an empty wallet text are skipped. Example: entries of 100 and 50 and
            // an exit of 30 in one group give RegistradoSistema 120 and FaltaSobra -120, since
            // nothing is in the drawer yet.
            _movimentacoesCaixa.Where(x => x.DescricaoCarteira != "")
                .GroupBy(x => new { x.DescricaoCarteira, x.CodigoMoeda })
                .ToList()
                .ForEach(a => {

                    _repositorioFinanceiro.CadastrarEntidade(new ConferenciaCaixa
                    {
                        CodigoCaixa = _codigoCaixa,
                        DataAtualizacao = DateTime.Now,
                        DataCadastro = DateTime.Now,
                        CodigoCarteira = a.FirstOrDefault()?.CodigoCarteira == 0 ? null : a.FirstOrDefault()?.CodigoCarteira,
                        CodigoMoeda = a.FirstOrDefault()?.CodigoMoeda == 0 ? null : a.FirstOrDefault()?.CodigoMoeda,
                        FaltaSobra = 0 - a.Sum(i => i.ValorEntrada - i.ValorSaida),
                        ValorGaveta = 0,
                        ValorMoeda = 0,
                        RegistradoSistema = a.Sum(i => i.ValorEntrada - i.ValorSaida),
                        UtilizaConferenciaCega = false
                    });
                });
        }

        /// <summary>
        /// Zeroes the drawer and currency values, sets each difference to minus the registered
        /// amount (registered 200 gives -200) and saves every row. It then asks whether to rebuild
        /// rows from the movements.
        /// </summary>
        private void LimparConferenciasPadroes()
        {
            ConferenciasCaixa.ToList().ForEach(x =>
            {
                ConferenciasCaixa.FirstOrDefault(a => a.Codigo == x.Codigo).ValorGaveta = 0;
            });
            ConferenciasCaixa.ToList().ForEach(x =>
            {
                ConferenciasCaixa.FirstOrDefault(a => a.Codigo == x.Codigo).ValorMoeda = 0;
            });
            ConferenciasCaixa.ToList().ForEach(x =>
            {
                ConferenciasCaixa.FirstOrDefault(a => a.Codigo == x.Codigo).FaltaSobra = 0 - x.RegistradoSistema;
            });

            ConferenciasCaixa.Refresh();
            ConferenciasCaixa.ToList().ForEach(x => _repositorioFinanceiro.AtualizarEntidade(x));

            // ShowDialog blocks until the user answers, so Resposta can be read on the next line.
            var caixaMensagem = new CaixaMensagemViewModel(400, 750, "Deseja recarregar os valores das Carteiras?", 14, "Sim", "Não", Visibility.Visible, Visibility.Visible);
            new WindowManager().ShowDialog(caixaMensagem);

            if (caixaMensagem.Resposta == CaixaMensagemResposta.Sim)
            {
                // On "Sim" every stored row is deleted and regenerated from _movimentacoesCaixa,
                // then the grid is reloaded from the repository.
                ConferenciasCaixa.ToList().ForEach(x =>
                {
                    _repositorioFinanceiro.ExcluirEntidade(x);
                });
                GravarMovimentacoesConferenciaCaixa();
                ObterMovimentacaoConferencia();
            }
        }

        /// <summary>
        /// The edited row is already in the list, so a match count above 1 means another row has
        /// the same wallet and currency. In that case the edited row is removed from the grid only,
        /// and a warning is shown.
        /// </summary>
        private bool ValidarNovaConferencia(ConferenciaCaixa conferenciaCaixa)
        {
            if (ConferenciasCaixa.Count > 1 && ConferenciasCaixa
                .Where(x => x.CodigoCarteira == conferenciaCaixa.CodigoCarteira && x.CodigoMoeda == conferenciaCaixa.CodigoMoeda)
                .ToList().Count > 1)
            {
                ConferenciasCaixa.Remove(conferenciaCaixa);
                Notificador.ObterInstancia.ShowWarning("Já Existe um Registro com Esta Carteira/Moeda.");

                return false;
            }

            return true;
        }

        /// <summary>
        /// valorGaveta is the new cell value; zero gives a difference of 0. Otherwise difference =
        /// drawer - registered, rounded through an N2 string. Example: 150.456 - 120 = 30.456,
        /// which becomes "30.46" and then 30.46.
        /// </summary>
        private void ValidacaoValorGaveta(ConferenciaCaixa conferenciaCaixa, decimal valorGaveta)
        {
            ConferenciasCaixa.FirstOrDefault(a => a.Codigo == conferenciaCaixa.Codigo).FaltaSobra = valorGaveta == 0 ? 0 : Convert.ToDecimal((conferenciaCaixa.ValorGaveta - conferenciaCaixa.RegistradoSistema).ToString("N2"));
            ConferenciasCaixa.FirstOrDefault(a => a.Codigo == conferenciaCaixa.Codigo).ValorGaveta = Convert.ToDecimal(conferenciaCaixa.ValorGaveta.ToString("N2"));
            if (!ValidarGravacaoConferenciaCaixa(conferenciaCaixa))
                return;
            // The save is followed by a full reload, so the grid holds fresh objects built from
            // the stored data.
            GravarConferencia(conferenciaCaixa);
            ObterMovimentacaoConferencia();
        }

        /// <summary>
        /// Runs the duplicate check first, so a repeated wallet/currency pair is dropped before any
        /// value is converted or saved.
        /// </summary>
        private void ValidacaoValorMoeda(ConferenciaCaixa conferenciaCaixa, decimal valorGaveta)
        {
            if (!ValidarNovaConferencia(conferenciaCaixa))
                return;

            // Currency code 1 uses the amount as is; other codes go through the conversion
            // service. Example: 10 units that convert to 50 give a drawer value of 50, and with 40
            // registered the difference is 10.
            ConferenciasCaixa.FirstOrDefault(a => a.Codigo == conferenciaCaixa.Codigo).ValorGaveta = conferenciaCaixa.CodigoMoeda != 1 ? _conversaoValorMoedaServico.ConverterValorMoeda(conferenciaCaixa.ValorMoeda.GetValueOrDefault(), conferenciaCaixa.CodigoMoeda.GetValueOrDefault()).GetValueOrDefault() : conferenciaCaixa.ValorMoeda.GetValueOrDefault();
            ConferenciasCaixa.FirstOrDefault(a => a.Codigo == conferenciaCaixa.Codigo).FaltaSobra = valorGaveta == 0 ? 0 : Convert.ToDecimal((conferenciaCaixa.ValorGaveta - conferenciaCaixa.RegistradoSistema).ToString("N2"));
            if (!ValidarGravacaoConferenciaCaixa(conferenciaCaixa))
                return;
            GravarConferencia(conferenciaCaixa);
            ObterMovimentacaoConferencia();
        }
        /// <summary>
        /// The row metadata is filled first, so CodigoCarteira reflects the chosen wallet text
        /// before the duplicate check and the save.
        /// </summary>
        public void ValidarColunaAlterada(CellValue value)
        {
            var conferenciaCaixa = value.Row as ConferenciaCaixa;
            conferenciaCaixa = RetornarConferenciaCaixaGravar(conferenciaCaixa);

            switch (value.Property)
            {
                case "ValorGaveta":
                    ValidacaoValorGaveta(conferenciaCaixa, Convert.ToDecimal(value.Value));
                    break;

                // Only maps the chosen currency text to its code on the row; nothing is saved
                // until the currency amount is edited.
                case "Moeda":
                    ConferenciasCaixa.FirstOrDefault(a => a.Codigo == conferenciaCaixa.Codigo).CodigoMoeda = _moedas.FirstOrDefault(x => x.Descricao == conferenciaCaixa.Moeda).Codigo;
                    break;

                case "ValorMoeda":
                    ValidacaoValorMoeda(conferenciaCaixa, Convert.ToDecimal(value.Value));
                    break;
            }

            // Runs for every column, including ones the switch ignores, so the totals follow any
            // edit.
            AtualizarInformacoesConferencia();
        }
        /// <summary>
        /// The new row has code 0 and empty texts. It stays unsaved until a drawer or currency
        /// value passes validation.
        /// </summary>
        public void AdicionarConferenciaCaixaEditavel()
        {
            //Adicionar Linha à Conferência
            ConferenciasCaixa.Add(new ConferenciaCaixa
            {
                Carteira = "",
                Moeda = "",
                FaltaSobra = 0,
                ValorGaveta = 0,
                ValorMoeda = 0,
                RegistradoSistema = 0
            });
            //Atualizar Valores Gráficos
            AtualizarInformacoesConferencia();
            //Setar Modo de Edição
            ModoEdicao = true;
        }
        /// <summary>
        /// Open mode resets rows to their registered amounts and may rebuild them. Blind mode
        /// deletes every row from the repository and the grid.
        /// </summary>
        public void LimparConferencias()
        {
            if (VisibilidadeMovimentacoes == Visibility.Visible)
            {
                LimparConferenciasPadroes();
            }
            else
            {
                ConferenciasCaixa.ToList().ForEach(x => _repositorioFinanceiro.ExcluirEntidade(x));
                ConferenciasCaixa.Clear();
            }

            ConferenciasCaixa.Refresh();
            AtualizarInformacoesConferencia();
        }
        /// <summary>
        /// Only warns when some row still has a nonzero difference; it does not stop the screen
        /// from closing. A null context skips the warning.
        /// </summary>
        public void FecharTela(ActionExecutionContext context)
        {
            if (ConferenciasCaixa.Where(x => x.FaltaSobra != 0).ToList().Count > 0 && context != null)
            {
                Notificador.ObterInstancia.ShowWarning("Divergências Entre o Valor Registrado no Sistema e o Valor da Gaveta.");
            }
        }
        /// <summary>
        /// Fills a temporary report table with one row per check line for this user, then loads and
        /// prints the report layout.
        /// </summary>
        public void ImprimirConferenciaCaixa()
        {
            var contaCorrenteId = _repositorio.BuscarPorQueryGerador<Usuario>(_usuario.Codigo).CodigoContaCorrente;
            var contaCorrente = _repositorioFinanceiro.ObterContaCorrente(Convert.ToInt32(contaCorrenteId));

            var caixa = _repositorioFinanceiro.ObterHistoricoCaixa(_usuario, _codigoCaixa);
            // An open register has no closing date, so this text is printed in its place.
            string dataFechamento = "CAIXA ABERTO";
            if (caixa.DataFechamento.HasValue)
                dataFechamento = Convert.ToString(caixa.DataFechamento);

            var nomeUsuario = new UsuarioRepositorio(_repositorio).ObterUsuario(caixa.CodigoUsuario).NomeUsuario;

            var relatorioServico = new RelatorioServico(ConexaoAtualSingleton.ObterInstancia);
            var relatorio = new CrystalDecisions.CrystalReports.Engine.ReportDocument();

            // The delete is limited to the current user's code, so each print replaces only that
            // user's earlier report rows.
            var comandoSqlExclusao = $"DELETE FROM  DBO.TMP_REL_CONFERENCIA_CAIXA WHERE CD_USUARIO = {_usuario.Codigo}";
            _repositorioFinanceiro.ExecutarComando(comandoSqlExclusao);

            foreach (var conferencia in _conferenciaCaixa)
            {
                var descricaoMoeda = conferencia.CodigoMoeda == null ? "" : _moedas.FirstOrDefault(y => y.Codigo == conferencia.CodigoMoeda).Descricao;

                // Text values have single quotes doubled to fit inside SQL literals. Decimals are
                // turned to strings with the current culture and commas are replaced by dots, so
                // 12,50 is written as 12.50.
                comandoSqlExclusao = "INSERT INTO DBO.TMP_REL_CONFERENCIA_CAIXA( CD_CAIXA,CD_CONTA_CORRENTE,DS_CONTA_CORRENTE, DT_ABERTURA,DT_FECHAMENTO, CD_USUARIO_CAIXA, DS_USUARIO_CAIXA, DS_CARTEIRA, VL_REGISTRADO_CARTEIRA,VL_GAVETA_CARTEIRA,DS_MOEDA, VL_MOEDA,VL_FALTA_SOBRA,CD_USUARIO)" +
                                        $" VALUES ({_codigoCaixa}, {contaCorrente.Codigo}, '{contaCorrente.Descricao?.Replace("'", "''")}', '{caixa.DataAbertura}', '{dataFechamento}'," +
                                        $"{caixa.CodigoUsuario},'{nomeUsuario?.Replace("'", "''")}','{conferencia.Carteira?.Replace("'", "''")}', {Convert.ToString(conferencia.RegistradoSistema).Replace(",", ".")}, " +
                                        Convert.ToString(conferencia.ValorGaveta).Replace(",", ".") + ", '" + descricaoMoeda?.Replace("'", "''") + "', " + Convert.ToString(conferencia.ValorMoeda).Replace(",", ".") + ", " +
                                        $"{Convert.ToString(conferencia.FaltaSobra).Replace(",", ".")} , {_usuario.Codigo} )";

                _repositorioFinanceiro.ExecutarComando(comandoSqlExclusao);
                comandoSqlExclusao = String.Empty;
            }

            // The report layout is loaded from a path under the application's base directory.
            relatorio.Load(AppDomain.CurrentDomain.BaseDirectory.ToString() + @"rpt\grafico\rel_Conferencia_Caixa.lay");
            relatorio.Refresh();

            relatorioServico.ImprimirRelatorioImpressaoPadrao(relatorio);
        }
    }
}
