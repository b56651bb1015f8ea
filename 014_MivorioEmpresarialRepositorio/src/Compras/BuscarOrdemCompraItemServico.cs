/*
 * Exposes purchase order items, and the links between incoming invoice items and purchase order
 * items, as queries, and passes single link records to the database context for update or insert.
 * All four methods share the one context given to the constructor.
 */
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Compras;

namespace Mivorio.Empresarial.Repositorio.Compras
{
    public class BuscarOrdemCompraItemServico
    {
        private readonly BancoContextoBase _bancoContextoBase;

        public BuscarOrdemCompraItemServico(BancoContextoBase bancoContextoBase)
        {
            _bancoContextoBase = bancoContextoBase;
        }

        /// <summary>
        /// The identity Select returns a deferred query. Nothing is fetched until the caller
        /// enumerates it, so filters the caller adds become part of the same query.
        /// </summary>
        public IQueryable<OrdemCompraItem> BuscarOrdemCompraItens() => _bancoContextoBase.OrdemCompraItens.Select(ordemCompraItem => ordemCompraItem);

        public IQueryable<NotaFiscalEntradaItemOrdemCompraItem> BuscarNotaFiscalEntradaItensOrdemCompraItens() => _bancoContextoBase.NotaFiscalEntradaItensOrdemCompraItens.Select(NotaEntradaItemOrdemCompraItem => NotaEntradaItemOrdemCompraItem);

        public void AtualizarNotaFiscalItemOrdemCompraItem(NotaFiscalEntradaItemOrdemCompraItem notaFiscalEntradaItemOrdemCompraItem)
        {

            _bancoContextoBase.Atualizar(notaFiscalEntradaItemOrdemCompraItem);
        }

        public void InserirNotaFiscalItemOrdemCompraItem(NotaFiscalEntradaItemOrdemCompraItem notaFiscalEntradaItemOrdemCompraItem)
        {

            _bancoContextoBase.Inserir(notaFiscalEntradaItemOrdemCompraItem);
        }
    }
}
