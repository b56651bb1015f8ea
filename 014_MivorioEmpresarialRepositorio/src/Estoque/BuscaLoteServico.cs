/*
 * Read-only lookups of a product's lot stock through the injected database context. They return
 * the lot-stock row, its kardex movements, the items on open sales invoices that use the lot, and
 * the lot record itself.
 */
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Estoque;
using Mivorio.Empresarial.BD.Tabelas.Materiais;
using NotaStatus = Mivorio.Empresarial.Utilitarios.Enums.Faturamento.EStatusLancamento;

namespace Mivorio.Empresarial.Repositorio.Estoque
{
    public class BuscaLoteServico
    {
        private readonly BancoContextoBase _contexto;

        public BuscaLoteServico(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }

        /// <summary>
        /// Both filters must match. FirstOrDefault returns the default (null for a class) when no
        /// row matches. The query has no ordering, so when several rows match, which one comes back
        /// is not fixed.
        /// </summary>
        public MaterialEstoqueLote ObterEstoqueDisponivel(int codigoProduto, int codigoLote) =>
            _contexto.MateriaisEstoqueLotes
                .Where(materialLote => materialLote.CodigoMaterial == codigoProduto)
                .Where(materialLote => materialLote.CodigoLote == codigoLote)
                .FirstOrDefault();

        /// <summary>
        /// Returns an unexecuted query, so callers can filter or aggregate the movements further.
        /// It only runs against the database when it is enumerated.
        /// </summary>
        public IQueryable<MaterialKardexEstoqueLote> ObterEstoqueDisponivelKardex(int codigoProduto, int codigoLote) =>
            _contexto.MateriaisKardexEstoqueLotes
                .Where(materialLoteKardex => materialLoteKardex.CodigoMaterial == codigoProduto)
                .Where(materialLoteKardex => materialLoteKardex.CodigoLote == codigoLote);

        public IQueryable<NotaFiscalItens> ObterEstoqueEmVendasAbertas(int codigoProduto, int codigoLote, 
            int codigoEmpresa, int codigoFilial, int codigoAlmoxarifado = 0)
        {
            // Zero means "any almoxarifado". For example, (10, 5, 1, 2) returns the items of lot 5
            // of product 10 on open invoices of company 1, branch 2, from every almoxarifado.
            // Passing 3 as the last argument also requires the item's almoxarifado to be 3.
            if (codigoAlmoxarifado == 0)
            {
                return (from item in _contexto.NotasSaidaItem
                        join venda in _contexto.NotasSaida on item.CodigoLancamento equals venda.Codigo
                        where item.CodigoMaterial == codigoProduto && item.CodigoLote == codigoLote
                        where venda.CodigoEmpresa == codigoEmpresa && venda.CodigoFilial == codigoFilial
                        where venda.Status == NotaStatus.Aberta
                        select item);
            }
            else
            {
                return (from item in _contexto.NotasSaidaItem
                        join venda in _contexto.NotasSaida on item.CodigoLancamento equals venda.Codigo
                        where item.CodigoMaterial == codigoProduto && item.CodigoLote == codigoLote
                        where venda.CodigoEmpresa == codigoEmpresa && venda.CodigoFilial == codigoFilial
                        where venda.Status == NotaStatus.Aberta && item.CodigoAlmoxarifado == codigoAlmoxarifado
                        select item);
            }
        }
            
        /// <summary>
        /// Returns the default (null for a class) when no lot has this code.
        /// </summary>
        public Lote ObterLote(int codigoLote) =>
            _contexto.Lotes.Where(lote => lote.CodigoLote == codigoLote).FirstOrDefault();
    }
}
