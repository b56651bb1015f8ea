/*
 * Screen that sends the period from DataInicio to DataFim to the Agco integration service and
 * lists the outcome as log rows bound to the view. Integrar runs IntegrarAgco inside a modal
 * processing dialog and dims this screen through Opacidade while the dialog is open. IntegrarAgco
 * builds a new service on each run from the database context resolved by the IoC kernel, the
 * company, branch and user codes fixed at construction, and the current Ambiente. An error list in
 * the reply becomes "Falha" rows, and a reply without one becomes a single "Sucesso" row carrying
 * the protocol.
 */
using Caliburn.Micro;
using Ninject;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.Design.ViewModels.Padrao;
using Mivorio.Empresarial.Entities.Integracoes.Agco;
using Mivorio.Empresarial.Negocios;
using Mivorio.Empresarial.Negocios.Integracoes.Agco;
using System;
using System.Windows.Input;

namespace Mivorio.Empresarial.Design.ViewModels.Agco
{
    public class IntegracaoAgcoViewModel : Screen
    {
        /// <summary>
        /// Fully opaque at rest; DefinirProcesso lowers it to 0.4 only for as long as the
        /// processing dialog is shown.
        /// </summary>
        private decimal _opacidade = 1;

        public BindableCollection<LogAgco> LogsAgco { get => _logsAgco; set { _logsAgco = value; NotifyOfPropertyChange(() => LogsAgco); } }
        public DateTime DataFim { get => _dataFim; set { _dataFim = value; NotifyOfPropertyChange(() => DataFim); } }
        public DateTime DataInicio { get => _dataInicio; set { _dataInicio = value; NotifyOfPropertyChange(() => DataInicio); } }
        public decimal Opacidade { get => _opacidade; set { _opacidade = value; NotifyOfPropertyChange(() => Opacidade); } }
        public int Ambiente { get => _ambiente; set { _ambiente = value; NotifyOfPropertyChange(() => Ambiente); } }
        public ICommand AtalhoFecharTela { get { return _atalhoFecharTela; } }

        private readonly RelayCommand _atalhoFecharTela;
        private int _ambiente;
        private readonly int _codigoEmpresa;
        private readonly int _codigoFilial;
        private readonly int _codigoUsuario;
        private Mivorio.Empresarial.Negocios.Integracoes.Agco.IntegracaoAgcoServico _integracaoAgcoServico;

        public IntegracaoAgcoViewModel(int codigoEmpresa, int codigoFilial, int codigoUsuario)
        {
            _ambiente = 0;
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            _codigoUsuario = codigoUsuario;
            // The close shortcut ignores its command parameter and only closes the screen.
            _atalhoFecharTela = new RelayCommand((object param) => { FecharTela(); });
        }

        private BindableCollection<LogAgco> _logsAgco = new BindableCollection<LogAgco>();
        private DateTime _dataInicio = DateTime.Now;
        private DateTime _dataFim = DateTime.Now;

        public void FecharTela()
        {
            TryClose();
        }
        public void Integrar()
        {
            DefinirProcesso(() => { IntegrarAgco(); }, "Aguarde");
        }
        public void IntegrarAgco()
        {
            // Clearing first leaves only the rows of the current run on screen.
            _logsAgco.Clear();
            // Rows are gathered here and added to the bound collection together at the end.
            var logs = new System.Collections.Generic.List<LogAgco>();
            // A new service is built on every run, so a change to Ambiente or to the dates between
            // runs takes effect on the next send.
            _integracaoAgcoServico = new Empresarial.Negocios.Integracoes.Agco.IntegracaoAgcoServico(Negocios.IoC.Kernel.Get<BancoContexto>(), _codigoEmpresa, _codigoFilial, _codigoUsuario, Ambiente);
            var retorno = _integracaoAgcoServico.Enviar(DataInicio, DataFim, _codigoUsuario);
            // A null error list counts as success; a list that is not null but empty adds no row
            // at all.
            if (retorno.Erros != null)
            {
                retorno.Erros.ForEach(x => logs.Add(new LogAgco { Status = "Falha", Descricao = x.Mensagem }));
            }
            else
            {
                logs.Add(new LogAgco { Status = "Sucesso", Descricao = "A requisição enviada foi bem sucedida. Protocolo: " + retorno.Protocol });
            }
            LogsAgco.AddRange(logs);
        }
        private void DefinirProcesso(Action processo, string mensagem = "")
        {
            var processamento = new ProcessamentoViewModel(mensagem, "carregar.png");
            processamento.DefinirProcesso(processo);
            // ShowDialog blocks until the processing dialog closes, so opacity goes back to 1 only
            // after the process has ended.
            Opacidade = 0.4M;
            new WindowManager().ShowDialog(processamento);
            Opacidade = 1;
        }
    }
}
