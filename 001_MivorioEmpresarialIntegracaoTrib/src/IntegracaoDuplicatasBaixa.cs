/*
 * Copies payment settlements ("baixas") of payable or receivable titles from the business database
 * into the tax database, writing SQL text that is run through two inherited repositories.
 * ExecutarIntegracaoCompleta loads the settled titles with one SQL Server query and passes each
 * one to IntegrarDuplicataBaixa. That method first resolves the title's duplicate key and parcel
 * in the tax database. Titles whose Origem is a key of _tributos only have a debit row's situation
 * updated. Every other title gets a payment row upserted, dependent retained-tax dates and rows
 * written, and the parcel situation recomputed from the stored payments, in that order.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.DBO.Enumeradoes;
using Mivorio.Empresarial.IntegracaoTributario.Entidades;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.IntegracaoTributario
{


    /// <summary>
    /// Whether payables or receivables are handled is fixed by the OrigemDuplicata passed to the
    /// constructor. Every command builder below branches on that inherited value.
    /// </summary>
    public class IntegracaoDuplicatasBaixa : IntegracaoDuplicatasBaixaModel, IIntegracao
    {
        #region Contructores

        /// <summary>
        /// All arguments go straight to the base constructor. codigoConexao is optional and
        /// defaults to null.
        /// </summary>
        public IntegracaoDuplicatasBaixa(int codigoEmpresa, int codigoFilial, int codigoUsuario, string codigoSessao, OrigemDuplicata origem, int? codigoConexao = null)
          : base(codigoEmpresa, codigoFilial, codigoUsuario, codigoSessao, origem, codigoConexao)
        {
        }

        #endregion Contructores

        #region Campos privados

        /// <summary>
        /// Maps an Origem code to the debit table and the suffix of its key column. Codes 4–6 share
        /// one table, as do codes 7–9. Being a key here makes BuscarDadosBaixa skip the parcel
        /// lookup and makes IntegrarDuplicataBaixa take the debit-only path. Example: origin 7
        /// gives UPDATE DEBITOGPS … WHERE chavedebitogps = key.
        /// </summary>
        private static readonly Dictionary<int, (string Tabela, string Sufixo)> _tributos = new Dictionary<int, (string Tabela, string Sufixo)>
        {
            { 1, ("DEBITOFEDERAL", "fed") },
            { 2, ("DEBITOESTADUAL", "est") },
            { 3, ("DEBITOMUNICIPAL", "mun") },
            { 4, ("DEBITOSINDICAL", "sind") },
            { 5, ("DEBITOSINDICAL", "sind") },
            { 6, ("DEBITOSINDICAL", "sind") },
            { 7, ("DEBITOGPS", "gps") },
            { 8, ("DEBITOGPS", "gps") },
            { 9, ("DEBITOGPS", "gps") },
            { 10, ("DEBITOFGTS", "fgts") },
            { 11, ("DEBITOFOLHA", "folha") }
        };

        /// <summary>
        /// Origin codes whose debit update also filters on codigoempresa. Codes 7–11 are not in
        /// this set, so their UPDATE matches on the debit key alone.
        /// </summary>
        private static readonly HashSet<int> _origensComCodigoEmpresa = new HashSet<int> { 1, 2, 3, 4, 5, 6 };

        #endregion Campos privados

        #region Métodos públicos

        /// <summary>
        /// Integrates one settled title. chamadaExterna makes the finally block close the
        /// connections, so a single call from outside leaves nothing open. Batch calls pass false
        /// so the connections are reused across titles. outrasNotas skips only the retained-tax
        /// payment rows. Exceptions are not caught here and reach the caller after the finally
        /// block runs.
        /// </summary>
        public void IntegrarDuplicataBaixa(TituloDuplicataBaixa duplicataBaixa, bool chamadaExterna = false, bool outrasNotas = false)
        {
            try
            {
                // Must run first: it fills CodigoChaveDuplicata, CodigoPessoa and NumeroParcela,
                // and every SQL builder below interpolates those values. It throws
                // IntegracaoException when the document or parcel has no match in the tax
                // database.
                duplicataBaixa = BuscarDadosBaixa(duplicataBaixa);

                if (duplicataBaixa == null)
                    return;

                // Debit-type origins stop here. No payment row, retained-tax date or parcel
                // situation is written for them.
                if (duplicataBaixa.Origem != null && _tributos.TryGetValue(duplicataBaixa.Origem.Value, out var tributo))
                {
                    // The situation comes from ValorSaldo alone. Writing the same title twice
                    // gives the same UPDATE.
                    _repositorioFirebird.ExecutarComando(RetornarSqlAtualizacaoSituacaoTributo(duplicataBaixa, tributo.Tabela, tributo.Sufixo));
                    return;
                }

                // The payment row has to exist before the situation update at the end. That update
                // sums VALORPAGO over the payment rows with ORIGEMDADO 3, and this insert writes
                // ORIGEMDADO 3.
                _repositorioFirebird.ExecutarComando(RetornarSqlInsercaoAtualizacaoBaixaDuplicata(duplicataBaixa));

                // Runs for both payables and receivables. The builder picks the entry or exit
                // retained table from OrigemDuplicata.
                _repositorioFirebird.ExecutarComando(RetornaSqlAlterarDataPagamentoRetidos(duplicataBaixa));

                // InserirAtualizarPagamentosRetidos itself does nothing for payables. For
                // receivables, this flag is the only way to skip the retained-tax rows.
                if (!outrasNotas)
                    InserirAtualizarPagamentosRetidos(duplicataBaixa);

                // .Value is safe on this path: BuscarDadosBaixa either copied CodigoLancamento
                // into the key or threw when the key resolved to 0.
                AtualizarSituacaoDuplicata(new Tuple<int, string, int?>(duplicataBaixa.CodigoChaveDuplicata.Value,
                    duplicataBaixa.NumeroParcela, duplicataBaixa.Origem));
            }
            finally
            {
                // Runs on success, on error and on the early returns above.
                if (chamadaExterna)
                    FecharConexoes();
            }
        }

        /// <summary>
        /// Integrates every settled title found for the date range. Success is counted per title. A
        /// failing title is logged and the loop moves on, so one bad title does not stop the batch.
        /// Example: 5 titles with 2 failures give TotalAIntegrar 5, TotalSucesso 3 and SucessoTotal
        /// false.
        /// </summary>
        public ResultadoIntegracao ExecutarIntegracaoCompleta(DateTime? dataInicial = null, DateTime? dataFinal = null)
        {
            var retorno = new ResultadoIntegracao { SucessoTotal = true };

            try
            {
                var titulos = BuscarTitulosBaixas(dataInicial, dataFinal);

                // Counted before the loop, so TotalAIntegrar − TotalSucesso is the number of
                // failed titles. If the query itself throws, both stay 0 and SucessoTotal becomes
                // false.
                retorno.TotalAIntegrar = titulos.Count();

                foreach (var titulo in titulos)
                {
                    try
                    {
                        // chamadaExterna is left false, so connections stay open across titles.
                        // Debit-only titles also count as successes.
                        IntegrarDuplicataBaixa(titulo);
                        retorno.TotalSucesso++;
                    }
                    catch (Exception ex)
                    {
                        // CodigoLancamento is logged because it is the title's id in the business
                        // database.
                        IntegracaoException.GravarLog($"[IDB] Falha ao integrar duplicata baixa {titulo.CodigoLancamento}", ex);
                        retorno.SucessoTotal = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached only when loading the titles fails. Exceptions from individual titles
                // are already handled inside the loop.
                IntegracaoException.GravarLog("[IDB] Falha ao integrar duplicatas baixas", ex);
                retorno.SucessoTotal = false;
            }
            finally
            {
                // Runs whatever the outcome, including a failed load.
                RetirarIntegracaoFila();
            }

            return retorno;
        }

        #endregion Métodos públicos

        #region Métodos Privados

        /// <summary>
        /// Builds one SELECT per entry of _origensBaixas and runs them as a single UNION against
        /// the business repository. SQL's UNION drops rows that are identical in every column. All
        /// branches share one column list, because only the joined launch table changes with the
        /// origin.
        /// </summary>
        private List<TituloDuplicataBaixa> BuscarTitulosBaixas(DateTime? dataInicial, DateTime? dataFinal)
        {
            var queries = new List<string>();

            foreach (var origem in _origensBaixas)
                queries.Add(RetornarSQLPesquisaDuplicatasBaixas(dataInicial, dataFinal, origem));

            return _repositorioEmpresarial.BuscarTodosPorQuery<TituloDuplicataBaixa>(string.Join(" UNION ", queries)).ToList();
        }

        /// <summary>
        /// The query groups by note status, so a note normally yields one row. When the note has no
        /// service lines there is no row, and the caller handles that null.
        /// </summary>
        private ImpostosIntegracaoRetidos BuscarImpostosPagamentosRetidos(int codigoLancamento)
        {
            return _repositorioEmpresarial.BuscarPorQuery<ImpostosIntegracaoRetidos>(RetornarSqlPesquisaImpostosRetidos(codigoLancamento));
        }

        /// <summary>
        /// Completes a title with data from the tax database. For titles from the new integration,
        /// CodigoLancamento already is the tax key. Older titles look the key up by launch only
        /// when it is null or 0. Receivable titles loaded by this class usually arrive with the key
        /// already filled.
        /// </summary>
        private TituloDuplicataBaixa BuscarDadosBaixa(TituloDuplicataBaixa titulo)
        {
            if (titulo.UtilizouIntegracaoNova)
                titulo.CodigoChaveDuplicata = titulo.CodigoLancamento;
            else if (titulo.CodigoChaveDuplicata is null or 0)
                titulo.CodigoChaveDuplicata = _repositorioFirebird.BuscarPorQuery<int>(RetornarSQLPesquisaChaveDuplicata(titulo));

            // Debit-type origins have no duplicate parcel, so they return before the parcel query
            // and before both validations below.
            if (titulo.Origem != null && _tributos.ContainsKey(titulo.Origem.Value))
                return titulo;

            // Executed before the zero-key check, so it also runs when the key lookup found
            // nothing. It returns a dynamic row, or null when no parcel matches.
            var existeParcela = _repositorioFirebird.BuscarPorQuery(RetornarSqlBuscarDadosParcela(titulo));

            // A key of 0 means neither the launch nor the lookup linked the document to the tax
            // database.
            if (titulo.CodigoChaveDuplicata == 0)
                throw new IntegracaoException($"O documento {titulo.NumeroDocumento}, não possui vínculo na base do Tributário");

            if (existeParcela == null)
                throw new IntegracaoException($"A parcela número {titulo.NumeroParcela} da duplicata de chave {titulo.CodigoChaveDuplicata}, não existe no Tributário.");

            // The SELECT aliases are unquoted, and Firebird and PostgreSQL fold unquoted names to
            // upper case and lower case respectively. The property is therefore read under the
            // upper-case name first, with the lower-case name as fallback. The same applies to
            // NumeroParcela.
            titulo.CodigoPessoa = existeParcela.CODIGOPESSOA == null ? existeParcela.codigopessoa: existeParcela.CODIGOPESSOA;

            // The parcel number is replaced with the one stored in the tax database. Later
            // statements use it in their WHERE and INSERT clauses.
            titulo.NumeroParcela = existeParcela.NUMEROPARCELA == null ? existeParcela.numeroparcela : existeParcela.NUMEROPARCELA;

            return titulo;
        }

        /// <summary>
        /// Must run after the payment upsert, because the recomputed situation sums the stored
        /// payments.
        /// </summary>
        private void AtualizarSituacaoDuplicata(Tuple<int, string, int?> duplicata)
        {
            _repositorioFirebird.ExecutarComando(RetornarSQLAtualizacaoSituacaoDuplicata(duplicata));
        }

        /// <summary>
        /// Doubles single quotes so a value stays inside one SQL string literal, e.g. O'Brien
        /// becomes O''Brien. Null stays null, and C# interpolates null as nothing, giving ''.
        /// </summary>
        private static string EscaparTexto(string valor)
        {
            return valor?.Replace("'", "''");
        }

        #endregion Métodos Privados

        #region Comandos SQL

        /// <summary>
        /// Item1 is the duplicate key, Item2 the parcel number and Item3 the origin. Only Item1 and
        /// Item2 are used. The situation is computed in a correlated subquery, so it always
        /// reflects every payment row stored so far.
        /// </summary>
        private string RetornarSQLAtualizacaoSituacaoDuplicata(Tuple<int, string, int?> duplicata)
        {
            var comando = new StringBuilder();

            comando.AppendLine($"update DUPLICATA{_sufixoTributario}PARCELA");
            // VALORPARCELA refers to the row being updated. Example: parcel 100 with payments 60
            // gives 2; after another 40 the sum is 100 and gives 3. With no payment rows, SUM is
            // NULL, both comparisons are unknown, and the ELSE gives 1.
            comando.AppendLine($"set situacao = (Select Case");
            comando.AppendLine($"                                when sum(VALORPAGO) >= VALORPARCELA");
            comando.AppendLine($"                                     then 3");
            comando.AppendLine($"                                 when sum(VALORPAGO) < VALORPARCELA");
            comando.AppendLine($"                                     then 2");
            comando.AppendLine($"                                 else 1");
            comando.AppendLine($"                                  end");
            // Only rows with ORIGEMDADO 3 are summed, and that is the value this class writes into
            // its payment rows.
            comando.AppendLine($"                         from DUPLICATA{_sufixoTributario}PGTO");
            comando.AppendLine($"                         where DUPLICATA{_sufixoTributario}PGTO.CHAVEDUPLICATA{_sufixoTributario} = {duplicata.Item1} AND");
            comando.AppendLine($"                               DUPLICATA{_sufixoTributario}PGTO.CODIGOEMPRESA = {_codigoEmpresaTributario} AND DUPLICATA{_sufixoTributario}PGTO.NUMEROPARCELA = '{EscaparTexto(duplicata.Item2)}' AND");
            comando.AppendLine($"                               DUPLICATA{_sufixoTributario}PGTO.CODIGOESTAB = {_codigoFilialTributario} AND ");
            comando.AppendLine($"                               DUPLICATA{_sufixoTributario}PGTO.ORIGEMDADO =  3)");
            // The outer filter must name the same key, company, parcel and branch as the subquery,
            // or the parcel would take another parcel's total.
            comando.AppendLine($"where DUPLICATA{_sufixoTributario}PARCELA.CHAVEDUPLICATA{_sufixoTributario} = ({duplicata.Item1}) and");
            comando.AppendLine($"      DUPLICATA{_sufixoTributario}PARCELA.CODIGOEMPRESA = {_codigoEmpresaTributario} and DUPLICATA{_sufixoTributario}PARCELA.NUMEROPARCELA = '{EscaparTexto(duplicata.Item2)}' AND");
            comando.AppendLine($"      DUPLICATA{_sufixoTributario}PARCELA.CODIGOESTAB = {_codigoFilialTributario}");

            return comando.ToString();
        }

        /// <summary>
        /// Writes one payment row per title and item, or overwrites it when it already exists, so
        /// integrating the same settlement again updates the row instead of duplicating it. Fixed
        /// values: VALORTARIFA 0, CODIGOUSUARIO 0, ORIGEMDADO 3. The observation is cut to its
        /// first 100 characters before escaping, e.g. 150 characters keep the first 100. Doubled
        /// quotes then lengthen only the SQL text, not the stored value.
        /// </summary>
        private string RetornarSqlInsercaoAtualizacaoBaixaDuplicata(TituloDuplicataBaixa titulo)
        {
            var comando = new StringBuilder();

            // PostgreSQL uses INSERT … ON CONFLICT. Every other database type gets Firebird's
            // UPDATE OR INSERT.
            if (_repositorioFirebird._tipoBanco == TipoBanco.PostgreSQL)
            {
                if (OrigemDuplicata == OrigemDuplicata.Pagar)
                {
                    // For payables the last column is CODIGOPESSOA, filled from the person
                    // resolved in BuscarDadosBaixa.
                    comando.AppendLine($"INSERT INTO DUPLICATA{_sufixoTributario}PGTO (CODIGOEMPRESA, CODIGOESTAB, CHAVEDUPLICATA{_sufixoTributario}, NUMEROPARCELA, SEQ, NUMERODUPLICATA{_sufixoTributario}, DATALCTOFIS, DATAPGTO, VALORTARIFA, VALORPAGO, VALORJUROS, VALORMULTA, VALORDESCONTO, CODIGOTABCTBFIS, CODIGOUSUARIO, DATAHORALCTOFIS, ORIGEMDADO, OBSERVPGTO, CODIGOPESSOA)");
                    comando.AppendLine($@"VALUES ({_codigoEmpresaTributario}, {_codigoFilialTributario}, {titulo.CodigoChaveDuplicata}, '{EscaparTexto(titulo.NumeroParcela)}', {titulo.NumeroItem}, {titulo.NumeroDocumento}, '{Utilitarios.FormatarDataFirebird(titulo.DataLancamento, true)}', '{Utilitarios.FormatarDataFirebird(titulo.DataPagamento, true)}', 0, {Utilitarios.FormatarValorBanco(titulo.ValorPago)}, {Utilitarios.FormatarValorBanco(titulo.ValorJuros)}, {Utilitarios.FormatarValorBanco(titulo.ValorMulta)}, {Utilitarios.FormatarValorBanco(titulo.ValorDesconto)}, {(titulo.CodigoTabelaContabil == null ? "NULL" : titulo.CodigoTabelaContabil.Value.ToString())}, 0, '{Utilitarios.FormatarDataFirebird(titulo.DataLancamento, false)}', 3, '{EscaparTexto(titulo.Observacao?.Substring(0, Math.Min(100, titulo.Observacao.Length)))}', {titulo.CodigoPessoa})");
                    // ON CONFLICT needs a unique index on exactly these columns. For payables the
                    // person is part of the target and the branch is not, and CODIGOESTAB is then
                    // refreshed in the SET list.
                    comando.AppendLine($"ON CONFLICT (CODIGOEMPRESA, CODIGOPESSOA, CHAVEDUPLICATA{_sufixoTributario}, NUMEROPARCELA, SEQ) DO UPDATE");
                    comando.AppendLine($"SET NUMERODUPLICATA{_sufixoTributario} = EXCLUDED.NUMERODUPLICATA{_sufixoTributario}, DATALCTOFIS = EXCLUDED.DATALCTOFIS, DATAPGTO = EXCLUDED.DATAPGTO, VALORTARIFA = EXCLUDED.VALORTARIFA, VALORPAGO = EXCLUDED.VALORPAGO, VALORJUROS = EXCLUDED.VALORJUROS, VALORMULTA = EXCLUDED.VALORMULTA, VALORDESCONTO = EXCLUDED.VALORDESCONTO, CODIGOTABCTBFIS = EXCLUDED.CODIGOTABCTBFIS, CODIGOUSUARIO = EXCLUDED.CODIGOUSUARIO, DATAHORALCTOFIS = EXCLUDED.DATAHORALCTOFIS, ORIGEMDADO = EXCLUDED.ORIGEMDADO, OBSERVPGTO = EXCLUDED.OBSERVPGTO, CODIGOESTAB = EXCLUDED.CODIGOESTAB");

                }
                else
                {

                    // For receivables the last column is VALORINCOBRAVEL in place of CODIGOPESSOA.
                    comando.AppendLine($"INSERT INTO DUPLICATA{_sufixoTributario}PGTO (CODIGOEMPRESA, CODIGOESTAB, CHAVEDUPLICATA{_sufixoTributario}, NUMEROPARCELA, SEQ, NUMERODUPLICATA{_sufixoTributario}, DATALCTOFIS, DATAPGTO, VALORTARIFA, VALORPAGO, VALORJUROS, VALORMULTA, VALORDESCONTO, CODIGOTABCTBFIS, CODIGOUSUARIO, DATAHORALCTOFIS, ORIGEMDADO, OBSERVPGTO, VALORINCOBRAVEL)");
                    comando.AppendLine($@"VALUES ({_codigoEmpresaTributario}, {_codigoFilialTributario}, {titulo.CodigoChaveDuplicata}, '{EscaparTexto(titulo.NumeroParcela)}', {titulo.NumeroItem}, {titulo.NumeroDocumento}, '{Utilitarios.FormatarDataFirebird(titulo.DataLancamento, true)}', '{Utilitarios.FormatarDataFirebird(titulo.DataPagamento, true)}', 0, {Utilitarios.FormatarValorBanco(titulo.ValorPago)}, {Utilitarios.FormatarValorBanco(titulo.ValorJuros)}, {Utilitarios.FormatarValorBanco(titulo.ValorMulta)}, {Utilitarios.FormatarValorBanco(titulo.ValorDesconto)}, {(titulo.CodigoTabelaContabil == null ? "NULL" : titulo.CodigoTabelaContabil.Value.ToString())}, 0, '{Utilitarios.FormatarDataFirebird(titulo.DataLancamento, false)}', 3, '{EscaparTexto(titulo.Observacao?.Substring(0, Math.Min(100, titulo.Observacao.Length)))}', {titulo.CodigoPessoa})");
                    // Here the conflict target uses the branch rather than the person.
                    comando.AppendLine($"ON CONFLICT (CODIGOEMPRESA, CODIGOESTAB, CHAVEDUPLICATA{_sufixoTributario}, NUMEROPARCELA, SEQ) DO UPDATE");
                    comando.AppendLine($"SET NUMERODUPLICATA{_sufixoTributario} = EXCLUDED.NUMERODUPLICATA{_sufixoTributario}, DATALCTOFIS = EXCLUDED.DATALCTOFIS, DATAPGTO = EXCLUDED.DATAPGTO, VALORTARIFA = EXCLUDED.VALORTARIFA, VALORPAGO = EXCLUDED.VALORPAGO, VALORJUROS = EXCLUDED.VALORJUROS, VALORMULTA = EXCLUDED.VALORMULTA, VALORDESCONTO = EXCLUDED.VALORDESCONTO, CODIGOTABCTBFIS = EXCLUDED.CODIGOTABCTBFIS, CODIGOUSUARIO = EXCLUDED.CODIGOUSUARIO, DATAHORALCTOFIS = EXCLUDED.DATAHORALCTOFIS, ORIGEMDADO = EXCLUDED.ORIGEMDADO, OBSERVPGTO = EXCLUDED.OBSERVPGTO, VALORINCOBRAVEL = EXCLUDED.VALORINCOBRAVEL");
                }
            }
            else
            {
                // Without a MATCHING clause, Firebird's UPDATE OR INSERT matches on the table's
                // primary key. The final column is picked from OrigemDuplicata, mirroring the two
                // PostgreSQL branches.
                comando.AppendLine($@"UPDATE OR INSERT INTO DUPLICATA{_sufixoTributario}PGTO(CODIGOEMPRESA             ,CODIGOESTAB              ,CHAVEDUPLICATA{_sufixoTributario}    ,NUMEROPARCELA           ,SEQ                ,NUMERODUPLICATA{_sufixoTributario} ,DATALCTOFIS                                                      ,DATAPGTO                                                        ,VALORTARIFA,VALORPAGO                                         , VALORJUROS                                        ,VALORMULTA                                         ,VALORDESCONTO                                         ,CODIGOTABCTBFIS                                                                                  ,CODIGOUSUARIO,DATAHORALCTOFIS                                            ,ORIGEMDADO,OBSERVPGTO                                                                  ,{(OrigemDuplicata == OrigemDuplicata.Pagar ? "CODIGOPESSOA" : "VALORINCOBRAVEL")})");
                comando.AppendLine($@"                                                VALUES({_codigoEmpresaTributario},{_codigoFilialTributario},{titulo.CodigoChaveDuplicata}        ,'{EscaparTexto(titulo.NumeroParcela)}',{titulo.NumeroItem},{titulo.NumeroDocumento}           ,'{Utilitarios.FormatarDataFirebird(titulo.DataLancamento, true)}','{Utilitarios.FormatarDataFirebird(titulo.DataPagamento, true)}',0          ,{Utilitarios.FormatarValorBanco(titulo.ValorPago)},{Utilitarios.FormatarValorBanco(titulo.ValorJuros)},{Utilitarios.FormatarValorBanco(titulo.ValorMulta)},{Utilitarios.FormatarValorBanco(titulo.ValorDesconto)},{(titulo.CodigoTabelaContabil == null ? "null" : titulo.CodigoTabelaContabil.Value.ToString())},0            ,'{Utilitarios.FormatarDataFirebird(titulo.DataLancamento, false)}', 3        ,'{EscaparTexto(titulo.Observacao?.Substring(0, Math.Min(100, titulo.Observacao.Length)))}',{titulo.CodigoPessoa});");
            }

            // Line breaks are replaced and the ends trimmed, so the statement is sent as a single
            // line.
            return comando.ToString().Replace("\r\n", " ").Trim();
        }

        /// <summary>
        /// Used only for debit-type origins. nomeTabela and sufixoChave come from _tributos, e.g.
        /// DEBITOFGTS and fgts give WHERE chavedebitofgts = key.
        /// </summary>
        private string RetornarSqlAtualizacaoSituacaoTributo(TituloDuplicataBaixa titulo, string nomeTabela, string sufixoChave)
        {
            // A saldo of 0 or less gives 3, anything positive gives 2. Examples: 0 → 3, -1 → 3,
            // 15.50 → 2.
            var status = titulo.ValorSaldo <= 0 ? 3 : 2;

            var comando = new StringBuilder();

            comando.AppendLine($"UPDATE {nomeTabela}");
            comando.AppendLine($"   SET situacaodebito = {status}");
            comando.AppendLine($" WHERE chavedebito{sufixoChave} = {titulo.CodigoChaveDuplicata}");

            // Origem.Value cannot be null here, because the caller reaches this method only after
            // finding Origem in _tributos.
            if (_origensComCodigoEmpresa.Contains(titulo.Origem.Value))
                comando.AppendLine($"   AND codigoempresa = {_codigoEmpresaTributario}");

            return comando.ToString();
        }

        /// <summary>
        /// Copies the payment date into the retained-tax record linked to the duplicate. Payables
        /// update LCTOFISENTRETIDO, receivables update LCTOFISSAIRETIDO. The launch key comes from
        /// a scalar subquery, which SQL rejects when it returns more than one row. When it returns
        /// none, the UPDATE changes nothing.
        /// </summary>
        private string RetornaSqlAlterarDataPagamentoRetidos(TituloDuplicataBaixa tituloDuplicataBaixa)
        {
            var comando = new StringBuilder();

            // For payables only the PIS/COFINS/CSLL date column is set, and the subquery also
            // matches the supplier through CODIGOPESSOA.
            if (OrigemDuplicata == OrigemDuplicata.Pagar)
            {
                comando.AppendLine(
                    "UPDATE LCTOFISENTRETIDO SET DATAPGTOPISCOFINSCSLL = '" +
                    Utilitarios.FormatarDataFirebird(tituloDuplicataBaixa.DataPagamento, true) + "'");
                // The subquery is correlated with the row being updated through company and
                // branch, so each retained row only looks at duplicates of its own company and
                // branch.
                comando.AppendLine("WHERE LCTOFISENTRETIDO.CHAVELCTOFISENT = (SELECT CHAVELCTOFISENT FROM DUPLICATAENT");
                comando.AppendLine(
                    "WHERE LCTOFISENTRETIDO.CODIGOEMPRESA = DUPLICATAENT.CODIGOEMPRESA");
                comando.AppendLine(
                    $"AND DUPLICATAENT.CHAVEDUPLICATAENT = {tituloDuplicataBaixa.CodigoChaveDuplicata}");
                comando.AppendLine(
                    "AND DUPLICATAENT.CODIGOESTAB = LCTOFISENTRETIDO.CODIGOESTAB");
                comando.AppendLine(
                    $"AND DUPLICATAENT.CODIGOPESSOA = {tituloDuplicataBaixa.CodigoPessoa})");
                return comando.ToString().Replace("\r\n", " ");
            }

            // For receivables three date columns get the same payment date. The duplicate is
            // matched by key, company and branch only.
            comando.AppendLine(
                "UPDATE LCTOFISSAIRETIDO SET DATAPGTOISSQN = '" +
                Utilitarios.FormatarDataFirebird(tituloDuplicataBaixa.DataPagamento, true) + "',");
            comando.AppendLine(
                "DATAPGTOIRRFIRPJ = '" +
                Utilitarios.FormatarDataFirebird(tituloDuplicataBaixa.DataPagamento, true) + "', DATAPGTOPISCOFINSCSLL = '" +
                Utilitarios.FormatarDataFirebird(tituloDuplicataBaixa.DataPagamento, true) + "'");
            comando.AppendLine(
                "WHERE LCTOFISSAIRETIDO.CHAVELCTOFISSAI = (SELECT DUPLICATASAI.CHAVELCTOFISSAI FROM DUPLICATASAI");
            comando.AppendLine(
                "WHERE DUPLICATASAI.CODIGOEMPRESA = LCTOFISSAIRETIDO.CODIGOEMPRESA");
            comando.AppendLine(
                "AND DUPLICATASAI.CODIGOESTAB = LCTOFISSAIRETIDO.CODIGOESTAB");
            comando.AppendLine(
                $"AND DUPLICATASAI.CHAVEDUPLICATASAI = {tituloDuplicataBaixa.CodigoChaveDuplicata})");

            return comando.ToString().Replace("\r\n", " ");
        }

        /// <summary>
        /// Writes one LCTOFISSAIRETIDOPAGAMENTO row per retained tax with a positive base, keyed by
        /// the title's CodigoLancamento. The order is fixed: 20 IRRF, 22 INSS, 23 ISS, 24 PIS, 25
        /// COFINS, 26 CSLL. The sequence grows only when a row is written. Example: bases INSS 500,
        /// PIS 200 and the rest 0 give INSS seq 1 and PIS seq 2, so a tax's seq depends on which
        /// others are present.
        /// </summary>
        private void InserirAtualizarPagamentosRetidos(TituloDuplicataBaixa tituloDuplicataBaixa)
        {
            // Payables never get retained-tax payment rows from this method.
            if (OrigemDuplicata == OrigemDuplicata.Receber)
            {
                // The lookup uses the invoice (CodigoNotaVenda), not the launch, because the
                // retained amounts are summed from that note's service lines.
                var impostosRetidos = BuscarImpostosPagamentosRetidos(tituloDuplicataBaixa.CodigoNotaVenda);

                // tipo IRRF
                var sequencia = 1;
                // A null result means the note has no service lines, so nothing is written.
                if (impostosRetidos != null)
                {
                    // The query reports a base only when the matching retained sum is positive and
                    // the note status is 2. A positive base therefore also means the tax was
                    // retained.
                    if (impostosRetidos.ValorBaseIrrf > 0)
                    {

                        _repositorioFirebird.ExecutarComando(
                        RetornarSqlInserirRetidoPagamento(tituloDuplicataBaixa.CodigoLancamento, 20, sequencia,
                            tituloDuplicataBaixa.DataPagamento, impostosRetidos.ValorBaseIrrf, impostosRetidos.ValorIrrf));
                        // Incremented after each written row so the next tax takes the next free
                        // SEQ. The last tax needs no increment.
                        sequencia++;
                    }

                    if (impostosRetidos.ValorBaseInss > 0)
                    {

                        _repositorioFirebird.ExecutarComando(
                            RetornarSqlInserirRetidoPagamento(tituloDuplicataBaixa.CodigoLancamento, 22, sequencia,
                                tituloDuplicataBaixa.DataPagamento, impostosRetidos.ValorBaseInss, impostosRetidos.ValorInss));
                        sequencia++;
                    }

                    if (impostosRetidos.ValorBaseIss > 0)
                    {
                        _repositorioFirebird.ExecutarComando(
                            RetornarSqlInserirRetidoPagamento(tituloDuplicataBaixa.CodigoLancamento, 23, sequencia,
                                tituloDuplicataBaixa.DataPagamento, impostosRetidos.ValorBaseIss, impostosRetidos.ValorIss));
                        sequencia++;
                    }

                    if (impostosRetidos.ValorBasePis > 0)
                    {
                        _repositorioFirebird.ExecutarComando(
                            RetornarSqlInserirRetidoPagamento(tituloDuplicataBaixa.CodigoLancamento, 24, sequencia,
                                tituloDuplicataBaixa.DataPagamento, impostosRetidos.ValorBasePis, impostosRetidos.ValorPis));
                        sequencia++;
                    }

                    if (impostosRetidos.ValorBaseCofins > 0)
                    {
                        _repositorioFirebird.ExecutarComando(
                            RetornarSqlInserirRetidoPagamento(tituloDuplicataBaixa.CodigoLancamento, 25, sequencia,
                                tituloDuplicataBaixa.DataPagamento, impostosRetidos.ValorBaseCofins, impostosRetidos.ValorCofins));
                        sequencia++;
                    }

                    if (impostosRetidos.ValorBaseCsll > 0)
                    {
                        _repositorioFirebird.ExecutarComando(
                            RetornarSqlInserirRetidoPagamento(tituloDuplicataBaixa.CodigoLancamento, 26, sequencia,
                                tituloDuplicataBaixa.DataPagamento, impostosRetidos.ValorBaseCsll, impostosRetidos.ValorCsll));
                    }
                }

            }
        }

        /// <summary>
        /// Builds the upsert for one retained-tax payment row. The key is company, launch key, tax
        /// type and sequence, so re-running a title with the same amounts overwrites its rows.
        /// </summary>
        private string RetornarSqlInserirRetidoPagamento(int chave, int tipoImposto, int sequencia,
            DateTime dataPagamento, decimal baseCalculo, decimal valor)
        {
            var comando = new StringBuilder();

            // As in the duplicate payment upsert, PostgreSQL needs a unique index on the conflict
            // columns, and other databases use Firebird's UPDATE OR INSERT.
            if (_repositorioFirebird._tipoBanco == TipoBanco.PostgreSQL)
            {
                comando.AppendLine($"INSERT INTO LCTOFISSAIRETIDOPAGAMENTO(CODIGOEMPRESA, CHAVELCTOFISSAI, TIPOIMPOSTO, SEQ, DATAPAGAMENTO, BASECALCULO, VALOR)");
                comando.AppendLine($"VALUES ({_codigoEmpresaTributario}, {chave}, {tipoImposto}, {sequencia}, '{Utilitarios.FormatarDataFirebird(dataPagamento, true)}', {Utilitarios.FormatarValorBanco(baseCalculo)}, {Utilitarios.FormatarValorBanco(valor)})");
                comando.AppendLine("ON CONFLICT (CODIGOEMPRESA, CHAVELCTOFISSAI, TIPOIMPOSTO, SEQ)");
                comando.AppendLine("DO UPDATE SET DATAPAGAMENTO = EXCLUDED.DATAPAGAMENTO, BASECALCULO = EXCLUDED.BASECALCULO, VALOR = EXCLUDED.VALOR;");
            }
            else
            {
                // Firebird matches on the primary key here, since no MATCHING clause is given.
                comando.AppendLine("UPDATE OR INSERT INTO LCTOFISSAIRETIDOPAGAMENTO(CODIGOEMPRESA,  CHAVELCTOFISSAI,  TIPOIMPOSTO,  SEQ,  DATAPAGAMENTO,  BASECALCULO,  VALOR)");
                comando.AppendLine($"VALUES                                        ({_codigoEmpresaTributario}, {chave} , {tipoImposto} , {sequencia} ,'{Utilitarios.FormatarDataFirebird(dataPagamento, true)}', {Utilitarios.FormatarValorBanco(baseCalculo)}, {Utilitarios.FormatarValorBanco(valor)})");
            }

            return comando.ToString();
        }

        /// <summary>
        /// Checks that the parcel exists in the tax database and returns its stored parcel number
        /// and person. Receivables select a constant 0 as the person. For payables the row must
        /// also belong to a person whose INSCRFEDERAL equals the title's CPF/CNPJ.
        /// </summary>
        private string RetornarSqlBuscarDadosParcela(TituloDuplicataBaixa titulo)
        {
            var comando = new StringBuilder();
            comando.AppendLine($"SELECT NUMEROPARCELA as NumeroParcela,");
            // Payables read the person from DUPLICATAENT, which the join below adds only for
            // payables.
            comando.AppendLine($"       {(OrigemDuplicata == OrigemDuplicata.Pagar ? " DUPLICATAENT.CODIGOPESSOA" : "0")} as CodigoPessoa");
            comando.AppendLine($"FROM DUPLICATA{_sufixoTributario}PARCELA");
            comando.AppendLine($"INNER JOIN DUPLICATA{_sufixoTributario} ON DUPLICATA{_sufixoTributario}.CODIGOEMPRESA = DUPLICATA{_sufixoTributario}PARCELA.CODIGOEMPRESA AND");
            comando.AppendLine($"                                           DUPLICATA{_sufixoTributario}.CODIGOESTAB = DUPLICATA{_sufixoTributario}PARCELA.CODIGOESTAB AND");
            comando.AppendLine($"                                           DUPLICATA{_sufixoTributario}.chaveduplicata{_sufixoTributario} = DUPLICATA{_sufixoTributario}PARCELA.chaveduplicata{_sufixoTributario} ");
            // These lines continue the ON clause of the join above. They tie the parcel's person
            // to the duplicate's person and then join PESSOA for the tax-id filter.
            if (OrigemDuplicata == OrigemDuplicata.Pagar)
            {
                comando.AppendLine($"                           AND DUPLICATAENT.CODIGOPESSOA = DUPLICATAENTPARCELA.CODIGOPESSOA");
                comando.AppendLine($"                           INNER JOIN PESSOA ON DUPLICATAENTPARCELA.CODIGOPESSOA = PESSOA.CODIGOPESSOA");

            }
            comando.AppendLine($"where DUPLICATA{_sufixoTributario}.CODIGOEMPRESA = { _codigoEmpresaTributario } AND");
            comando.AppendLine($"      DUPLICATA{_sufixoTributario}.CHAVEDUPLICATA{_sufixoTributario} = {titulo.CodigoChaveDuplicata} AND");
            comando.AppendLine($"      DUPLICATA{_sufixoTributario}.CODIGOESTAB = {_codigoFilialTributario} AND");
            comando.AppendLine($"      NUMEROPARCELA = '{EscaparTexto(titulo.NumeroParcela)}'");
            // Receivables append nothing here, so their WHERE ends at the parcel number.
            comando.AppendLine($"{(OrigemDuplicata == OrigemDuplicata.Pagar ? "AND PESSOA.INSCRFEDERAL = '"+EscaparTexto(titulo.CodigoCPFCNPJ)+"'" : "" ?? "")}");

            return comando.ToString();
        }

        /// <summary>
        /// Finds the duplicate key for titles from the old integration through the fiscal launch
        /// key. The later zero check in BuscarDadosBaixa reports documents for which nothing is
        /// found.
        /// </summary>
        private string RetornarSQLPesquisaChaveDuplicata(TituloDuplicataBaixa titulo)
        {
            var comando = new StringBuilder();
            comando.AppendLine($"SELECT  CHAVEDUPLICATA{_sufixoTributario} ");
            comando.AppendLine($"FROM DUPLICATA{_sufixoTributario}");
            comando.AppendLine($"WHERE CODIGOEMPRESA = {_codigoEmpresaTributario} AND");
            comando.AppendLine($"      CODIGOESTAB = {_codigoFilialTributario} AND");
            comando.AppendLine($"      CHAVELCTOFIS{_sufixoTributario} = {titulo.CodigoLancamento}");

            return comando.ToString();
        }

        /// <summary>
        /// Builds one branch of the settlement query in SQL Server syntax (ISNULL, FORMAT,
        /// CONVERT). Table names come from the inherited lookups, by OrigemDuplicata and by origem.
        /// Each row is one settlement of one parcel, and the aliases match TituloDuplicataBaixa
        /// properties.
        /// </summary>
        private string RetornarSQLPesquisaDuplicatasBaixas(DateTime? dataInicial, DateTime? dataFinal, OrigemDuplicataBaixa origem)
        {
            var comando = new StringBuilder();

            comando.AppendLine("SELECT ");
            comando.AppendLine("        case ");
            comando.AppendLine($"           when {_tabelasBaixa[OrigemDuplicata]}.CD_REGISTRO_INTEGRACAO is not null");
            // Parcel numbers are formatted to match the tax database. With a registration id, the
            // stored tax parcel number is used, else three digits. Without one, two digits are
            // used. Example: NR_PARCELA 1 gives '001' or '01'; 12 gives '012' or '12'.
            comando.AppendLine($"           then ISNULL(DS_NUMERO_PARCELA_TRIBUTARIO, Format({_tabelasBaixa[OrigemDuplicata]}_PARCELAS.NR_PARCELA,'00#'))");
            comando.AppendLine("       else");
            comando.AppendLine($"           Format({_tabelasBaixa[OrigemDuplicata]}_PARCELAS.NR_PARCELA,'0#')");
            comando.AppendLine("       end as NumeroParcela,");
            // The tax key wins over the integration registration id. BuscarDadosBaixa later copies
            // this value into CodigoChaveDuplicata for new-integration titles.
            comando.AppendLine($"       ISNULL(CD_CHAVE_MIVORIO_TRIBUTARIO,{_tabelasBaixa[OrigemDuplicata]}.CD_REGISTRO_INTEGRACAO) as CodigoLancamento,");
            comando.AppendLine("	    CD_ITEM as NumeroItem,");
            comando.AppendLine($"	    {_tabelasBaixa[OrigemDuplicata]}.NR_DOCUMENTO as NumeroDocumento,");
            comando.AppendLine($"	    {_tabelasBaixa[OrigemDuplicata]}_PARCELAS.DT_CADASTRO as DataLancamento,");
            comando.AppendLine($"	    {_tabelasBaixa[OrigemDuplicata]}_BAIXAS.DT_PAGAMENTO as DataPagamento,");
            comando.AppendLine("	    VL_PAGAMENTO as ValorPago,");
            comando.AppendLine($"	    {_tabelasBaixa[OrigemDuplicata]}_PARCELAS.VL_SALDO as ValorSaldo,");
            comando.AppendLine("	    VL_JURO as ValorJuros,");
            comando.AppendLine("	    VL_MULTA as ValorMulta,");
            comando.AppendLine($"	    {_tabelasBaixa[OrigemDuplicata]}_BAIXAS.VL_DESCONTO as ValorDesconto,");
            comando.AppendLine("	    TBL_FINANCEIRO_FORMAS_PAGAMENTO.CD_TABELA_CONTABIL as CodigoTabelaContabil,");
            comando.AppendLine($"	    {_tabelasBaixa[OrigemDuplicata]}_BAIXAS.DS_OBS as Observacao,");
            // Yields the registration id, or 0 when there is none. The value is read into the
            // UtilizouIntegracaoNova flag.
            comando.AppendLine($"       ISNULL({_tabelasBaixa[OrigemDuplicata]}.CD_REGISTRO_INTEGRACAO,0) as UtilizouIntegracaoNova,");
            // Only payables select Origem, so receivable titles loaded here keep a null Origem and
            // never take the debit path. For receivables the line stays blank.
            comando.AppendLine($"       {(OrigemDuplicata == OrigemDuplicata.Pagar ? "NR_ORIGEM_INTEGRACAO as Origem," : "")}");
            comando.AppendLine($"       TBL_ENTIDADES.NR_CPFCNPJ as CodigoCPFCNPJ");
            // Receivables add two columns. The first starts with a comma because the CPF/CNPJ line
            // has none. The duplicate key comes pre-filled from the launch's payment form, so the
            // key lookup is skipped when it is non-zero.
            if (OrigemDuplicata != OrigemDuplicata.Pagar)
            {
                comando.AppendLine($",       {_tabelasBaixa[OrigemDuplicata]}.CD_NOTA_FATURAMENTO as CodigoNotaVenda,");
                comando.AppendLine($"      {_tabelasLancamentos[origem]}_FORMAS_PAGAMENTO.CD_LANCAMENTO_TRIBUTARIO as CodigoChaveDuplicata");
            }
            comando.AppendLine($"FROM {_tabelasBaixa[OrigemDuplicata]}_PARCELAS");
            comando.AppendLine($"INNER JOIN {_tabelasBaixa[OrigemDuplicata]}_BAIXAS ON {_tabelasBaixa[OrigemDuplicata]}_BAIXAS.CD_LANCAMENTO = {_tabelasBaixa[OrigemDuplicata]}_PARCELAS.CD_LANCAMENTO AND");
            comando.AppendLine($"                                                      {_tabelasBaixa[OrigemDuplicata]}_BAIXAS.NR_PARCELA = {_tabelasBaixa[OrigemDuplicata]}_PARCELAS.NR_PARCELA");
            comando.AppendLine($"INNER JOIN {_tabelasBaixa[OrigemDuplicata]} ON {_tabelasBaixa[OrigemDuplicata]}.CD_LANCAMENTO = {_tabelasBaixa[OrigemDuplicata]}_PARCELAS.CD_LANCAMENTO");
            comando.AppendLine($"INNER JOIN TBL_FINANCEIRO_FORMAS_PAGAMENTO ON TBL_FINANCEIRO_FORMAS_PAGAMENTO.CD_FORMA_PAGAMENTO = {_tabelasBaixa[OrigemDuplicata]}.CD_FORMA_PAGAMENTO");
            // LEFT JOINs keep settlements whose launch, payment form or entity is missing. Those
            // columns then come back as NULL.
            comando.AppendLine($"LEFT JOIN {_tabelasLancamentos[origem]} ON {_tabelasLancamentos[origem]}.{_camposLancamentos[origem]} = {_tabelasBaixa[OrigemDuplicata]}.{_camposLancamentosBaixas[origem]}");
            if (OrigemDuplicata != OrigemDuplicata.Pagar)
            {
                comando.AppendLine($"LEFT JOIN {_tabelasLancamentos[origem]}_FORMAS_PAGAMENTO ON {_tabelasLancamentos[origem]}_FORMAS_PAGAMENTO.CD_PAGAMENTO = {_tabelasBaixa[OrigemDuplicata]}.CD_PAGAMENTO");
            }
            // The entity join supplies the CPF/CNPJ that the payables parcel check compares with
            // PESSOA.INSCRFEDERAL.
            comando.AppendLine($"LEFT JOIN TBL_ENTIDADES ON {_tabelasBaixa[OrigemDuplicata]}.{_camposIdentificacao[OrigemDuplicata]} = TBL_ENTIDADES.CD_ENTIDADE");
            // The date range is added only when both dates are given or a default start date
            // exists. When one bound is missing, the default start date fills that side. Example:
            // with no arguments and a default start date, the range runs from that day to that
            // same day. The integration, company and branch conditions are always applied.
            if ((dataInicial != null && dataFinal != null) || _dataInicialPadrao != null)
            {
                comando.AppendLine("WHERE CONVERT(DATE," + _tabelasBaixa[OrigemDuplicata] + "_BAIXAS.DT_PAGAMENTO) BETWEEN '" +
                                                               (dataInicial.HasValue
                                                                   ? dataInicial.Value.Date
                                                                   : _dataInicialPadrao.Value.Date).ToString("yyyy-MM-dd") +
                                                               "' and '" +
                                                               (dataFinal.HasValue
                                                                   ? dataFinal.Value.Date
                                                                   : _dataInicialPadrao.Value.Date).ToString("yyyy-MM-dd") +
                                                               "' AND");
                // Only settlements with an integration id or a tax key are selected, so titles
                // never linked to the tax database are left out.
                comando.AppendLine($"      ISNULL({_tabelasBaixa[OrigemDuplicata]}.CD_REGISTRO_INTEGRACAO, CD_CHAVE_MIVORIO_TRIBUTARIO) is not null");
                comando.AppendLine($"      AND {_tabelasBaixa[OrigemDuplicata]}.CD_EMPRESA = {_codigoEmpresa}");
                comando.AppendLine($"      AND {_tabelasBaixa[OrigemDuplicata]}.CD_FILIAL = {_codigoFilial}");

            }
            else
            {
                // Without a date range, every integrated settlement of the company and branch is
                // selected.
                comando.AppendLine($"WHERE ISNULL({_tabelasBaixa[OrigemDuplicata]}.CD_REGISTRO_INTEGRACAO, CD_CHAVE_MIVORIO_TRIBUTARIO) is not null");
                comando.AppendLine($"      AND {_tabelasBaixa[OrigemDuplicata]}.CD_EMPRESA = {_codigoEmpresa}");
                comando.AppendLine($"      AND {_tabelasBaixa[OrigemDuplicata]}.CD_FILIAL = {_codigoFilial}");
            }

            return comando.ToString();
        }

        /// <summary>
        /// Sums the retained taxes over the service lines of one invoice. Each pair of columns is
        /// the base and the retained amount of one tax.
        /// </summary>
        private string RetornarSqlPesquisaImpostosRetidos(int codigoLancamento)
        {
            var comando = new StringBuilder();

            // Each tax is reported only when its retained sum is positive and the note status is
            // 2, otherwise both columns are 0. Example: two ISS lines retaining 30 and 20 on bases
            // of 1000 each give ValorBaseIss 2000 and ValorIss 50. Any other status gives all
            // zeros, and the caller writes nothing.
            comando.AppendLine("SELECT CASE WHEN SUM(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_IRRF_RETIDO) > 0 AND TBL_NOTAS_FATURAMENTO.CD_STATUS = 2 THEN SUM(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_BASE_IRRF)");
            comando.AppendLine("ELSE 0 END AS ValorBaseIrrf,");
            comando.AppendLine("CASE WHEN SUM(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_IRRF_RETIDO) > 0 AND TBL_NOTAS_FATURAMENTO.CD_STATUS = 2 THEN SUM(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_IRRF_RETIDO)");
            comando.AppendLine("ELSE 0 END AS ValorIrrf,");
            comando.AppendLine("CASE WHEN SUM(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_INSS_RETIDO) > 0 AND TBL_NOTAS_FATURAMENTO.CD_STATUS = 2 THEN SUM(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_BASE_INSS)");
            comando.AppendLine("ELSE 0 END AS ValorBaseInss,");
            comando.AppendLine("CASE WHEN SUM(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_INSS_RETIDO) > 0 AND TBL_NOTAS_FATURAMENTO.CD_STATUS = 2 THEN SUM(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_INSS_RETIDO) ");
            comando.AppendLine("ELSE 0 END AS ValorInss,");
            comando.AppendLine("CASE WHEN SUM(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_ISS_RETIDO) > 0 AND TBL_NOTAS_FATURAMENTO.CD_STATUS = 2 THEN SUM(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_BASE_ISS)");
            comando.AppendLine("ELSE 0 END AS ValorBaseIss,");
            comando.AppendLine("CASE WHEN SUM(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_ISS_RETIDO) > 0 AND TBL_NOTAS_FATURAMENTO.CD_STATUS = 2 THEN SUM(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_ISS_RETIDO)");
            comando.AppendLine("ELSE 0 END AS ValorIss,");
            comando.AppendLine("CASE WHEN SUM(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_PIS_RETIDO) > 0 AND TBL_NOTAS_FATURAMENTO.CD_STATUS = 2 THEN SUM(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_BASE_PIS)");
            comando.AppendLine("ELSE 0 END AS ValorBasePis,");
            comando.AppendLine("CASE WHEN SUM(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_PIS_RETIDO) > 0 AND TBL_NOTAS_FATURAMENTO.CD_STATUS = 2 THEN SUM(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_PIS_RETIDO)");
            comando.AppendLine("ELSE 0 END AS ValorPis,");
            comando.AppendLine("CASE WHEN SUM(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_COFINS_RETIDO) > 0 AND TBL_NOTAS_FATURAMENTO.CD_STATUS = 2 THEN SUM(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_BASE_COFINS)");
            comando.AppendLine("ELSE 0 END AS ValorBaseCofins,");
            comando.AppendLine("CASE WHEN SUM(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_COFINS_RETIDO) > 0 AND TBL_NOTAS_FATURAMENTO.CD_STATUS = 2 THEN SUM(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_COFINS_RETIDO)");
            comando.AppendLine("ELSE 0 END AS ValorCofins,");
            comando.AppendLine("CASE WHEN SUM(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_CSLL_RETIDO) > 0 AND TBL_NOTAS_FATURAMENTO.CD_STATUS = 2 THEN SUM(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_BASE_CSLL)");
            comando.AppendLine("ELSE 0 END AS ValorBaseCsll,");
            comando.AppendLine("CASE WHEN SUM(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_CSLL_RETIDO) > 0 AND TBL_NOTAS_FATURAMENTO.CD_STATUS = 2 THEN SUM(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_CSLL_RETIDO)");
            comando.AppendLine("ELSE 0 END AS ValorCsll");
            comando.AppendLine("FROM TBL_NOTAS_FATURAMENTO");
            comando.AppendLine("INNER JOIN TBL_NOTAS_FATURAMENTO_SERVICOS");
            comando.AppendLine("ON TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO_SERVICOS.CD_LANCAMENTO");
            comando.AppendLine($"WHERE TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = {codigoLancamento}");
            // CD_STATUS is in the GROUP BY only so that the CASE expressions may reference it. All
            // lines of one note share that status, so one row comes back.
            comando.AppendLine("GROUP BY TBL_NOTAS_FATURAMENTO.CD_STATUS");
            return comando.ToString();
        }

        #endregion Comandos SQL
    }
}
