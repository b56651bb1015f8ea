/*
 * Copies the payments loaded by the base class onto another entry. CopiarPagamentos builds one
 * CopiaPagamentoLancamentoServico per payment and collects what each one returns.
 */
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.Enumeradores;

namespace Mivorio.Empresarial.Negocios.Faturamento.Pagamentos
{
    /// <summary>
    /// Copies every payment of an entry onto another entry, one CopiaPagamentoLancamentoServico
    /// per payment.
    /// </summary>
    public class CopiaPagamentosLancamentoServico : PagamentosLancamentoServicoBase
    {
        public CopiaPagamentosLancamentoServico(IRepositorioBase repositorioBase, OrigemPagamento origem, TipoPagamento tipoPagamento, int codigoLancamento)
            : base(repositorioBase, origem, tipoPagamento, codigoLancamento)
        {
        }

        public List<PagamentoLancamento> CopiarPagamentos(OrigemPagamento origemDestino, int codigoLancamentoDestino, bool pegarValorServicos = false)
        {
            // Copies run one by one in the order of _pagamentos, each with the same destination
            // and pegarValorServicos flag; with no payments the result is an empty list.
            return _pagamentos.Select(x => new CopiaPagamentoLancamentoServico(_repositorioBase, x, origemDestino, codigoLancamentoDestino, pegarValorServicos).CopiarPagamento()).ToList();
        }
    }
}
