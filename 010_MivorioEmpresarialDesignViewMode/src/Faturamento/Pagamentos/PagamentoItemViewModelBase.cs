/*
 * Base for one payment line in a payment screen. It holds the line's PagamentoLancamento, edit
 * mode, company code and a validation service, plus currency, change and payment-form fields that
 * subclasses fill. Choosing a payment form goes through CodigoFormaPagamento, which passes the
 * code to the subclass's VerificarCodigoFormaPagamento and then notifies the view.
 */
using Caliburn.Micro;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.Design.ViewModels.Padrao;
using Mivorio.Empresarial.Negocios.Faturamento;
using System.Collections.ObjectModel;

namespace Mivorio.Empresarial.Design.ViewModels.Faturamento.Pagamentos
{
    public abstract class PagamentoItemViewModelBase : Screen
    {
        protected string _nomeFormaPagamento;
        protected string _nomeMoeda;
        protected int _codigoMoeda;
        protected decimal _valorMoeda;
        protected decimal _valorTroco;
        protected decimal _valorOriginal;
        protected readonly int _codigoEmpresa;
        protected ObservableCollection<Entities.FormaPagamento> _formasPagamento = new ObservableCollection<Entities.FormaPagamento>();

        protected Entities.FormaPagamento _formaPagamentoAtual;
        protected bool _modoEdicao;
        protected readonly LancamentoFormaPagamentoValidacoesServico _validacoesFormaPagamento;

        /// <summary>
        /// Read through Pagamento on every access, so it throws NullReferenceException while
        /// Pagamento is null.
        /// </summary>
        public int CodigoPagamento => Pagamento.RetornarPagamento().Codigo;

        public PagamentoLancamento Pagamento { get; set; }

        protected PagamentoItemViewModelBase(PagamentoLancamento pagamento, bool modoEdicao, LancamentoFormaPagamentoValidacoesServico validacoesFormaPagamento, int codigoEmpresa, int codigoFilial = 0)
        {
            _validacoesFormaPagamento = validacoesFormaPagamento;
            _codigoEmpresa = codigoEmpresa;
            Pagamento = pagamento;
            ModoEdicao = modoEdicao;
        }
        public int CodigoFormaPagamento
        {
            // Yields 0 until a subclass sets _formaPagamentoAtual. The setter never stores value
            // itself, so this getter shows only what the subclass check decided.
            get => _formaPagamentoAtual == null ? 0 : _formaPagamentoAtual.Codigo;
            set
            {
                VerificarCodigoFormaPagamento(value);
                NotifyOfPropertyChange(() => CodigoFormaPagamento);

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
        protected abstract void VerificarCodigoFormaPagamento(int codigoFormaPagamento);
    }
}
