/*
 * Keeps one item view model per payment installment, and passes edits from those items upward only
 * when the due dates stay in order. The constructor builds the items and subscribes each item's
 * update event to AlterarParcela. AlterarParcela then either raises this class's own
 * EventoAtualizou or marks the confirmation as failed. LimparLista swaps in an empty collection
 * and notifies the view.
 */
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Mivorio.Empresarial.Entities.Faturamento;

namespace Mivorio.Empresarial.Design.ViewModels.Faturamento.Pagamentos
{
    public class ParcelasPrazoViewModel : Conductor<object>
    {
        public event AtualizouParcelaEventHandler EventoAtualizou;
        private readonly bool _modoEdicao;
        private readonly int _codigoUsuario;

        public BindableCollection<ParcelaPrazoItemViewModel> Itens { get; set; } =
            new BindableCollection<ParcelaPrazoItemViewModel>();

        public ParcelasPrazoViewModel(List<IPagamentoParcela> parcelas, bool modoEdicao, int codigoUsuario, OrigemPagamento origemPagamento)
        {
            _modoEdicao = modoEdicao;
            _codigoUsuario = codigoUsuario;
            parcelas?.ForEach(x => { AdicionarNovaTelaParcela(x, origemPagamento); });
            NotifyOfPropertyChange(() => Itens);
        }

        public delegate void AtualizouParcelaEventHandler(IPagamentoParcela parcelaAtualizada, Tecnologia.Entidades.ConfirmacaoEvento confirmacao);

        public void AlterarParcela(IPagamentoParcela parcela, Tecnologia.Entidades.ConfirmacaoEvento confirmacao)
        {
            // Installment 1 always passes. Any other installment must not fall due before the
            // previous one: if the previous one is due on the 15th and this one on the 10th, the
            // check fails. If no item has the previous number, the lifted comparison with null is
            // false, so the change is rejected.
            if (parcela.NumeroParcela == 1
                || Itens.FirstOrDefault(x => x.NumeroParcela == parcela.NumeroParcela - 1)?.DataVencimento.Date <=
                parcela.DataVencimento.Date)
            {
                EventoAtualizou(parcela, confirmacao);
                return;
            }

            confirmacao.Sucesso = false;
        }

        private void AdicionarNovaTelaParcela(IPagamentoParcela parcela, OrigemPagamento origemPagamento)
        {
            var parcelaNovoViewModel = new ParcelaPrazoItemViewModel(parcela, _modoEdicao, _codigoUsuario, origemPagamento);
            parcelaNovoViewModel.EventoAtualizou += AlterarParcela;
            Itens.Add(parcelaNovoViewModel);
        }

        public void LimparLista()
        {
            Itens = new BindableCollection<ParcelaPrazoItemViewModel>();
            NotifyOfPropertyChange(() => Itens);
        }
    }
}
