/*
 * Builds the MVI block list by running three MVI queries in turn (the main set, the other outgoing
 * notes and the other incoming notes) and attaching related transport, storage, invoice and, for
 * incoming notes, delivery-place records to each row. Each pass reads its MVI rows, runs lookup
 * queries only for the kinds of related data those rows need, matches the lookups back to rows in
 * memory, and appends the rows to one output list. The lookup collections are locals shared across
 * passes, so a pass whose condition skips a refresh still holds the previous pass's collection.
 */
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin;
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Movimentacoes.InternacionalProdutosQuimicos;

namespace Mivorio.Empresarial.Repositorio.Exportacoes.Siproquin
{
    public partial class SiproquinRepositorio
    {
        /// <summary>
        /// Output order follows the passes: main rows first, then other outgoing notes, then other
        /// incoming notes. A pass whose query returns no rows adds nothing and issues none of its
        /// lookup queries.
        /// </summary>
        public IEnumerable<MovimentacaoInternacionalProdutosQuimicosMVI> ObterBlocoMovimentacaoInternacionalProdutosQuimicosMVI(ParametrosExportacao parametros)
        {
            var blocosMvi = new List<MovimentacaoInternacionalProdutosQuimicosMVI>();
            // Starting the lookups as empty sequences lets the matching code call FirstOrDefault
            // safely when a lookup query is skipped, and it then yields null.
            var blocosTra = new List<ResponsavelPeloTransporteTRA>().AsEnumerable();
            var blocosTri = new List<ResponsavelPeloTransporteTRI>().AsEnumerable();
            var blocosAmz = new List<ResponsavelpelaArmazenagemAMZ>().AsEnumerable();
            var blocosTer = new List<LocalEntregaTER>().AsEnumerable();
            var blocosNf = new List<NotaFiscalNF>().AsEnumerable();

            // The same variable is reused for each pass's query result, so each pass must finish
            // matching and AddRange before the next query replaces it.
            var blocos = _repositoriBase.BuscarTodosPorQuery<MovimentacaoInternacionalProdutosQuimicosMVI>(ObterSQLBlocoMvi(parametros));

            if (blocos.Any())
            {
                // The TRA lookup gets the CodigoTransportador of every row in the pass, while the
                // TRI lookup below gets only those of the rows whose code selects it.
                if (blocos.Any(x => x.ResponsavelTransporte == "T"))
                {
                    blocosTra = _repositoriBase.BuscarTodosPorQuery<ResponsavelPeloTransporteTRA>(ObterBlocoResponsavelPeloTransporteTRA(parametros, blocos.Select(x => x.CodigoTransportador)));
                }

                if (blocos.Any(x => x.ResponsavelTransporte == "A"))
                {
                    blocosTri = _repositoriBase.BuscarTodosPorQuery<ResponsavelPeloTransporteTRI>(ObterBlocoResponsavelPeloTransporteTRI(parametros, blocos.Where(x => x.ResponsavelTransporte == "A").Select(x => x.CodigoTransportador)));
                }

                // AMZ and NF are refreshed on every non-empty pass, keyed by the rows'
                // CodigoLancamento, unlike TRA and TRI, which are refreshed only when some row
                // needs them.
                blocosAmz = ObterBlocoResponsavelpelaArmazenagemAMZ(blocos.Select(x => x.CodigoLancamento));
                blocosNf = ObterBlocoNotaFiscalNFNotaVenda(blocos.Select(x => x.CodigoLancamento));

                blocos.ToList().ForEach(x =>
                {
                    // FirstOrDefault takes the first match, so duplicate codes in a lookup attach
                    // only one record. Example: a row with ResponsavelTransporte "A" and
                    // CodigoTransportador 7 gets the TRI record with code 7 but no TRA, because
                    // the TRA predicate also requires "T". This predicate test stops a TRA
                    // collection held over from an earlier pass from matching rows of another
                    // kind.
                    var pTRA = blocosTra.FirstOrDefault(y => x.ResponsavelTransporte == "T" && y?.CodigoTransportador == x?.CodigoTransportador);
                    var pTRI = blocosTri.FirstOrDefault(y => x.ResponsavelTransporte == "A" && y?.CodigoTransportador == x?.CodigoTransportador);
                    // Storage is attached by CodigoEnderecoEntrega, and only for rows whose
                    // CodigoArmazenamento is 2 or 3. Other rows never get an AMZ even if an
                    // address matches.
                    var pAMZ = blocosAmz.FirstOrDefault(y => (x.CodigoArmazenamento == 2 || x.CodigoArmazenamento == 3) && y?.CodigoEnderecoEntrega == x?.CodigoEnderecoEntrega);
                    // Unlike the other predicates, this one reads y without a null check, so it
                    // assumes the NF lookup contains no null entries.
                    var pNF = blocosNf.FirstOrDefault(y => x.CodigoLancamento == y.CodigoLancamento);

                    // Assigning only on a match leaves any value the row already held in place
                    // when no related record is found.
                    if (pTRA != null)
                        x.ResponsavelPeloTransporteTRA = pTRA;
                    if (pTRI != null)
                        x.ResponsavelPeloTransporteTRI = pTRI;
                    if (pAMZ != null)
                        x.ResponsavelpelaArmazenagemAMZ = pAMZ;
                    if (pNF != null)
                        x.NotaFiscalNF = pNF;
                });

                blocosMvi.AddRange(blocos);
            }

            // The second pass repeats the first but uses the lookup methods for other outgoing
            // notes.
            blocos = _repositoriBase.BuscarTodosPorQuery<MovimentacaoInternacionalProdutosQuimicosMVI>(ObterSQLBlocoMviOutrasNotasSaida(parametros));

            if (blocos.Any())
            {
                if (blocos.Any(x => x.ResponsavelTransporte == "T"))
                {
                    blocosTra = _repositoriBase.BuscarTodosPorQuery<ResponsavelPeloTransporteTRA>(ObterBlocoResponsavelPeloTransporteTRA(parametros, blocos.Select(x => x.CodigoTransportador)));
                }

                if (blocos.Any(x => x.ResponsavelTransporte == "A"))
                {
                    blocosTri = _repositoriBase.BuscarTodosPorQuery<ResponsavelPeloTransporteTRI>(ObterBlocoResponsavelPeloTransporteTRI(parametros, blocos.Where(x => x.ResponsavelTransporte == "A").Select(x => x.CodigoTransportador)));
                }

                blocosAmz = ObterBlocoResponsavelpelaArmazenagemAMZOutrasNotasSaida(blocos.Select(x => x.CodigoLancamento));
                blocosNf = ObterBlocoNotaFiscalNFOutrasNotasSaida(blocos.Select(x => x.CodigoLancamento));

                blocos.ToList().ForEach(x =>
                {
                    var pTRA = blocosTra.FirstOrDefault(y => x.ResponsavelTransporte == "T" && y?.CodigoTransportador == x?.CodigoTransportador);
                    var pTRI = blocosTri.FirstOrDefault(y => x.ResponsavelTransporte == "A" && y?.CodigoTransportador == x?.CodigoTransportador);
                    var pAMZ = blocosAmz.FirstOrDefault(y => (x.CodigoArmazenamento == 2 || x.CodigoArmazenamento == 3) && y?.CodigoEnderecoEntrega == x?.CodigoEnderecoEntrega);
                    var pNF = blocosNf.FirstOrDefault(y => x.CodigoLancamento == y.CodigoLancamento);

                    if (pTRA != null)
                        x.ResponsavelPeloTransporteTRA = pTRA;
                    if (pTRI != null)
                        x.ResponsavelPeloTransporteTRI = pTRI;
                    if (pAMZ != null)
                        x.ResponsavelpelaArmazenagemAMZ = pAMZ;
                    if (pNF != null)
                        x.NotaFiscalNF = pNF;
                });

                blocosMvi.AddRange(blocos);
            }

            // The third pass differs: TRI is selected by ResponsavelTransporte "F" instead of "A",
            // and it adds a TER lookup.
            blocos = _repositoriBase.BuscarTodosPorQuery<MovimentacaoInternacionalProdutosQuimicosMVI>(ObterSQLBlocoMviOutrasNotasEntrada(parametros));

            if (blocos.Any())
            {
                if (blocos.Any(x => x.ResponsavelTransporte == "T"))
                {
                    blocosTra = _repositoriBase.BuscarTodosPorQuery<ResponsavelPeloTransporteTRA>(ObterBlocoResponsavelPeloTransporteTRA(parametros, blocos.Select(x => x.CodigoTransportador)));
                }

                if (blocos.Any(x => x.ResponsavelTransporte == "F"))
                {
                    blocosTri = _repositoriBase.BuscarTodosPorQuery<ResponsavelPeloTransporteTRI>(ObterBlocoResponsavelPeloTransporteTRI(parametros, blocos.Where(x => x.ResponsavelTransporte == "F").Select(x => x.CodigoTransportador)));
                }

                // The TER query runs only when some row has ResponsavelArmazenagem "I" or "T" and
                // is given those rows' CodigoTransportador values. Because blocosTer is refreshed
                // in this pass only, it stays empty unless this query runs.
                if (blocos.Any(x => x.ResponsavelArmazenagem == "I" || x.ResponsavelArmazenagem == "T"))
                {
                    blocosTer = _repositoriBase.BuscarTodosPorQuery<LocalEntregaTER>(ObterSQLBlocoTEROutrasNotasEntrada(blocos.Where(x => x.ResponsavelArmazenagem == "I" || x.ResponsavelArmazenagem == "T").Select(x => x.CodigoTransportador)));
                }

                blocosAmz = ObterBlocoResponsavelpelaArmazenagemAMZOutrasNotasEntrada(blocos.Select(x => x.CodigoLancamento));
                blocosNf = ObterBlocoNotaFiscalNFOutrasNotasEntrada(blocos.Select(x => x.CodigoLancamento));

                blocos.ToList().ForEach(x =>
                {
                    var pTRA = blocosTra.FirstOrDefault(y => x.ResponsavelTransporte == "T" && y?.CodigoTransportador == x?.CodigoTransportador);
                    var pTRI = blocosTri.FirstOrDefault(y => x.ResponsavelTransporte == "F" && y?.CodigoTransportador == x?.CodigoTransportador);
                    var pAMZ = blocosAmz.FirstOrDefault(y => (x.CodigoArmazenamento == 2 || x.CodigoArmazenamento == 3) && y?.CodigoEnderecoEntrega == x?.CodigoEnderecoEntrega);
                    var pNF = blocosNf.FirstOrDefault(y => x.CodigoLancamento == y.CodigoLancamento);
                    // TER is matched on CodigoEnderecoEntrega, and only for rows whose
                    // ResponsavelArmazenagem is "I" or "T".
                    var pTER = blocosTer.FirstOrDefault(y => (x.ResponsavelArmazenagem == "I" || x.ResponsavelArmazenagem == "T") && x.CodigoEnderecoEntrega == y.CodigoEnderecoEntrega);

                    if (pTRA != null)
                        x.ResponsavelPeloTransporteTRA = pTRA;
                    if (pTRI != null)
                        x.ResponsavelPeloTransporteTRI = pTRI;
                    if (pAMZ != null)
                        x.ResponsavelpelaArmazenagemAMZ = pAMZ;
                    if (pNF != null)
                        x.NotaFiscalNF = pNF;
                    if (pTER != null)
                        x.LocalEntregaTER = pTER;
                });

                blocosMvi.AddRange(blocos);
            }

            // The result is never null. It is empty when all three queries return no rows.
            return blocosMvi;
        }
    }
}
