using Caliburn.Micro;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;
using Mivorio.Empresarial.Entities.Financeiro.Enumeradores;
using Mivorio.Empresarial.Negocios.Configuracoes;
using Mivorio.Empresarial.Negocios.Faturamento;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.TEF.Entidades.Base;
using System;
using System.Linq;

namespace Mivorio.Empresarial.Design.ViewModels.Faturamento.TransacoesTEF
{
    /// <summary>
    /// Card tab of the payments screen: lists the card/Pix transactions of one entry, one
    /// TransacaoTEFViewModel per card payment, and tells the parent when one is cancelled.
    /// </summary>
    public class TransacoesTEFViewModel : Screen, IDisposable
    {
        public delegate void VerificarAlteracaoEventHandler();

        public event VerificarAlteracaoEventHandler EventoVerificarAlteracao;

        private readonly OrigemPagamento _origem;
        private readonly int _codigoLancamento;
        private readonly int _codigoUsuario;
        private readonly IRepositorioBase _repositorio;
        private readonly bool _modoEdicao;
        private readonly int _codigoEmpresa;
        private readonly int _codigoFilial;
        private readonly TipoTef _tipoTef;

        public BindableCollection<TransacaoTEFViewModel> Itens { get; } = new BindableCollection<TransacaoTEFViewModel>();

        public TransacoesTEFViewModel(bool transacaoPOS, OrigemPagamento origem, int codigoLancamento, int codigoUsuario, IRepositorioBase repositorio, bool modoEdicao, int codigoEmpresa, int codigoFilial)
        {
            _origem = origem;
            _codigoLancamento = codigoLancamento;
            _codigoUsuario = codigoUsuario;
            _repositorio = repositorio;
            _modoEdicao = modoEdicao;
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
            // The TEF type is read from the same settings file the payments screen uses; without
            // it, or with an unknown name, SiTef is assumed.
            var configuracoes = new TefDedicadoConfiguracaoServico($@"{AppDomain.CurrentDomain.BaseDirectory}\config_tef_dedicado.ini").LerArquivo();
            Enum.TryParse(configuracoes?.TipoTef, true, out _tipoTef);
            AtualizarPagamentos();
        }

        /// <summary>
        /// Reloads the card payments of the entry from the database. Payments with no card record
        /// are not transactions and are left out.
        /// </summary>
        public void AtualizarPagamentos()
        {
            LiberarItens();
            new FaturamentoRepositorio(_repositorio).BuscarPagamentos(_origem, TipoPagamento.Cartao, _codigoLancamento)
                .Select(x => new PagamentoLancamento(_origem, _repositorio, x.Codigo))
                .Where(x => x.RetornarPagamentoCartao() != null)
                .ToList()
                .ForEach(AdicionarItem);
            NotifyOfPropertyChange(() => Itens);
        }

        private void AdicionarItem(PagamentoLancamento pagamento)
        {
            var item = new TransacaoTEFViewModel(pagamento, _repositorio, _codigoUsuario, _modoEdicao, _codigoEmpresa, _codigoFilial, _tipoTef);
            item.Cancelar += CancelarTransacao;
            item.Reimprimir += ReimprimirTransacao;
            Itens.Add(item);
        }

        /// <summary>
        /// The item asks for the cancellation after the user confirmed it. The transaction is
        /// found by its payment code, marked cancelled, and the parent recomputes its totals.
        /// </summary>
        private void CancelarTransacao(DadosTransacao dados, TipoPagamentoCartao? tipoPagamentoCartao)
        {
            var item = Itens.FirstOrDefault(x => x.Pagamento.Codigo == dados.CodigoLancamento);
            item?.CancelarTransacao();
            EventoVerificarAlteracao?.Invoke();
        }

        /// <summary>
        /// No processor copy is fetched here (POS payments have none, and the TEF connection
        /// belongs to the payments screen), so the local receipt is printed: not a reprint.
        /// </summary>
        private bool ReimprimirTransacao(DadosTransacao dados, TipoPagamentoCartao? tipoPagamentoCartao)
        {
            return false;
        }

        private void LiberarItens()
        {
            foreach (var item in Itens)
            {
                item.Cancelar -= CancelarTransacao;
                item.Reimprimir -= ReimprimirTransacao;
            }
            Itens.Clear();
        }

        public void Dispose()
        {
            LiberarItens();
        }
    }
}
