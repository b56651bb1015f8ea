/*
 * Builds the national chemical-product movement blocks for the export by running four passes:
 * sales notes, other inbound notes, other outbound notes, then purchase notes. Each pass loads the
 * main movement rows, then loads their product movements and, when the parameters ask for it,
 * their storage and transport data. It attaches those to each row by code and appends the rows to
 * one result in pass order.
 */
using System.Collections.Generic;
using System.Linq;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.Movimentacoes.NacionalProdutosQuimicos;
using Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Blocos.UtilizacaoConsumo;

namespace Mivorio.Empresarial.Repositorio.Exportacoes.Siproquin
{
    public partial class SiproquinRepositorio
    {
        /// <summary>
        /// Returns the rows in the order of the four passes, so sales rows come before other
        /// inbound, other outbound and purchase rows. Each pass is skipped when its main query
        /// returns nothing.
        /// </summary>
        public IEnumerable<MovimentacaoNacionalProdutosQuimicosMVN> ObterBlocoMovimentacaoNacionalProdutosQuimicosMVN(ParametrosExportacao parametros)
        {
            var blocosTemp = new List<MovimentacaoNacionalProdutosQuimicosMVN>();

            #region Notas Venda

            // The later passes reuse this variable, so it holds only the rows of the current pass.
            var blocksMvn = _repositoriBase.BuscarTodosPorQuery<MovimentacaoNacionalProdutosQuimicosMVN>(ObterSQLBlocoMvnNotasVenda(parametros));

            if (blocksMvn.Any())
            {
                // Loads the product movements of every row of this pass in one query, using the
                // row launch codes, instead of one query per row.
                var blocosMM = _repositoriBase.BuscarTodosPorQuery<MovimentoMM>(ObterSQLBlocoMMNotasVenda(parametros, blocksMvn.Select(x => x.CodigoLancamento)));
                // Storage is loaded only when the storage flag is set; otherwise the variable
                // stays null and each row keeps a null storage block.
                var blocosMA = parametros.Armazenamento ? _repositoriBase.BuscarTodosPorQuery<ArmazenagemMA>(ObterSQLBlocoMANotasVendas(blocksMvn.Select(x => x.CodigoLancamento))) : null;
                // Transport is keyed by carrier code, not launch code. Several rows with the same
                // carrier therefore get the same transport record.
                var blocosMT = parametros.Transporte ? _repositoriBase.BuscarTodosPorQuery<TransporteMT>(ObterSQLBlocoMT(blocksMvn.Select(x => x.CodigoTranportador))) : null;

                blocksMvn.ToList().ForEach(x =>
                {
                    // Gathers every product movement with this row's launch code. For example,
                    // rows with codes 10 and 11 and movements with codes 10, 10 and 11 give row 10
                    // two movements and row 11 one.
                    var movimentosMm = blocosMM.Where(y => y.CodigoLancamento == x.CodigoLancamento);

                    // The null-conditional operator leaves the block null when storage was not
                    // loaded. When several storage rows share a code, only the first is used.
                    x.ArmazenagemMA = blocosMA?.FirstOrDefault(y => y.CodigoLancamento == x.CodigoLancamento);
                    // Takes the first transport record for this row's carrier, or null when
                    // transport was not loaded or no record matches.
                    x.TransporteMT = blocosMT?.FirstOrDefault(y => y.CodigoTranportador == x.CodigoTranportador);
                    x.MovimentosMM = movimentosMm ?? new List<MovimentoMM>();
                });

                // Adds this pass's rows after the rows of the earlier passes.
                blocosTemp.AddRange(blocksMvn);
            }

            #endregion

            #region Outras Notas de Entrada

            // Other inbound notes use their own main query, but they share the movement and
            // storage query builders with other outbound notes.
            blocksMvn = _repositoriBase.BuscarTodosPorQuery<MovimentacaoNacionalProdutosQuimicosMVN>(ObterSQLBlocoMvnOutrasNotasEntrada(parametros));

            if (blocksMvn.Any())
            {
                var blocosMM = _repositoriBase.BuscarTodosPorQuery<MovimentoMM>(ObterSQLBlocoMMOutrasNotas(parametros, blocksMvn.Select(x => x.CodigoLancamento)));
                var blocosMA = parametros.Armazenamento ? _repositoriBase.BuscarTodosPorQuery<ArmazenagemMA>(ObterSQLBlocoMAOutrasNotas(blocksMvn.Select(x => x.CodigoLancamento))) : null;
                var blocosMT = parametros.Transporte ? _repositoriBase.BuscarTodosPorQuery<TransporteMT>(ObterSQLBlocoMT(blocksMvn.Select(x => x.CodigoTranportador))) : null;

                blocksMvn.ToList().ForEach(x =>
                {
                    var movimentosMm = blocosMM.Where(y => y.CodigoLancamento == x.CodigoLancamento);

                    x.ArmazenagemMA = blocosMA?.FirstOrDefault(y => y.CodigoLancamento == x.CodigoLancamento);
                    x.TransporteMT = blocosMT?.FirstOrDefault(y => y.CodigoTranportador == x.CodigoTranportador);
                    x.MovimentosMM = movimentosMm ?? new List<MovimentoMM>();
                });

                blocosTemp.AddRange(blocksMvn);
            }

            #endregion

            #region Outras Notas de Saída
            // Uses the same movement and storage builders as the inbound pass; only the main query
            // differs.
            blocksMvn = _repositoriBase.BuscarTodosPorQuery<MovimentacaoNacionalProdutosQuimicosMVN>(ObterSQLBlocoMvnOutrasNotasSaida(parametros));

            if (blocksMvn.Any())
            {
                var blocosMM = _repositoriBase.BuscarTodosPorQuery<MovimentoMM>(ObterSQLBlocoMMOutrasNotas(parametros, blocksMvn.Select(x => x.CodigoLancamento)));
                var blocosMA = parametros.Armazenamento ? _repositoriBase.BuscarTodosPorQuery<ArmazenagemMA>(ObterSQLBlocoMAOutrasNotas(blocksMvn.Select(x => x.CodigoLancamento))) : null;
                var blocosMT = parametros.Transporte ? _repositoriBase.BuscarTodosPorQuery<TransporteMT>(ObterSQLBlocoMT(blocksMvn.Select(x => x.CodigoTranportador))) : null;

                blocksMvn.ToList().ForEach(x =>
                {
                    var movimentosMm = blocosMM.Where(y => y.CodigoLancamento == x.CodigoLancamento);

                    x.ArmazenagemMA = blocosMA?.FirstOrDefault(y => y.CodigoLancamento == x.CodigoLancamento);
                    x.TransporteMT = blocosMT?.FirstOrDefault(y => y.CodigoTranportador == x.CodigoTranportador);
                    x.MovimentosMM = movimentosMm ?? new List<MovimentoMM>();
                });

                blocosTemp.AddRange(blocksMvn);
            }

            #endregion

            #region Notas de Compra

            // Purchase notes use their own builders for movements and for storage of inbound
            // notes.
            blocksMvn = _repositoriBase.BuscarTodosPorQuery<MovimentacaoNacionalProdutosQuimicosMVN>(ObterSQLBlocoMvnNotasCompra(parametros));

            if (blocksMvn.Any())
            {
                var blocosMM = _repositoriBase.BuscarTodosPorQuery<MovimentoMM>(ObterSQLBlocoMMNotasCompra(parametros, blocksMvn.Select(x => x.CodigoLancamento)));
                var blocosMA = parametros.Armazenamento ? _repositoriBase.BuscarTodosPorQuery<ArmazenagemMA>(ObterSQLBlocoMANotasEntradas(blocksMvn.Select(x => x.CodigoLancamento))) : null;
                var blocosMT = parametros.Transporte ? _repositoriBase.BuscarTodosPorQuery<TransporteMT>(ObterSQLBlocoMT(blocksMvn.Select(x => x.CodigoTranportador))) : null;

                blocksMvn.ToList().ForEach(x =>
                {
                    var movimentosMm = blocosMM.Where(y => y.CodigoLancamento == x.CodigoLancamento);

                    x.ArmazenagemMA = blocosMA?.FirstOrDefault(y => y.CodigoLancamento == x.CodigoLancamento);
                    x.TransporteMT = blocosMT?.FirstOrDefault(y => y.CodigoTranportador == x.CodigoTranportador);
                    x.MovimentosMM = movimentosMm ?? new List<MovimentoMM>();
                });

                blocosTemp.AddRange(blocksMvn);
            }

            #endregion

            // The result is empty when none of the four main queries returned rows.
            return blocosTemp;
        }

        /// <summary>
        /// Returns the usage and consumption rows from one query built from the same parameters,
        /// with no further linking.
        /// </summary>
        public IEnumerable<UtilizacaoConsumoUC> ObterBlocoUtilizacaoConsumoUC(ParametrosExportacao parametros)
        {
            return _repositoriBase.BuscarTodosPorQuery<UtilizacaoConsumoUC>(ObterSQLBlocoUC(parametros));
        }
    }
}
