using System.Linq;
using LinqToDB;
using Mivorio.Empresarial.BD.Enumeradores;
using Mivorio.Empresarial.BD.Tabelas.MercosMobile;

namespace Mivorio.Empresarial.Negocios.Integracoes.Pluggto.Integracoes
{
    public partial class AtualizacaoPedidoServico
    {
        /// <summary>
        /// The hub's orders of this branch brought in within the system's dates (as
        /// BuscarListaPedidoBaixados of the order import) whose invoice is newer than the last
        /// update: AtualizarLogPedido moves DataBaixa to the time of sending, so an order is sent
        /// once per invoice. Its invoices and shipping come loaded.
        /// </summary>
        private static IQueryable<PedidoBaixadoMercos> BuscarListaPedidoFaturado()
        {
            return _configuracao
                .Contexto
                .BuscarTodosRegistros<PedidoBaixadoMercos>(x =>
                    x.CodigoEmpresa == _configuracao.CodigoEmpresa
                    && x.CodigoFilial == _configuracao.CodigoFilial
                    && x.DataBaixa >= _configuracao.DataInicialSistema
                    && x.DataBaixa <= _configuracao.DataFinalSistema
                    && x.NumeroPlataformaIntegracao == ETipoPlataformaIntegracao.PluggTo
                    && (x.AssociationNotaFiscal.Any(nota => nota.DataCadastro > x.DataBaixa)
                        || x.AssociationOutrasNotas.Any(nota => nota.DataCadastro > x.DataBaixa)))
                .LoadWith(x => x.AssociationNotaFiscal)
                .LoadWith(x => x.AssociationOutrasNotas)
                .LoadWith(x => x.AssociationPedidoEcommerceEnvio);
        }
    }
}
