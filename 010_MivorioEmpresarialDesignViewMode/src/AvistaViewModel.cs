/*
 * View model for cash ("à vista") payments of one launch. The constructor loads the financial
 * settings for the company and branch. For an OutrasNotas launch whose document type generates
 * accounts payable, it turns edit mode off. AdicionarItem keeps at most one unsaved payment in
 * Itens, builds a new cash Pagamento when none is given, and hooks each item's events to the
 * inherited handlers. It also relays each item's request for the paid value to this class's own
 * event.
 */
using System;
using System.Linq;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Design.ViewModels.Faturamento.Pagamentos;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Negocios.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.OutrasNotas;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Repositorio.Financeiro;

namespace Mivorio.Empresarial.Design.ViewModels
{
    public class AVistaViewModel : PagamentoViewModelBase<AVistaItemViewModel>
    {
        private readonly int _codigoUsuario;
        private readonly int _codigoFilial;
        private readonly ConfiguracoesFinanceiro _configuracoesFinanceiro;

        private bool _edicaoAVista = true;

        public bool EdicaoAVista
        {
            get { return _edicaoAVista; }
            set
            {
                _edicaoAVista = value;

                NotifyOfPropertyChange(() => EdicaoAVista);
            }
        }

        public AVistaViewModel(OrigemPagamento origem, bool modoEdicao, int codigoEmpresa, int codigoFilial, int codigoLancamento, int codigoUsuario, IRepositorioBase repositorio) : base(origem, Entities.Faturamento.Enumeradores.TipoPagamento.AVista, modoEdicao, codigoLancamento, repositorio, codigoEmpresa)
        {
            _codigoFilial = codigoFilial;

            // Loaded before any item is built, because CriarNovoPagamentoLancamento reads the
            // default cash payment form from these settings.
            _configuracoesFinanceiro = new FinanceiroRepositorio(repositorio).ObterConfiguracao(codigoEmpresa,codigoFilial);

            _codigoUsuario = codigoUsuario;
            // Uses the inherited _servico and _repositorio, so it has to run after the base
            // constructor has set them.
            ControlarAdicaoLancamentoEntrada();
            NotifyOfPropertyChange(() => Itens);
        }

        /// <summary>
        /// Regra feita para as notas de entrada
        /// </summary>
        private void ControlarAdicaoLancamentoEntrada()
        {
            if (_servico.Lancamento is OutrasNotas)
            {
                var tipoDocumento = new FaturamentoRepositorio(_repositorio).BuscarTipoDocumento((_servico.Lancamento as OutrasNotas).CodigoTipoDocumento.Value);

                // When the document type generates accounts payable, edit mode is turned off for
                // these payments.
                if (tipoDocumento.GerarFinanceiroContasPagar)
                    ModoEdicao = false;
            }
        }

        private PagamentoLancamento CriarNovoPagamentoLancamento()
        {
            var pagamento = new Pagamento
            {
                TipoPagamento = Entities.Faturamento.Enumeradores.TipoPagamento.AVista,
                CodigoUsuarioAtualizou = _codigoUsuario,
                CodigoUsuario = _codigoUsuario,
                DataCadastro = DateTime.Now,
                DataAtualizacao = DateTime.Now,
                CodigoLancamento = _codigoLancamento,
                CodigoFormaPagamento = _formaPagamento.TipoPagamento == Entities.Faturamento.Enumeradores.TipoPagamento.AVista ? _formaPagamento.Codigo : _configuracoesFinanceiro.CodigoFormaPagamentoPadraoAVista??0
            };

            return new PagamentoLancamento(_origem, _repositorio, pagamento);
        }

        public delegate void BuscarValorPagoEventHandler(ref decimal valorPago);

        public event BuscarValorPagoEventHandler EventoBuscaValorPago;

        private void BuscarValorPago(ref decimal valor)
        {
            // The item's ref value goes to the outer subscribers, and whatever they write back
            // reaches the item.
            EventoBuscaValorPago(ref valor);
        }

        public override void AdicionarItem(PagamentoLancamento pagamento = null)
        {
            // A Codigo of 0 marks an unsaved payment. If one already exists, the call does
            // nothing, even when a pagamento is passed in.
            if (!Itens.Any(x => x.Pagamento.RetornarPagamento().Codigo == 0))
            {
                // A null argument means a new cash payment is created for the current launch.
                var novoItem = new AVistaItemViewModel(pagamento ?? CriarNovoPagamentoLancamento(), _modoEdicao, _validacoesFormaPagamento, _repositorio, _codigoEmpresa, _codigoFilial);
                novoItem.EventoExcluir += ExcluirPagamento;

                novoItem.EventoGravar += ChamarEventoAtualizou;

                novoItem.EventoVerificarAlteracao += VerificarAlteracao;

                novoItem.EventoBuscaValorPago += BuscarValorPago;

                // Itens gets a change notification only after the item has been added and all its
                // event handlers attached.
                Itens.Add(novoItem);
                NotifyOfPropertyChange(() => Itens);
            }
        }
    }
}
