/*
 * Reads and updates billing data through one shared database context. It looks up issued notes,
 * other notes, orders, quotes, service orders and pre-sales by code, lists note items, and finds
 * notes settled within a date range. Most methods are single LINQ queries run through LinqToDB on
 * the context's tables, while two send SQL text through ExecutarComando: one rebuilds a note's
 * messages and one aggregates its items. SequencialArmamento numbering first reads the next free
 * number with ObterUltimoNumeroSequencialArmamento, then numbers the items and saves each one
 * through AtualizarNotaFiscalItens.
 */
using System;
using System.Linq;
using System.Text;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.BD.Tabelas.Faturamento;
using System.Collections.Generic;
using Mivorio.Empresarial.Entities.Faturamento;
using LinqToDB;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.NotaFiscal;
using Mivorio.Empresarial.BD.Tabelas.MercosMobile;
using Mivorio.Empresarial.Entities.Faturamento.Nota_Fiscal;
using TipoDocumento = Mivorio.Empresarial.BD.Tabelas.TipoDocumento;
using StatusNotaFiscal = Mivorio.Empresarial.Utilitarios.Enums.Faturamento.EStatusLancamento;

namespace Mivorio.Empresarial.Repositorio.Faturamentos
{
    public partial class FaturamentoServicoBusca
    {
        /// <summary>
        /// The context that every query and update in the class runs through; it is set once in the
        /// constructor and never replaced.
        /// </summary>
        private readonly BancoContextoBase _contexto;
        public FaturamentoServicoBusca(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }

        /// <summary>
        /// Chooses the table from the origin and returns the row whose Codigo matches, typed as
        /// ILancamentoImpostosCompleto so callers can treat all six kinds alike. First throws when
        /// no row matches, unlike the SingleOrDefault lookups below, which return null. An origin
        /// outside the six listed cases throws NotImplementedException.
        /// </summary>
        public ILancamentoImpostosCompleto ObterLancamento(OrigemPagamento origemPagamento, int codigoLancamento)
        {
            switch (origemPagamento)
            {
                case OrigemPagamento.NotasFiscais:
                    return _contexto.NotasSaida.First(x => x.Codigo == codigoLancamento);
                case OrigemPagamento.Pedidos:
                    return _contexto.Pedidos.First(x => x.Codigo == codigoLancamento);
                case OrigemPagamento.Orcamentos:
                    return _contexto.Orcamentos.First(x => x.Codigo == codigoLancamento);
                case OrigemPagamento.OutrasNotasEmitidas:
                    return _contexto.OutrasNotas.First(x => x.Codigo == codigoLancamento);
                case OrigemPagamento.OrdemServico:
                    return _contexto.OrdemServico.First(x => x.Codigo == codigoLancamento);
                case OrigemPagamento.PreVenda:
                    return _contexto.PreVenda.First(x => x.Codigo == codigoLancamento);
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Returns materials on items of the given note that have both a brand code and an
        /// identification code set and whose CodigoControleArmamento equals 0. The from/from/where
        /// pairs each item with its material by code, so a material on two items of the note is
        /// returned twice.
        /// </summary>
        public List<Material> BuscarItensNotaValidacaoGuiaTrafego(int codigoLancamento)
        {
            var itensComMarcaIdentificaoArmamento = (from notaFiscalItem in _contexto.NotasSaidaItem 
                                                 from material in _contexto.Materiais
                                                      where notaFiscalItem.CodigoMaterial == material.Codigo 
                                                      select new
                {
                    notaFiscalItem,
                    material
                }).Where(x => x.notaFiscalItem.CodigoLancamento == codigoLancamento &&
                              x.material.CodigoMarca != null && x.material.CodigoIdentificacao != null && x.material.CodigoControleArmamento == 0).
                                            Select(x => x.material);

            return itensComMarcaIdentificaoArmamento.ToList();
        }

        /// <summary>
        /// Returns null when no document type has the code; SingleOrDefault throws if more than one
        /// does.
        /// </summary>
        public TipoDocumento BuscarTipoDocumento(int codigo)
        {
            return _contexto.TiposDocumento.Where(tipoDocumento => tipoDocumento.Codigo == codigo).SingleOrDefault();
        }

        /// <summary>
        /// Rebuilds one note's message rows by deleting its existing rows and then inserting the
        /// union of rows from the two message views for that note. The delete must come first, or a
        /// rerun would add new rows beside the old ones. UNION also drops rows that both views
        /// return identically.
        /// </summary>
        public void GerarMesagens(int codigo)
        {
            _contexto.ExecutarComando(String.Format("DELETE FROM DBO.TBL_NOTAS_FATURAMENTO_MENSAGENS WHERE CD_LANCAMENTO = {0}", codigo));
            // Both placeholders receive the same code, so the goods view and the services view are
            // filtered to the same note.
            _contexto.ExecutarComando(String.Format(@"INSERT INTO dbo.TBL_NOTAS_FATURAMENTO_MENSAGENS(CD_LANCAMENTO, CD_MENSAGEM, DS_MENSAGEM) 
                                         SELECT			                                 CD_LANCAMENTO, CD_MENSAGEM, DS_MENSAGEM FROM DBO.SEL_GERA_NOTAS_FATURAMENTO_MENSAGENS          WHERE CD_LANCAMENTO = {0} UNION 
                                         SELECT			                                 CD_LANCAMENTO, CD_MENSAGEM, DS_MENSAGEM FROM DBO.SEL_GERA_NOTAS_FATURAMENTO_MENSAGENS_SERVICOS WHERE CD_LANCAMENTO = {1}", codigo, codigo));
        }

        /// <summary>
        /// Matches the series entry on the note's company, branch and code. Returns null when there
        /// is none and throws if several match, so callers can treat a non-null result as the note
        /// having an entry.
        /// </summary>
        public LancamentosSerie VerificarNotaFaturada(NotaFiscal nota)
        {
            return _contexto.LancamentosSerie.Where(lancamentosSerie => lancamentosSerie.CodigoEmpresa == nota.CodigoEmpresa &&
                                                                        lancamentosSerie.CodigoFilial == nota.CodigoFilial &&
                                                                        lancamentosSerie.CodigoLancamento == nota.Codigo).SingleOrDefault();
        }

        /// <summary>
        /// All items of one note, or an empty list when it has none.
        /// </summary>
        public List<NotaFiscalItens> ObterNotasSaidaItens(int codigoLancamento)
        {
            return _contexto.NotasSaidaItem.Where(notaFiscalItens => notaFiscalItens.CodigoLancamento == codigoLancamento).ToList();
        }

        /// <summary>
        /// Runs the grouped SQL built by RetornSqlNotasFaturamentoItens and maps each row to
        /// DadosNotasFaturamentoItens through the column aliases.
        /// </summary>
        public List<DadosNotasFaturamentoItens> ObterNotasFaturamentoItens(int codigoLancamento)
        {
            return _contexto.ExecutarComando<DadosNotasFaturamentoItens>(RetornSqlNotasFaturamentoItens(codigoLancamento)).ToList();
        }

        public void AtualizarNotaFiscal(NotaFiscal notaFiscal)
        {
            _contexto.Atualizar(notaFiscal);
        }

        /// <summary>
        /// AtualizarNotaFiscalItensSequencialArmamento also uses this method to save each item it
        /// numbers.
        /// </summary>
        public void AtualizarNotaFiscalItens(NotaFiscalItens notaFiscalItens)
        {
            _contexto.Atualizar(notaFiscalItens);
        }

        /// <summary>
        /// Returns null when absent and throws if the code is repeated.
        /// </summary>
        public NotaFiscal ObterNotaFiscal(int codigo)
        {
            return _contexto.NotasSaida.Where(notaFiscal => notaFiscal.Codigo == codigo).SingleOrDefault();
        }

        /// <summary>
        /// Same null-or-throw rule as ObterNotaFiscal, but on the other-notes table.
        /// </summary>
        public OutrasNotasEmitidas ObterOutrasNotas(int codigo)
        {
            return _contexto.OutrasNotas.Where(outrasNotas => outrasNotas.Codigo == codigo).SingleOrDefault();
        }

        /// <summary>
        /// Appends notes settled through receivable instalments, then notes with a daily
        /// current-account entry in the period. A note found by both queries appears twice, because
        /// nothing removes duplicates. Both bounds are inclusive, so if dataFinal has a time of
        /// 00:00, payments later that same day fall outside the range.
        /// </summary>
        public List<NotaFiscal> ObterNotaFiscalPeriodoBaixadas(DateTime dataInicio, DateTime dataFinal)
        {
            var notas = new List<NotaFiscal>();
            ObterNotaFiscalPeriodoBaixadasContasAReceber(dataInicio, dataFinal).ForEach(notas.Add);
            ObterNotaFiscalPeriodoBaixadasLancamentoDiario(dataInicio, dataFinal).ForEach(notas.Add);
            return notas;
        }

        /// <summary>
        /// Notes whose receivable title got a settlement paid in the period (each note once).
        /// </summary>
        private List<NotaFiscal> ObterNotaFiscalPeriodoBaixadasContasAReceber(DateTime dataInicio, DateTime dataFinal)
        {
            // The nested Any keeps each note once even when several instalments or payments match.
            // A note with instalments but no payment in the range is left out.
            return (from nota in _contexto.NotasSaida
                    where _contexto.DuplicatasParcelasAReceber.Any(titulo => titulo.CodigoNotaFaturamento == nota.Codigo &&
                        _contexto.DuplicatasParcelasAReceberBaixa.Any(baixa => baixa.CodigoLancamento == titulo.Codigo &&
                            baixa.DataPagamento >= dataInicio && baixa.DataPagamento <= dataFinal))
                    select nota).ToList();
        }

        /// <summary>
        /// Notes received straight into a current account (daily entry of the note) in the period.
        /// </summary>
        private List<NotaFiscal> ObterNotaFiscalPeriodoBaixadasLancamentoDiario(DateTime dataInicio, DateTime dataFinal)
        {
            // Both bounds are inclusive, and Any returns a note once even if it has several
            // entries in the period.
            return (from nota in _contexto.NotasSaida
                    where _contexto.FinanceiroContaCorrenteLancamentosDiarios.Any(lancamento => lancamento.CodigoNotaFaturamento == nota.Codigo &&
                        lancamento.DataLancamento >= dataInicio && lancamento.DataLancamento <= dataFinal)
                    select nota).ToList();
        }

        /// <summary>
        /// Finds the item of the given note and material whose complementary row carries the given
        /// item code. Item and complementary row are paired by note and material, so codigoItem
        /// only chooses among that pair's complementary rows. Returns null when nothing matches,
        /// and the first row when several do, in no fixed order since nothing is sorted.
        /// </summary>
        public NotaFiscalItens ObterItemNotaSaidaSped197(int codigoLancamento, int codigoMaterial, int codigoItem)
        {
            var notaFiscalItensComMaterialChavesDeRelacao = from notaFiscalItens in _contexto.NotasSaidaItem
                from notaFiscalComplementar in _contexto.NotasFaturamentoComplementares
                where notaFiscalItens.CodigoLancamento == notaFiscalComplementar.CodigoLancamento &&
                      notaFiscalItens.CodigoMaterial == notaFiscalComplementar.CodigoMaterial
                select new {notaFiscalItens, notaFiscalComplementar};

            var notaFiscalItem = notaFiscalItensComMaterialChavesDeRelacao.Where(x => x.notaFiscalItens.CodigoLancamento == codigoLancamento &&
                                                   x.notaFiscalItens.CodigoMaterial == codigoMaterial &&
                                                   x.notaFiscalComplementar.CodigoItem == codigoItem).
                                        Select(x => x.notaFiscalItens).FirstOrDefault();

            return notaFiscalItem;
        }

        /// <summary>
        /// Gives consecutive SequencialArmamento numbers to the note's items that have no number
        /// yet and whose material has CodigoControleArmamento equal to 2, then saves every such
        /// item. Example: if the company's highest number is 41 and the note has three such items,
        /// one already numbered, the other two get 42 and 43.
        /// </summary>
        public void AtualizarNotaFiscalItensSequencialArmamento(int codigoLancamento, int codigoEmpresa)
        {
            // Read once before numbering. contador++ hands out the current value and then
            // increments, so the first unnumbered item takes exactly this number.
            var contador = ObterUltimoNumeroSequencialArmamento(codigoEmpresa);

            var itensMateriaisControladosArmamento = (from notaFiscalItens in _contexto.NotasSaidaItem
                                                      from material in _contexto.Materiais
                                                      where notaFiscalItens.CodigoMaterial == material.Codigo
                                                      select new { notaFiscalItens, material }).
                                                   Where(x => x.notaFiscalItens.CodigoLancamento == codigoLancamento &&
                                                              x.material.CodigoControleArmamento == 2).
                                                              Select(x => x.notaFiscalItens).
                                                              ToList();

            // Items that already have a number keep it, so a rerun on the same note does not
            // renumber them. Numbers follow the query's row order, which is not sorted.
            itensMateriaisControladosArmamento.Where(x => !x.SequencialArmamento.HasValue).
                                               ToList().
                                               ForEach(x => x.SequencialArmamento = contador++);

            // Every matched item is saved, including those whose number did not change.
            itensMateriaisControladosArmamento.ForEach(x => AtualizarNotaFiscalItens(x));
        }

        /// <summary>
        /// Returns one past the highest SequencialArmamento for the company across both other-note
        /// items and issued-note items, so the two tables share a single sequence. Example: highs
        /// of 17 and 23 give 24. With no numbered items, both Max calls yield null, ?? turns each
        /// into 0, and the result is 1.
        /// </summary>
        public int ObterUltimoNumeroSequencialArmamento(int codigoEmpresa)
        {
            var sequencialArmamentoOutrasNotas = (_contexto.OutrasNotasItens.SelectMany(outrasNotasItens => _contexto.OutrasNotas.Where(o => o.Codigo == outrasNotasItens.CodigoNota), (outrasNotasItens, outrasNotas) => new { outrasNotasItens, outrasNotas})
                                 .Where(h => h.outrasNotas.CodigoEmpresa == codigoEmpresa)
                                 .Select(h => h.outrasNotasItens.SequencialArmamento)).Max() ?? 0;

            var sequencialArmamentoNotaFiscal = (_contexto.NotasSaidaItem
                                                          .SelectMany(notaFiscalItens => _contexto.NotasSaida.Where(n => n.Codigo == notaFiscalItens.CodigoLancamento), (notaFiscalItens, notaFiscal) => new { notaFiscalItens, notaFiscal })
                                                          .Where(h => h.notaFiscal.CodigoEmpresa == codigoEmpresa)
                                                          .Select(h => h.notaFiscalItens.SequencialArmamento)).Max() ?? 0;
            return Math.Max(sequencialArmamentoOutrasNotas, sequencialArmamentoNotaFiscal) + 1;
        }

        /// <summary>
        /// Lists the client's producer registrations with city name and state. The inner Join drops
        /// registrations whose city code has no match in Cidades.
        /// </summary>
        public List<UnidadeProdutivaCliente> ObterDadosUnidadeProdutivaCliente(int codigoCliente)
        {
            var dadosUnidadeProdutivaCliente = _contexto.ClientesInscricoesProdutor.Join(_contexto.Cidades, produtor => produtor.CodigoCidade, cidade => cidade.Codigo, (produtor, cidade) => new { produtor, cidade })
                .Where(x => x.produtor.CodigoEntidade == codigoCliente)
                .Select(x => new UnidadeProdutivaCliente()
                {
                    Cidade = x.cidade.Nome,
                    Uf = x.cidade.Uf,
                    Descricao = x.produtor.Descricao,
                    InscricaoProdutor = x.produtor.DescricaoInscricaoProdutor
                });

            return dadosUnidadeProdutivaCliente.ToList();
        }

        public List<OutrasNotasItens> ObterItensOutrasNotas(int codigoLancamento)
        {
            // Other-note items link to their note by CodigoNota, whereas issued-note items use
            // CodigoLancamento.
            return _contexto.OutrasNotasItens.Where(notaItem => notaItem.CodigoNota == codigoLancamento).ToList();
        }

        /// <summary>
        /// Builds a query for one note that sums quantity for each distinct combination of CME,
        /// material, lot, warehouse and the three flags. ISNULL shows a missing lot or warehouse as
        /// 0, but grouping uses the raw columns, so null and 0 form separate groups even though
        /// both report 0.
        /// </summary>
        private string RetornSqlNotasFaturamentoItens(int codigoLancamento)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT SUM(NR_QUANTIDADE) AS Quantidade,");
            sql.AppendLine("       CD_CME AS CodigoCme,");
            sql.AppendLine("       CD_MATERIAL AS CodigoMaterial,");
            sql.AppendLine("       ISNULL(CD_LOTE, 0) AS CodigoLote,");
            sql.AppendLine("       ISNULL(CD_ALMOXARIFADO, 0) AS CodigoAlmoxarifado,");
            sql.AppendLine("       X_VENDA_ORDEM AS VendaOrdem,");
            sql.AppendLine("       X_EXPORTACAO AS Exportacao,");
            sql.AppendLine("       X_MOVIMENTA_LIMITE_CREDITO AS MovimentaLimiteCredito");
            sql.AppendLine("FROM DBO.SEL_NOTAS_FATURAMENTO_ITENS");
            sql.AppendLine($"WHERE CD_LANCAMENTO = {codigoLancamento}");
            sql.AppendLine("GROUP BY CD_CME,");
            sql.AppendLine("         CD_MATERIAL,");
            sql.AppendLine("         CD_LOTE,");
            sql.AppendLine("         CD_ALMOXARIFADO,");
            sql.AppendLine("         X_VENDA_ORDEM,");
            sql.AppendLine("         X_EXPORTACAO,");
            sql.AppendLine("         X_MOVIMENTA_LIMITE_CREDITO");
            return sql.ToString();
        }

        /// <summary>
        /// Attaches the client and the return-status text to a note and returns null notes
        /// unchanged. A missing status object gives an empty string.
        /// </summary>
        private NotaFiscal PopularNotaFiscal(NotaFiscal notaFiscal, Entidade entidade, NfeStatusRetorno nfeStatusRetorno)
        {
            if (notaFiscal != null)
            {
                notaFiscal.Cliente = entidade;
                notaFiscal.StatusRetornoNFe = nfeStatusRetorno?.Descricao ?? "";
            }
            return notaFiscal;
        }

        /// <summary>
        /// Returns notes in Emitida or BaixaAutorizada status whose order matches by code, company
        /// and branch and whose internal observation contains "Pedido Mobile:". The LoadWith calls
        /// request the four related entities eagerly, so they are filled on the returned notes.
        /// </summary>
        public List<NotaFiscal> ObterNotaFiscalDePedidoMercos()
        {
            return _contexto.NotasSaida.SelectMany(nota => _contexto.Pedidos, (nota, pedido) => new { nota, pedido })
                .Where(h => h.nota.CodigoPedido == h.pedido.Codigo &&
                            h.nota.CodigoEmpresa == h.pedido.CodigoEmpresa &&
                            h.nota.CodigoFilial == h.pedido.CodigoFilial &&
                            h.pedido.DescricaoObservacaoInterna.Contains("Pedido Mobile:") && 
                          (h.nota.Status == StatusNotaFiscal.Emitida ||
                           h.nota.Status == StatusNotaFiscal.BaixaAutorizada))
                            .Select(h => h.nota)
                            .LoadWith(x => x.PedidoMercos)
                            .LoadWith(x => x.NotasFiscaisIntegracoesApi)
                            .LoadWith(x => x.NotasFiscaisDanfe)
                            .LoadWith(x => x.EntidadeIntegracaoApi)
                                .ToList();
        }

        /// <summary>
        /// Uses the same matching as ObterNotaFiscalDePedidoMercos for a single note, but only
        /// Emitida status counts here, so a note in BaixaAutorizada returns false.
        /// </summary>
        public bool NotaFiscalDePedidoMercos(int codigoLancamento)
        {
            var notaDePedido = _contexto.NotasSaida.SelectMany(nota => _contexto.Pedidos, (nota, pedido) => new { nota, pedido })
                                  .Where(h => h.nota.CodigoPedido == h.pedido.Codigo &&
                                              h.nota.CodigoEmpresa == h.pedido.CodigoEmpresa &&
                                              h.nota.CodigoFilial == h.pedido.CodigoFilial &&
                                              h.nota.Codigo == codigoLancamento &&
                                              h.pedido.DescricaoObservacaoInterna.Contains("Pedido Mobile:") && 
                                              h.nota.Status == StatusNotaFiscal.Emitida)
                                              .Select(h => h.nota)
                                              .Any();

            return notaDePedido;
        }
    }
}
