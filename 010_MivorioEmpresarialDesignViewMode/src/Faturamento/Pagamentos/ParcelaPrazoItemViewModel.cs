/*
 * Shows one installment of a deferred payment and lets the user change its due date, value and
 * wallet (Carteira). Date and value edits are not written directly: they go to EventoAtualizou
 * with a ConfirmacaoEvento, and the handler's Sucesso decides whether the new value stays or the
 * old one is restored. Wallet changes are saved at once through FinanceiroRepositorio instead.
 * Typing in the wallet box reloads Carteiras through NomeCarteira, and Enter or Tab with a numeric
 * code looks the wallet up by code.
 */
using Caliburn.Micro;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.Design.Tecnologia.Entidades;
using Mivorio.Empresarial.Design.ViewModels.Padrao;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.Financeiro;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ToastNotifications.Messages;

namespace Mivorio.Empresarial.Design.ViewModels.Faturamento.Pagamentos
{
    public class ParcelaPrazoItemViewModel : Screen
    {
        private bool _modoEdicao;
        private IPagamentoParcela _parcela;
        private readonly FinanceiroRepositorio _repositorioFinanceiro = new FinanceiroRepositorio(RepositorioBaseEmpresarial.ObterInstancia);
        private Carteira _carteiraAtual;
        private ObservableCollection<Carteira> _carteiras = new ObservableCollection<Carteira>();
        private string _nomeCarteira;
        private readonly int _codigoUsuario;
        private readonly OrigemPagamento _origemPagamento;

        public DateTime DataVencimento
        {
            get { return Parcela.DataVencimento; }

            set
            {
               // The setter only proposes the date. DataVencimento keeps reading Parcela, so the
               // notification below shows either the accepted value or the restored one.
               VerificarAlteracaoData(value);

                NotifyOfPropertyChange(() => DataVencimento);

            }
        }

        public IPagamentoParcela Parcela 
        {
            get { return _parcela; }
            set
            {
                _parcela = value;
                NotificarAlteracaoTodasPropriedadesPublicas();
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

        public int NumeroParcela => Parcela.NumeroParcela;

        public decimal ValorParcela
        {
            // Rounds to two places through text: 10.456 formats as "10.46" and parses back to
            // 10.46. Both steps use the current culture, so group separators round-trip.
            get => decimal.Parse(Parcela.Valor.ToString("N2"));
            set
            {
                // Compared with the rounded value, so re-entering what is shown raises no event.
                // The notification runs either way, which resets a rejected entry in the view.
                if (ValorParcela != value)
                    VerificarAlteracaoValor(value);

                NotifyOfPropertyChange(() => ValorParcela);
            }
        }

        public ObservableCollection<Carteira> Carteiras
        {
            get { return _carteiras; }
            set
            {
                _carteiras = value;
                NotifyOfPropertyChange(() => Carteiras);
            }
        }

        public string NomeCarteira
        {
            get { return _nomeCarteira; }
            set
            {
                this._nomeCarteira = value;
                _carteiras.Clear();

                // Every name change queries the repository and keeps only the wallets marked
                // SomenteVenda.
                _repositorioFinanceiro.ObterCarteiras(_nomeCarteira).Where(x => x.SomenteVenda).ToList().ForEach(x => _carteiras.Add(x));

                NotifyOfPropertyChange(() => Carteiras);
                NotifyOfPropertyChange(() => NomeCarteira);
            }
        }

        public event AtualizouParcelaEventHandler EventoAtualizou;

        public ParcelaPrazoItemViewModel(IPagamentoParcela parcela, bool modoEdicao, int codigoUsuario, OrigemPagamento origemPagamento)
        {
            ModoEdicao = modoEdicao;
            _parcela = parcela;
            _codigoUsuario = codigoUsuario;
            _origemPagamento = origemPagamento;
            // Assigned only here, so the date field's enabled state follows the edit mode given at
            // construction.
            _campoDataVencimentoAtivo = modoEdicao;
            if(parcela.CodigoCarteira.HasValue)
            {
                _carteiraAtual = _repositorioFinanceiro.ObterCarteira(parcela.CodigoCarteira.Value);
                NomeCarteira = _carteiraAtual.Descricao;
            }
            NotificarAlteracaoTodasPropriedadesPublicas();
        }

        private void VerificarCodigoCarteira(int codigoCarteira)
        {
            // Zero means no code and is ignored. Unlike VerificarAlteracaoCarteira, a wallet found
            // here only becomes current; the installment's CodigoCarteira is not changed or saved.
            if (codigoCarteira == 0) return;

            var carteira = _repositorioFinanceiro.ObterCarteira(codigoCarteira);

            if (carteira != null)
            {
                _carteiraAtual = carteira;
                NomeCarteira = carteira.Descricao;
                NotificarAlteracaoTodasPropriedadesPublicas();
            }
            else
            {
                Notificador.ObterInstancia.ShowWarning("Forma de Pagamento Inexistente!");
                // Restores the box text to the current wallet's name.
                NomeCarteira = _carteiraAtual.Descricao;
            }
        }

        private void VerificarAlteracaoValor(decimal valor)
        {
            // Zero or negative values are ignored, and the setter's notification then shows the
            // old value again.
            if (valor > 0)
            {
                var confirmacao = new ConfirmacaoEvento();
                // The handler receives a mapped copy carrying the new value, so Parcela changes
                // only after confirmation.
                var pagamento = Mapper.Mapeador.Mapear<PagamentoParcela, IPagamentoParcela>(Parcela);
                var valorAnterior = pagamento.Valor;
                pagamento.Valor = valor;

                EventoAtualizou(pagamento, confirmacao);

                Parcela.Valor = confirmacao.Sucesso ? valor : valorAnterior;
            }
        }


        private bool _campoDataVencimentoAtivo;

        public bool CampoDataVencimentoAtivo => _campoDataVencimentoAtivo;
        

        private void VerificarAlteracaoData(DateTime data)
        {
            // A past date is accepted only for Faturamento origin, and only when the repository
            // allows a retroactive note for this launch; that query runs only in that case. For
            // example, with today the 10th, the 9th from another origin is ignored. Here Parcela
            // itself takes the new date before the event and is rolled back if Sucesso is false.
            if (data.Date >= DateTime.Now.Date || (_origemPagamento == OrigemPagamento.Faturamento && ValidaNotaFiscalRetroativo()))
            {
                var confirmacao = new ConfirmacaoEvento();
                var dataAnterior = this.Parcela.DataVencimento;

                this.Parcela.DataVencimento = data;

                EventoAtualizou(Parcela, confirmacao);

                Parcela.DataVencimento = confirmacao.Sucesso ? data : dataAnterior;

                NotifyOfPropertyChange(() => DataVencimento);
                
            }
        }

        private bool ValidaNotaFiscalRetroativo()
        {
            FaturamentoRepositorio repo = new FaturamentoRepositorio();
            return repo.ValidaNotaFiscalRetroativo(Parcela.CodigoLancamento);

        }

        private void NotificarAlteracaoTodasPropriedadesPublicas()
        {
            NotifyOfPropertyChange(() => NumeroParcela);
            NotifyOfPropertyChange(() => DataVencimento);
            NotifyOfPropertyChange(() => ValorParcela);
            NotifyOfPropertyChange(() => NomeCarteira);
            NotifyOfPropertyChange(() => CampoDataVencimentoAtivo);
        }

        private void VerificarAlteracaoCarteira(Carteira carteira)
        {
            // Ignores a null selection or the wallet that is already current. Otherwise it stamps
            // user and time on the installment and persists it immediately.
            if (carteira != null && carteira.Codigo != _carteiraAtual?.Codigo)
            {
                _parcela.CodigoCarteira = carteira.Codigo;
                _parcela.CodigoUsuarioAtualizou = _codigoUsuario;
                _parcela.DataAtualizacao = DateTime.Now;
                
                _repositorioFinanceiro.AtualizarEntidade(_parcela, "");

                _carteiraAtual = carteira;
                NomeCarteira = carteira.Descricao;
            }
        }

        public void SelecionarItem(ActionExecutionContext context) => VerificarAlteracaoCarteira((Carteira)(context.Source as Controles.AutoCompleteTextBox).ItemSelecionado);

        public void BuscarCarteiraCodigo(ActionExecutionContext context)
        {
            if ((context.EventArgs as KeyEventArgs).Key == Key.Enter || (context.EventArgs as KeyEventArgs).Key == Key.Tab)
            {
                var codigoPesquisa = (context.Source as Controles.AutoCompleteTextBox).Text.Trim();

                // Skips empty text, the current wallet's name, and any text containing a
                // non-digit: "12" goes on to a lookup while "12a" stops. A digit string beyond the
                // int range makes int.Parse throw OverflowException.
                if (string.IsNullOrEmpty(codigoPesquisa) || codigoPesquisa == _carteiraAtual?.Descricao || codigoPesquisa.Any(x => !char.IsDigit(x))) return;

                // With no current wallet, no code lookup happens: the warning shows and the name
                // is set to null.
                if (_carteiraAtual == null)
                {
                    Notificador.ObterInstancia.ShowWarning("Forma de Pagamento Inexistente!");
                    NomeCarteira = _carteiraAtual?.Descricao;

                    return;
                }

                VerificarCodigoCarteira(int.Parse(codigoPesquisa));
            }
        }

        public delegate void AtualizouParcelaEventHandler(IPagamentoParcela parcelaAtualizada, ConfirmacaoEvento confimacao);
    }
}
