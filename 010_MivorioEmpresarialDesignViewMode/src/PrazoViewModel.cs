/*
 * Manages the list of payments of type Prazo attached to a launch, building on
 * PagamentoViewModelBase with TipoPagamento.Prazo. AdicionarItem wraps a given or newly built
 * PagamentoLancamento in a PrazoItemViewModel. It wires that item's delete, save, change-check and
 * remaining-value events back to this view model, then inserts the item at the top of Itens. An
 * item's request for the remaining amount is passed on through BuscarValorRestanteEvento to this
 * view model's own subscribers.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Design.Tecnologia.Entidades;
using Mivorio.Empresarial.Design.Tecnologia.Eventos.Eventos;
using Mivorio.Empresarial.Design.ViewModels.Faturamento.Pagamentos;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Negocios.Faturamento;
using System;
using System.Linq;

namespace Mivorio.Empresarial.Design.ViewModels
{
    public class PrazoViewModel : PagamentoViewModelBase<PrazoItemViewModel>
    {
        #region Campos

        /// <summary>
        /// Kept so that new payments and new item view models carry the same user and company.
        /// </summary>
        private readonly Int32 _codigoUsuario;
        private readonly Int32 _codigoEmpresa;

        #endregion

        #region Eventos

        public event BuscarValorRestantePagamentoEvento BuscarValorRestanteEvento;

        #endregion

        #region Construtor

        public PrazoViewModel(OrigemPagamento origem,
                              Boolean modoEdicao,
                              Int32 codigoLancamento,
                              Int32 codigoUsuario,
                              IRepositorioBase repositorio,
                              Int32 codigoEmpresa) : base(origem, TipoPagamento.Prazo, modoEdicao, codigoLancamento, repositorio, codigoEmpresa)
        {
            _codigoUsuario = codigoUsuario;
            _codigoEmpresa = codigoEmpresa;

            // Raised after the base constructor has run, so the view refreshes Itens once this
            // instance is set up.
            NotifyOfPropertyChange(() => Itens);
        }

        #endregion

        #region Metodos        

        private PagamentoLancamento CriarNovoPagamentoLancamento()
        {
            var pagamentoRetornar = new Pagamento
            {
                TipoPagamento = TipoPagamento.Prazo,
                CodigoUsuarioAtualizou = _codigoUsuario,
                CodigoUsuario = _codigoUsuario,
                DataCadastro = DateTime.Now,
                DataAtualizacao = DateTime.Now,
                CodigoLancamento = _codigoLancamento,
                CodigoFormaPagamento = _formaPagamento.TipoPagamento == TipoPagamento.Prazo ? _formaPagamento.Codigo : 0
            };

            return new PagamentoLancamento(_origem, _repositorio, pagamentoRetornar);
        }


        private void TratarEventoBuscaValorRestante(BuscarValorArgumentoEvento<Decimal> valor)
        {
            // Forwards the item's argument object unchanged to this view model's subscribers.
            BuscarValorRestanteEvento(valor);
        }

        #endregion

        public override void AdicionarItem(PagamentoLancamento pagamento = null)
        {
            // A payment whose Codigo is 0 counts as not yet saved, and while one is in the list
            // this method adds nothing. Example: after adding a blank row, adding again does
            // nothing until that row gets a code.
            if (!Itens.Any(x => x.Pagamento.RetornarPagamento().Codigo == 0))
            {
                // A payment passed in is used as is, and null builds a new one. The item gets the
                // shared RepositorioBaseEmpresarial instance rather than _repositorio.
                var pagamentoViewModel = new PrazoItemViewModel(pagamento ?? CriarNovoPagamentoLancamento(), _modoEdicao, _validacoesFormaPagamento, _codigoUsuario, _codigoEmpresa, RepositorioBaseEmpresarial.ObterInstancia);
                pagamentoViewModel.EventoExcluir += new PrazoItemViewModel.ExcluirEventHandler(ExcluirPagamento);
                pagamentoViewModel.EventoGravar += new PrazoItemViewModel.GravarEventHandler(ChamarEventoAtualizou);
                pagamentoViewModel.EventoVerificarAlteracao += new PrazoItemViewModel.VerificarAlteracaoPagamentoEventHandler(VerificarAlteracao);
                pagamentoViewModel.BuscarValorRestanteEvento += new BuscarValorRestantePagamentoEvento(TratarEventoBuscaValorRestante);
                // Inserting at index 0 puts the newest row at the top of the list.
                Itens.Insert(0, pagamentoViewModel);

                NotifyOfPropertyChange(() => Itens);
            }
        }
    }
}
