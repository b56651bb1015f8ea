/*
 * Finds order types by code, by case-insensitive description, or through the integration table
 * that maps external API ids to order types. It also lists the types flagged for web order
 * integration.
 */
using System.Collections.Generic;
using System.Linq;
using LinqToDB;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos;
using Mivorio.Empresarial.Repositorio.Interfaces;

namespace Mivorio.Empresarial.Repositorio
{
    public class TipoPedidoRepositorio : AbstractRepositorio<TipoPedido>, ITipoPedidoRepositorio
    {
        public TipoPedidoRepositorio(BancoContexto contexto) : base(contexto)
        {

        }

        public TipoPedido ObterTipoPedidoPorCodigo(int codigo)
        {
            return Tabela.Where(x => x.CodigoTipoPedido == codigo).FirstOrDefault();
        }

        public TipoPedido ObterTipoPedidoPorNome(string nome)
        {
            // Upper-casing both sides makes "venda" match "Venda". If descriptions repeat, the
            // first match is returned.
            return Tabela.Where(x => x.DescricaoTipoPedido.ToUpper() == nome.ToUpper()).FirstOrDefault();
        }

        public TipoPedido ObterTipoPedidoPorIdMercos(int idTipoPedidoMercos)
        {
            // Joins each order type to its integration rows and keeps the one whose API id equals
            // the given id. Returns null when no mapping exists.
            return Tabela.Join(Contexto.ObterTabela<TipoPedidoIntegracaoApi>(), tipoPedido => tipoPedido.CodigoTipoPedido,
                integracao => integracao.CodigoTipoPedido, (tipoPedido, integracao) => new { tipoPedido, integracao })
                    .Where(h => h.integracao.CodigoTipoPedidoApi == idTipoPedidoMercos)
                    .Select(h => h.tipoPedido)
                    .FirstOrDefault();
        }

        public List<TipoPedido> ObterTiposPedidoMercos()
        {
            return
               Tabela.Where(x => x.IntegracaoPedidoWeb == true && x.DescricaoTipoPedido != "VENDA")
                .ToList();
        }
    }
}
