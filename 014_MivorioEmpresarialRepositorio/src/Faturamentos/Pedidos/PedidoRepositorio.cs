/*
 * Reads and writes sales orders, their items and serial numbers, integration records and
 * per-branch order settings, all through one database context passed in at construction. Most
 * reads filter one table and return the first match or a list. Two methods build joined queries
 * that link orders to their Mercos download records and to valid issued invoices, or gather
 * integration item rows into one entry per order. Writes go through the context's insert and
 * update calls, through raw SQL text or through a stored procedure. Text codes used in raw SQL
 * first pass through a parser that turns anything that does not parse into NULL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos;
using Mivorio.Empresarial.BD.Tabelas.MercosMobile;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.Utilitarios.Enums.Faturamento;
using ConfiguracaoPedido = Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos.ConfiguracaoPedido;
using PedidoItem = Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos.PedidoItem;
using PedidoItemNumeroSerie = Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos.PedidoItemNumeroSerie;
using Enumeradores = Mivorio.Empresarial.BD.Enumeradores;

namespace Mivorio.Empresarial.Repositorio.Faturamentos.Pedidos
{
	public class PedidoRepositorio
	{
        /// <summary>
        /// Every query, insert, update and command in this class runs against this one context, so
        /// all of them share its connection and whatever transaction it holds.
        /// </summary>
        private readonly BancoContextoBase _contexto;

        public PedidoRepositorio(BancoContextoBase contexto)
		{
            _contexto = contexto;
        }

        public Pedido ObterPedido(int codigoPedido)
		{
            // Returns null when no order has this code.
            return _contexto.Pedidos.Where(pedido => pedido.Codigo == codigoPedido).FirstOrDefault();
        }

		public List<PedidoItem> ObterPedidoItens(int codigoLancamento)
		{
			// The parameter is compared with CodigoPedido, so a launch code here is an order code.
			// An unknown code gives an empty list, not null.
			return _contexto.PedidosItens.Where(itensPedido => itensPedido.CodigoPedido == codigoLancamento).ToList();
		}

		public List<PedidoItemNumeroSerie> ObterPedidoItemNumeroSerie(int codigoLancamento, int codigoMaterial, int codigoItem)
		{
			// All three keys must match, so the result is the serial numbers of one item line of
			// one order.
			return _contexto.BuscarTodosRegistros<PedidoItemNumeroSerie>(x => x.CodigoPedido == codigoLancamento && x.CodigoMaterial == codigoMaterial && x.CodigoItemPedido == codigoItem).ToList();
		}

		public List<DadosPedidoIntegrado> BuscarTodosPedidosIntegracaoApi(int codigoEmpresa, int codigoFilial)
		{
			// Each source table is filtered in the database to rows whose order belongs to the
			// given company and branch. Seven columns are projected and the rows are loaded with
			// ToList before grouping, so grouping runs in memory. Rows sharing note, order,
			// integrated order and integrated type become one entry whose Itens holds every row.
			// For example, three product rows with the same four keys give one entry with three
			// items. Product and service groups are concatenated, not merged, so a key found in
			// both tables yields two entries.
			var resultado = _contexto
			.PedidosItensIntegracaoApi
			.Where(x => _contexto.Pedidos.Any(p => p.Codigo == x.CodigoPedido && p.CodigoEmpresa == codigoEmpresa && p.CodigoFilial == codigoFilial))
			.Select(x => new { x.CodigoNota, x.CodigoPedido, x.CodigoPedidoIntegrado, x.CodigoTipoPedidoIntegrado, x.CodigoItem, x.CodigoItemIntegrado, x.Quantidade })
			.ToList()
			.GroupBy(x => new { x.CodigoNota, x.CodigoPedido, x.CodigoPedidoIntegrado, x.CodigoTipoPedidoIntegrado })
			.Select(g => new DadosPedidoIntegrado { CodigoNota = g.Key.CodigoNota, CodigoPedido = g.Key.CodigoPedido, CodigoPedidoIntegrado = g.Key.CodigoPedidoIntegrado, CodigoTipoPedidoIntegrado = g.Key.CodigoTipoPedidoIntegrado, Itens = g.Select(i => new DadosPedidoItemIntegrado { CodigoItem = i.CodigoItem, CodigoItemIntegrado = i.CodigoItemIntegrado, Quantidade = i.Quantidade }).ToList() })
			.Concat(_contexto.PedidosItensIntegracaoApiServicos
			.Where(x => _contexto.Pedidos.Any(p => p.Codigo == x.CodigoPedido && p.CodigoEmpresa == codigoEmpresa && p.CodigoFilial == codigoFilial))
			.Select(x => new { x.CodigoNota, x.CodigoPedido, x.CodigoPedidoIntegrado, x.CodigoTipoPedidoIntegrado, x.CodigoItem, x.CodigoItemIntegrado, x.Quantidade })
			.ToList()
			.GroupBy(x => new { x.CodigoNota, x.CodigoPedido, x.CodigoPedidoIntegrado, x.CodigoTipoPedidoIntegrado })
			.Select(g => new DadosPedidoIntegrado { CodigoNota = g.Key.CodigoNota, CodigoPedido = g.Key.CodigoPedido, CodigoPedidoIntegrado = g.Key.CodigoPedidoIntegrado, CodigoTipoPedidoIntegrado = g.Key.CodigoTipoPedidoIntegrado, Itens = g.Select(i => new DadosPedidoItemIntegrado { CodigoItem = i.CodigoItem, CodigoItemIntegrado = i.CodigoItemIntegrado, Quantidade = i.Quantidade }).ToList() }))
			.ToList();

			return resultado;
		}

        public List<DadosFaturamentoPedidoMercos> BuscarTodosPedidosFaturadosMercos(int codigoEmpresa, int codigoFilial)
        {
            // Orders whose Mercos record is tied to an integration platform and whose last sent
            // status differs from the order's current status. This query is not run here; the two
            // invoice queries below each build on it.
            var baixadosNotaFiscal =
            (from pedido in _contexto.Pedidos
            join baixado in _contexto.PedidosBaixadosMercos on pedido.Codigo equals baixado.CodigoPedidoEmpresarial
            where baixado.CodigoEmpresa == codigoEmpresa &&
                  baixado.CodigoFilial == codigoFilial &&
                  baixado.NumeroPlataformaIntegracao != Enumeradores.ETipoPlataformaIntegracao.Nenhum &&
                  baixado.CodigoStatusEmpresarial != pedido.CodigoStatus
            select new { pedido, baixado });

            // Only valid outgoing invoices with an emission date and an electronic key count. The
            // null check makes DataEmissao.Value safe. An order with several such invoices yields
            // one row per invoice.
            var faturamentoNotaFiscal =
            from pb in baixadosNotaFiscal
            join notaFiscalFaturada in _contexto.NotasSaida on pb.pedido.Codigo equals notaFiscalFaturada.CodigoPedido
            where notaFiscalFaturada.Status == EStatusLancamento.Valido && notaFiscalFaturada.DataEmissao != null && notaFiscalFaturada.ChaveEletronica != null
            select new {pb.pedido, pb.baixado, DataEmissao = notaFiscalFaturada.DataEmissao.Value, Chave = notaFiscalFaturada.ChaveEletronica};

            // The same rule applied to the other-invoices table, whose key column is
            // NumeroChaveNfe.
            var faturamentoOutraNotaEmitida =
            from pb in baixadosNotaFiscal
            join notaFiscalEmitida in _contexto.OutrasNotas on pb.pedido.Codigo equals notaFiscalEmitida.CodigoPedido
            where notaFiscalEmitida.Status == EStatusLancamento.Valido && notaFiscalEmitida.DataEmissao != null && notaFiscalEmitida.NumeroChaveNfe != null
            select new {pb.pedido, pb.baixado, DataEmissao = notaFiscalEmitida.DataEmissao.Value, Chave = notaFiscalEmitida.NumeroChaveNfe};

            // Rows from both invoice sources are appended without removing repeats. An order
            // invoiced in both tables therefore appears once for each invoice.
            var resultado = 
                faturamentoNotaFiscal
                    .Concat(faturamentoOutraNotaEmitida)
                    .Select(x => PopularDadosFaturamentoPedidoMercos(x.pedido, x.baixado, x.DataEmissao, x.Chave))
                    .ToList();

            return resultado;
        }

		public List<PedidoItem> ObterPedidoItensID(DadosPedidoIntegrado dadosPedido)
		{
			// The integrated item codes are matched against the order item's own CodigoItem. An
			// empty Itens list matches no rows and returns an empty list.
			var itensIdsIntegracao = dadosPedido.Itens.Select(x => x.CodigoItemIntegrado).ToList();
			return _contexto.PedidosItens.Where(itensPedido => itensPedido.CodigoPedido == dadosPedido.CodigoPedido && itensIdsIntegracao.Contains(itensPedido.CodigoItem)).ToList();
		}

		public List<PedidoServicoItem> ObterPedidoServicoItensID(DadosPedidoIntegrado dadosPedido)
		{
			// Same matching as the product lookup above, applied to service items.
			var itensIdsIntegracao = dadosPedido.Itens.Select(x => x.CodigoItemIntegrado).ToList();
			return _contexto.PedidosItensServico.Where(itensPedido => itensPedido.CodigoPedido == dadosPedido.CodigoPedido && itensIdsIntegracao.Contains(itensPedido.CodigoItem)).ToList();
		}

        public PedidoItemFaturamento BuscarPedidoItemFaturamento(int codigoPedido)
		{
            // Returns the first billing row for the order, or null if none exists.
            return _contexto.PedidosItemFaturamento.Where(pedido => pedido.CodigoPedido == codigoPedido).FirstOrDefault();
        }

        public List<ImportarLancamentoTemporario> BuscarLancamentosTemporarios(int codigoUsuario)
		{
            return _contexto.ImportarLancamentosTemporarios.Where(lancamentoTemporario => lancamentoTemporario.CodigoUsuario == codigoUsuario).ToList();
        }

        public Pedido BuscarUltimoPedidoInserido(int codigoEmpresa, int codigoFilial)
		{
            // The order with the highest Codigo for the company and branch counts as the last
            // inserted one. Returns null when the branch has no orders.
            return _contexto.Pedidos.Where(pedido => pedido.CodigoEmpresa == codigoEmpresa && 
                                                     pedido.CodigoFilial == codigoFilial)
                                      .OrderByDescending(pedido => pedido.Codigo)
                                      .FirstOrDefault();
        }

        public PedidoBaixadoMercos BuscarPedidoBaixadoMercos(int codigoPedidoEmpresarial)
		{
            // Returns null when the order has no Mercos download record.
            return _contexto.PedidosBaixadosMercos.Where(pedidoBaixadoMercos => pedidoBaixadoMercos.CodigoPedidoEmpresarial == codigoPedidoEmpresarial)
                                                  .FirstOrDefault();
        }

        public List<PedidoBaixadoMercos> BuscarTodosPedidoBaixadoMercos(int codigoEmpresa, int codigoFilial)
		{
            // Records with platform Nenhum are excluded, the same rule the status and invoice
            // queries use.
            return _contexto.PedidosBaixadosMercos.Where(pedidoBaixadoMercos => pedidoBaixadoMercos.CodigoEmpresa == codigoEmpresa && pedidoBaixadoMercos.CodigoFilial == codigoFilial && pedidoBaixadoMercos.NumeroPlataformaIntegracao != Enumeradores.ETipoPlataformaIntegracao.Nenhum).ToList();
        }

        public PedidoServicoFaturamento BuscarPedidoServicoFaturamento(int codigoPedido)
		{
            return _contexto.PedidosServicoFaturamento.Where(pedido => pedido.CodigoPedido == codigoPedido).FirstOrDefault();
        }

        public ConfiguracaoPedido BuscarConfiguracoesPedidos(int codigoEmpresa, int codigoFilial)
		{
            // Returns null when the company and branch have no order settings, so callers must
            // handle a missing configuration.
            return _contexto.ConfiguracoesPedidos
                .Where(configuracao => 
                    configuracao.CodigoEmpresa == codigoEmpresa && 
                    configuracao.CodigoFilial == codigoFilial)
                .FirstOrDefault();
        }

        public TipoPedidoIntegracaoApi BuscarTiposPedidoIntegracaoApi(int codigoEmpresa, int codigoFilial, int codigoTipoPedido)
        {
            // Needs all three keys to match. Returns null when that order type has no integration
            // entry for the branch.
            return _contexto.TiposPedidoIntegracaoApi
                .Where(tiposPedidoIntegracao => 
                    tiposPedidoIntegracao.CodigoEmpresa      == codigoEmpresa      && 
                    tiposPedidoIntegracao.CodigoFilial       == codigoFilial       &&
                    tiposPedidoIntegracao.CodigoTipoPedido   == codigoTipoPedido
                ).FirstOrDefault();
        }

        public void InserirPedidoIntegrado(PedidoBaixadoMercos pedido)
        {
            _contexto.Inserir(pedido);
        }

        public void InserirPedidoItemIntegrado(PedidoItemIntegracaoApi pedidoItem)
        {
            _contexto.Inserir(pedidoItem);
        }

        public void RemoverItensNumeroSeriePedido(string codigoLancamento, string codigoItem, string codigoMaterial)
        {
            // Each code is parsed first. A non-numeric value becomes NULL, and since a comparison
            // with NULL matches no row in SQL, nothing is deleted.
            _contexto.ExecutarComando("DELETE FROM TBL_PEDIDOS_ITENS_NUMEROS_SERIE WHERE CD_PEDIDO = " + ValorNumericoSql(codigoLancamento) + " AND CD_ITEM_PEDIDO = " + ValorNumericoSql(codigoItem) + " AND CD_MATERIAL = " + ValorNumericoSql(codigoMaterial));
        }

        public void AtualizarObservacaoItem(int codigoItem, int codigoNota, string observacao)
        {
            // The note code is written into CD_PEDIDO. Single quotes are doubled so text such as
            // a'b is stored as a'b. A null note clears the column to an empty string.
            _contexto.ExecutarComando(string.Format("UPDATE {0} SET {1} = '{2}' WHERE {3} = {4} AND {5} = {6}",
            "TBL_PEDIDOS_ITENS","DS_OBS", (observacao ?? string.Empty).Replace("'", "''"), "CD_PEDIDO", codigoNota,"CD_ITEM", codigoItem));
        }

        public void RemoverItemPedido(string codigoLancamento, string codigoItem, string codigoMaterial)
        {
            // Uses the same parsing as the serial-number delete, so an unparsable code removes
            // nothing. Serial numbers of the item are not touched here.
            _contexto.ExecutarComando("DELETE FROM TBL_PEDIDOS_ITENS WHERE CD_PEDIDO = " + ValorNumericoSql(codigoLancamento) + " AND CD_ITEM = " + ValorNumericoSql(codigoItem) + " AND CD_MATERIAL = " + ValorNumericoSql(codigoMaterial));
        }

        public void ExecutarProcedureAtualizaPesoEVolume(int codigoEmpresa, int codigoLancamento)
        {
            // The procedure receives the order and company codes as named parameters. The weight
            // and volume work happens in the database.
            _contexto.ExecuteProcedure("SP_CALCULA_VOLUMES_PEDIDOS", new LinqToDB.Data.DataParameter[]
            {
                new LinqToDB.Data.DataParameter("@CD_PEDIDO",codigoLancamento),
                new LinqToDB.Data.DataParameter("@CD_EMPRESA",codigoEmpresa)
            });
        }

        public void InserirTipoPedidoIntegracaoApi(TipoPedidoIntegracaoApi entidade)
        {
            _contexto.Inserir(entidade);
        }

        public void AtualizarTipoPedidoIntegracaoApi(TipoPedidoIntegracaoApi entidade)
        {
            _contexto.Atualizar(entidade);
        }

        public void AtualizarPedidoBaixadoMercos(PedidoBaixadoMercos entidade)
        {
            _contexto.Atualizar(entidade);
        }

        public void AtualizarPedido(Pedido pedido)
        {
            _contexto.Atualizar(pedido);
        }

        public int InserirPedido(Pedido pedido)
        {
            // The identifier comes back as an object and is converted to int. A value outside int
            // range makes Convert throw OverflowException, and a null value becomes 0.
            return Convert.ToInt32(_contexto.InserirERetornarId(pedido));
        }


        public int InserirPedidoItem(PedidoItem Item)
        {
            // Same conversion as InserirPedido, applied to the new item's identifier.
            return Convert.ToInt32(_contexto.InserirERetornarId(Item));
        }

        public void AtualizarItemPedido(PedidoItem Item)
        {
            _contexto.Atualizar(Item);
        }

        /// <summary>
        /// Returns a query that has not been executed yet, so callers can add filters before it
        /// runs. It uses the same status-change rule as the invoice lookup. The result is not a
        /// loaded entity: only three fields are filled, and CodigoStatusEmpresarial holds the
        /// order's current status. Passing this object to AtualizarPedidoBaixadoMercos writes the
        /// other columns with default values. A statusFiltro keeps only the orders now in that status.
        /// </summary>
        public IQueryable<PedidoBaixadoMercos> QueryPedidosStatusAlteradoMercos(int codigoEmpresa, int codigoFilial, int? statusFiltro = null)
        {
            var resultado =
            from pedido in _contexto.Pedidos
            join baixado in _contexto.PedidosBaixadosMercos on pedido.Codigo equals baixado.CodigoPedidoEmpresarial
            where baixado.CodigoEmpresa == codigoEmpresa &&
                    baixado.CodigoFilial == codigoFilial &&
                    baixado.NumeroPlataformaIntegracao != Enumeradores.ETipoPlataformaIntegracao.Nenhum &&
                    baixado.CodigoStatusEmpresarial != pedido.CodigoStatus &&
                    (statusFiltro == null || pedido.CodigoStatus == statusFiltro)
            select new PedidoBaixadoMercos()
            {
                CodigoPedidoEmpresarial = baixado.CodigoPedidoEmpresarial,
                CodigoPedidoMercos = baixado.CodigoPedidoMercos,
                CodigoStatusEmpresarial = pedido.CodigoStatus
            };

            return resultado;
        }

        private DadosFaturamentoPedidoMercos PopularDadosFaturamentoPedidoMercos(Pedido pedido, PedidoBaixadoMercos baixado, DateTime dataEmissao, string chaveEletronica)
        {
            // Combines the Mercos code from the download record with order data and the invoice
            // found by the query. The electronic key string is stored in
            // NumeroNotaFiscalVinculadoPedido.
            return new DadosFaturamentoPedidoMercos
            {
                CodigoPedidoMercos = baixado.CodigoPedidoMercos,
                CodigoPedidoEmpresarial = pedido.Codigo,
                CodigoStatusPedidoEmpresarial = pedido.CodigoStatus,
                ValorPedidoFaturado = pedido.Valor,
                DataFaturamentoPedido = dataEmissao,
                NumeroNotaFiscalVinculadoPedido = chaveEletronica
            };
        }

        private static string ValorNumericoSql(string valor)
        {
            long numero;
            // Surrounding spaces and a leading sign are accepted and leading zeros are dropped, so
            // "0042" becomes "42". Text such as "12a", an empty string or null gives the literal
            // NULL, and no quoting is ever added to the output.
            return long.TryParse(valor, out numero) ? numero.ToString() : "NULL";
        }

    }
}
