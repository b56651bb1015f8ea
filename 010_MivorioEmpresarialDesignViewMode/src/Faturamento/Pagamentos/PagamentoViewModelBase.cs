/*
 * Base for a payment screen that holds one child view model of type T for each payment of a
 * launch. The constructor builds a PagamentoLancamentoServico for the origin, payment type and
 * launch code. It derives the validation service from that service's Lancamento, turns each stored
 * payment into an item through the subclass's AdicionarItem, and loads the launch's payment form.
 * Subclasses raise EventoAtualizou after the list changes, and EventoVerificarAlteracao so the
 * owner can confirm a changed value.
 */
using Caliburn.Micro;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Design.Tecnologia;
using Mivorio.Empresarial.Design.Tecnologia.Entidades;
using Mivorio.Empresarial.Design.ViewModels.Padrao;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Negocios.Faturamento;
using Mivorio.Empresarial.Negocios.Faturamento.Pagamentos;
using Mivorio.Empresarial.Repositorio.Financeiro;
using System;
using System.Linq;
using ToastNotifications.Messages;

namespace Mivorio.Empresarial.Design.ViewModels.Faturamento.Pagamentos
{
    public abstract class PagamentoViewModelBase<T> : Conductor<object> where T : PagamentoItemViewModelBase
    {
        protected readonly IRepositorioBase _repositorio;
        protected readonly int _codigoEmpresa;
        protected bool _modoEdicao;
        protected readonly PagamentoLancamentoServico _servico;
        protected readonly OrigemPagamento _origem;
        protected readonly int _codigoLancamento;
        protected readonly FormaPagamento _formaPagamento;
        protected readonly LancamentoFormaPagamentoValidacoesServico _validacoesFormaPagamento;
        public BindableCollection<T> Itens { get; set; } = new BindableCollection<T>();

        public bool ModoEdicao
        {
            get { return _modoEdicao; }
            set
            {
                _modoEdicao = value;
                NotifyOfPropertyChange(() => ModoEdicao);
            }
        }

        public event AtualizouPagamentoEventHandler EventoAtualizou;
        public event VerificarAlteracaoPagamentoEventHandler EventoVerificarAlteracao;

        protected PagamentoViewModelBase(OrigemPagamento origem, TipoPagamento tipoPagamento, bool modoEdicao, int codigoLancamento, IRepositorioBase repositorio, int codigoEmpresa)
        {
            // Assigned before the items are loaded so that AdicionarItem overrides can read it. It
            // is assigned again at the end, which raises the change notification a second time.
            ModoEdicao = modoEdicao;
            _codigoLancamento = codigoLancamento;
            _codigoEmpresa = codigoEmpresa;
            _origem = origem;
            _repositorio = repositorio;
            _servico = new PagamentoLancamentoServico(_repositorio, origem, tipoPagamento, codigoLancamento);
            // Needs _servico to be built already, since it takes the service's Lancamento.
            _validacoesFormaPagamento = new LancamentoFormaPagamentoValidacoesServico(repositorioBase: repositorio, _origem, _servico.Lancamento);
            // This virtual call runs before any derived constructor body, so overrides see the
            // derived class's own fields still at their defaults.
            _servico.RetornarTodosPagamentosLancamento().ForEach(x => AdicionarItem(x));
            _formaPagamento = BuscarFormaPagamento();
            ModoEdicao = modoEdicao;
        }

        public abstract void AdicionarItem(PagamentoLancamento pagamento = null);

        private FormaPagamento BuscarFormaPagamento()
        {
            var repoFinanceiro = new FinanceiroRepositorio(_repositorio);
            return repoFinanceiro.ObterFormaPagamento(_servico.Lancamento.CodigoFormaPagamento);
        }

        protected void ExcluirPagamento(int codigoPagamento)
        {
            try
            {
                // When no item has that code, FirstOrDefault gives null, Remove returns false and
                // the list stays unchanged, but EventoAtualizou still fires. Any exception,
                // including one thrown by a handler, becomes an error toast.
                Itens.Remove(Itens.FirstOrDefault(x => x.CodigoPagamento == codigoPagamento));
                NotifyOfPropertyChange(() => Itens);

                EventoAtualizou();
            }
            catch (Exception e)
            {
                Notificador.ObterInstancia.ShowError(e.Message);
            }
        }

        /// <summary>
        /// C# lets an event be invoked only inside its declaring class, so these wrappers let
        /// subclasses raise both events.
        /// </summary>
        protected void ChamarEventoAtualizou() => EventoAtualizou();

        protected void VerificarAlteracao(int codigo, decimal valor, ConfirmacaoEvento confirmacao) => EventoVerificarAlteracao(codigo, valor, confirmacao);

        public delegate void AtualizouPagamentoEventHandler();

        public delegate void VerificarAlteracaoPagamentoEventHandler(int codigo, decimal valor, ConfirmacaoEvento confirmacao);
    }
}
