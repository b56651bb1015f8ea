/*
 * Builds grouped receivable or payable titles from the tax system's fiscal entries and writes them
 * into the enterprise financial tables. The flow starts with the company's integration settings.
 * For each configured payment kind, a grouped SELECT is built, and the selects are joined with
 * UNION and run against the Firebird repository. Each grouped row then gets a single parcel and is
 * either inserted or updated by matching emission date and origin against titles already stored.
 * The shared `_sufixoTributario` picks both the source tables and whether payables ("ENT") or
 * receivables are meant.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.IntegracaoTributario.Entidades;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.IntegracaoTributario
{
    /// <summary>
    /// Only `ExecutarIntegracaoCompleta` does work here; the other two interface members throw
    /// `NotSupportedException`.
    /// </summary>
    public class IntegracaoDuplicatasAgrupadas : IntegracaoDuplicatasAgrupadasModel, IIntegracao
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public IntegracaoDuplicatasAgrupadas(int codigoEmpresa, int codigoFilial, int codigoUsuario, string codigoSessao, TipoIntegracao tipoIntegracao, int? codigoConexao = null)
            : base(codigoEmpresa, codigoFilial, codigoUsuario, codigoSessao, tipoIntegracao, codigoConexao)
        { }

        #region CONFIGURAÇÕES

        /// <summary>
        /// Lazy iterator: nothing is queried until it is enumerated. The caller materializes it
        /// with `ToList` so the count and the loop see the same titles.
        /// </summary>
        private IEnumerable<TituloDuplicataAgrupada> BuscarTitulosAgrupadosComParcela(DateTime? dataInicial = null, DateTime? dataFinal = null)
        {
            //buscando as configurações para saber por onde integrar o titulo agrupado
            var configuracoes = _repositorioEmpresarial.BuscarPorQuery<ConfiguracoesDuplicatasAgrupadas>(RetornarSqlPesquisaConfiguracoesDuplicatasAgrupadas());
            // Groups whose summed value is zero or negative are dropped before they get a parcel.
            foreach (var duplicataAgrupada in BuscarTitulosAgrupados(configuracoes, dataInicial, dataFinal).FindAll(x => x.ValorTitulo > 0))
            {
                // Each grouped title carries exactly one parcel equal to its whole value, so the
                // title total and the parcel total always match.
                duplicataAgrupada.Parcelas.Add(CriarParcelaTituloAgrupado(duplicataAgrupada));
                yield return duplicataAgrupada;
            }
        }

        /// <summary>
        /// Produces up to seven SELECTs: six card and voucher kinds when grouping is enabled, plus
        /// one for entries without a duplicate.
        /// </summary>
        private List<TituloDuplicataAgrupada> BuscarTitulosAgrupados(ConfiguracoesDuplicatasAgrupadas configuracoes, DateTime? dataInicial = null, DateTime? dataFinal = null)
        {
            var sql = new List<string>();

            // All six kinds are tried, but any kind whose settings are incomplete yields an empty
            // string and is filtered out at the join below.
            if (configuracoes.ImportarDuplicatasAgrupadas)
            {
                sql.Add(RetornarSqlPesquisaTitulos(OrigemDuplicata.AgrupadaCredito, configuracoes.CodigoFormaPagamentoCartaoCredito, configuracoes.CodigoEntidadeCartaoCredito, configuracoes.CodigoCarteiraCartaoCredito, dataInicial, dataFinal));
                sql.Add(RetornarSqlPesquisaTitulos(OrigemDuplicata.AgrupadaDebito, configuracoes.CodigoFormaPagamentoCartaoDebito, configuracoes.CodigoEntidadeCartaoDebito, configuracoes.CodigoCarteiraCartaoDebito, dataInicial, dataFinal));
                sql.Add(RetornarSqlPesquisaTitulos(OrigemDuplicata.AgrupadaAlimentacao, configuracoes.CodigoFormaPagamentoValeAlimentacao, configuracoes.CodigoEntidadeValeAlimentacao, configuracoes.CodigoCarteiraValeAlimentacao, dataInicial, dataFinal));
                sql.Add(RetornarSqlPesquisaTitulos(OrigemDuplicata.AgrupadaCombustivel, configuracoes.CodigoFormaPagamentoValeCombustivel, configuracoes.CodigoEntidadeValeCombustivel, configuracoes.CodigoCarteiraValeCombustivel, dataInicial, dataFinal));
                sql.Add(RetornarSqlPesquisaTitulos(OrigemDuplicata.AgrupadaRefeicao, configuracoes.CodigoFormaPagamentoValeRefeicao, configuracoes.CodigoEntidadeValeRefeicao, configuracoes.CodigoCarteiraValeRefeicao, dataInicial, dataFinal));
                sql.Add(RetornarSqlPesquisaTitulos(OrigemDuplicata.AgrupadaPresente, configuracoes.CodigoFormaPagamentoValePresente, configuracoes.CodigoEntidadeValePresente, configuracoes.CodigoCarteiraValePresente, dataInicial, dataFinal));
            }
            if (configuracoes.ImportarLancamentosSemDuplicata)
            {
                // The payables suffix "ENT" switches the origin to the accounts-payable variant.
                // That keeps its origin number distinct from the receivables one when existing
                // titles are matched later.
                sql.Add(RetornarSqlPesquisaTitulos(_sufixoTributario == "ENT" ? OrigemDuplicata.AgrupadaLancamentosContasAPagar : OrigemDuplicata.AgrupadaLancamentos, configuracoes.CodigoFormaPagamentoLancamentos, configuracoes.CodigoEntidadeLancamentos, configuracoes.CodigoCarteiraLancamentos, dataInicial, dataFinal));
            }
            // Empty fragments are removed so UNION never joins a blank statement. Each branch
            // selects a constant origin number, so rows from different kinds cannot be merged by
            // UNION's duplicate removal.
            return _repositorioFirebird.BuscarTodosPorQuery<TituloDuplicataAgrupada>(string.Join(" UNION ", sql.FindAll(x => x.Trim() != ""))).ToList();
        }

        /// <summary>
        /// Parcel number is fixed at "001" because a grouped title never has more than this one
        /// parcel.
        /// </summary>
        private TituloParcela CriarParcelaTituloAgrupado(TituloDuplicata titulo)
        {
            return new TituloParcela()
            {
                DataVencimento = titulo.DataVencimento,
                NumeroParcela = "001",
                Valor = titulo.ValorTitulo
            };
        }

        #endregion

        #region INTERFACE

        /// <summary>
        /// Auditing isn't offered for grouped titles.
        /// </summary>
        public bool ExecutarAuditoria()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns counts and an overall flag instead of throwing. Every failure is logged and
        /// turns `SucessoTotal` false, while the queue entry is removed in all cases.
        /// </summary>
        public ResultadoIntegracao ExecutarIntegracaoCompleta(DateTime? dataInicial = null, DateTime? dataFinal = null)
        {
            // Starts optimistic and is only cleared by a failure, so a run with nothing to
            // integrate reports full success.
            var retorno = new ResultadoIntegracao() { SucessoTotal = true };
            
            try
            {
                // Titles are counted for every integration type. Only the receivables type below
                // actually writes them, so for other types `TotalSucesso` stays 0.
                var titulos = BuscarTitulosAgrupadosComParcela(dataInicial, dataFinal).ToList();
                retorno.TotalAIntegrar = titulos.Count();

                // foi usado dynamic aqui para pegar codigolancamento/origemintegracao, pois estava dando problema de conversão de tipo, mas dynamic resolve esse problema.
                if (retorno.TotalAIntegrar > 0 && TipoIntegracao == TipoIntegracao.DuplicatasAgrupadasContasAReceber)
                {
                    // The `TotalAIntegrar > 0` guard is required here because the lookup SQL takes
                    // `Min`/`Max` of the emission dates, which would throw on an empty list.
                    IEnumerable<dynamic> titulosCadastrados = _repositorioEmpresarial.BuscarTodosPorQuery(RetornarSqlPesquisaTitulosCadastrados(titulos));

                    foreach (var titulo in titulos)
                    {
                        // Matches one stored title per emission date and origin. The origin is
                        // compared using the same `GetHashCode` value that the SELECT wrote into
                        // `OrigemDuplicata`, so both sides use one numbering.
                        var tituloEmpresarial = titulosCadastrados.FirstOrDefault(x =>
                            x.DataEmissao == titulo.DataEmissao && x.OrigemIntegracao == titulo.OrigemDuplicata.GetHashCode());

                        try
                        {
                            // A missing match means the day's group is new and is inserted.
                            // Otherwise the stored launch code is reused so the existing title is
                            // updated instead of duplicated.
                            if (tituloEmpresarial == null)
                                CadastrarDuplicata(titulo, titulo.OrigemDuplicata);
                            else
                                AtualizarDuplicata(tituloEmpresarial.CodigoLancamento, titulo);

                            // Counted only after the insert or update returned without throwing.
                            retorno.TotalSucesso++;
                        }
                        catch (Exception ex)
                        {
                            // One failing title doesn't stop the loop. On the insert path there is
                            // no stored title, so the code in the message is empty.
                            IntegracaoException.GravarLog(string.Format("[IDA] Falha ao integrar duplicata agrupada {0}", tituloEmpresarial?.CodigoLancamento), ex);
                            retorno.SucessoTotal = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retorno.SucessoTotal = false;
                IntegracaoException.GravarLog("[IDA] Falha ao integrar duplicatas agrupadas", ex);
            }
            finally
            {
                // Runs even after an exception, so the integration is always taken out of the
                // queue.
                RetirarIntegracaoFila();
            }

            return retorno;
        }

        /// <summary>
        /// Individual integration isn't offered for grouped titles.
        /// </summary>
        public bool ExecutarIntegracaoIndividual<tipo>(tipo RegistroIntegrar)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region SQL

        /// <summary>
        /// Chooses the parcel due date when the entry has a duplicate parcel, and otherwise the
        /// fiscal entry date, both cast to DATE. The same expression serves as due date, emission
        /// date, date filter and grouping key, so all of them agree. For example, an entry with no
        /// duplicate dated at 14:32 falls into that day's group.
        /// </summary>
        private string RetornarSqlCondicaoDataDuplicata()
        {
            StringBuilder sql = new StringBuilder();

            sql.AppendLine("(CASE");
            sql.AppendLine("    WHEN DUPLICATA" + _sufixoTributario + "PARCELA.DATAVENCIMENTO IS NOT NULL");
            sql.AppendLine("         THEN CAST(DUPLICATA" + _sufixoTributario + "PARCELA.DATAVENCIMENTO as DATE)");
            sql.AppendLine(" ELSE");
            sql.AppendLine("    CAST(LCTOFIS" + _sufixoTributario + ".DATALCTOFIS AS DATE)");
            sql.AppendLine(" END)");

            return sql.ToString();
        }

        /// <summary>
        /// Reads the company's settings row. Each payment form is LEFT JOINed separately to fetch
        /// its TEF entity and PDV wallet.
        /// </summary>
        private string RetornarSqlPesquisaConfiguracoesDuplicatasAgrupadas()
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT CD_FORMA_PAGAMENTO_DUPLICATA_CARTAO_CREDITO as CodigoFormaPagamentoCartaoCredito,");
            sql.AppendLine("       FormaPagamentoCartaoCredito.CD_ENTIDADE_TEF as CodigoEntidadeCartaoCredito,");
            sql.AppendLine("\t    FormaPagamentoCartaoCredito.CD_CARTEIRA_PDV as CodigoCarteiraCartaoCredito,");
            sql.AppendLine("       CD_FORMA_PAGAMENTO_DUPLICATA_CARTAO_DEBITO as CodigoFormaPagamentoCartaoDebito,");
            sql.AppendLine("\t    FormaPagamentoCartaoDebito.CD_ENTIDADE_TEF as CodigoEntidadeCartaoDebito,");
            sql.AppendLine("\t    FormaPagamentoCartaoDebito.CD_CARTEIRA_PDV as CodigoCarteiraCartaoDebito,");
            sql.AppendLine("\t    CD_FORMA_PAGAMENTO_DUPLICATA_VALE_ALIMENTACAO as CodigoFormaPagamentoValeAlimentacao,");
            sql.AppendLine("\t    FormaPagamentoValeAlimentacao.CD_ENTIDADE_TEF  as CodigoEntidadeValeAlimentacao,  ");
            sql.AppendLine("\t    FormaPagamentoValeAlimentacao.CD_CARTEIRA_PDV as CodigoCarteiraValeAlimentacao,");
            sql.AppendLine("       CD_FORMA_PAGAMENTO_DUPLICATA_VALE_REFEICAO as CodigoFormaPagamentoValeRefeicao,");
            sql.AppendLine("\t    FormaPagamentoValeRefeicao.CD_ENTIDADE_TEF as CodigoEntidadeValeRefeicao,");
            sql.AppendLine("\t    FormaPagamentoValeRefeicao.CD_CARTEIRA_PDV as CodigoCarteiraValeRefeicao,");
            sql.AppendLine("\t    CD_FORMA_PAGAMENTO_DUPLICATA_VALE_PRESENTE as CodigoFormaPagamentoValePresente,");
            sql.AppendLine("\t    FormaPagamentoValePresente.CD_ENTIDADE_TEF as CodigoEntidadeValePresente,");
            sql.AppendLine("\t    FormaPagamentoValePresente.CD_CARTEIRA_PDV as CodigoCarteiraValePresente,");
            sql.AppendLine("\t    CD_FORMA_PAGAMENTO_DUPLICATA_VALE_COMBUSTIVEL as CodigoFormaPagamentoValeCombustivel,");
            sql.AppendLine("\t    FormaPagamentoValeCombustivel.CD_ENTIDADE_TEF as CodigoEntidadeValeCombustivel,");
            sql.AppendLine("\t    FormaPagamentoValeCombustivel.CD_CARTEIRA_PDV as CodigoCarteiraValeCombustivel,");
            sql.AppendLine("\t    CD_FORMA_PAGAMENTO_LANCAMENTO_SEM_DUPLICATA as CodigoFormaPagamentoLancamentos,");
            sql.AppendLine("\t    FormaPagamentoLancamentos.CD_ENTIDADE_TEF as CodigoEntidadeLancamentos,");
            sql.AppendLine("\t    FormaPagamentoLancamentos.CD_CARTEIRA_PDV as CodigoCarteiraLancamentos,");
            sql.AppendLine("       X_AGRUPAR_DUPLICATAS_CARTAO as ImportarDuplicatasAgrupadas,");
            sql.AppendLine("       X_IMPORTAR_LANCAMENTO_SEM_DUPLICATA as ImportarLancamentosSemDuplicata");
            sql.AppendLine("FROM TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO");
            // LEFT JOIN keeps the settings row when a payment form is unset or missing. The entity
            // and wallet then come back null, and the title query skips that kind.
            sql.AppendLine("LEFT JOIN TBL_FINANCEIRO_FORMAS_PAGAMENTO as FormaPagamentoCartaoCredito ON FormaPagamentoCartaoCredito.CD_FORMA_PAGAMENTO = CD_FORMA_PAGAMENTO_DUPLICATA_CARTAO_CREDITO");
            sql.AppendLine("LEFT JOIN TBL_FINANCEIRO_FORMAS_PAGAMENTO as FormaPagamentoCartaoDebito ON FormaPagamentoCartaoDebito.CD_FORMA_PAGAMENTO = CD_FORMA_PAGAMENTO_DUPLICATA_CARTAO_DEBITO");
            sql.AppendLine("LEFT JOIN TBL_FINANCEIRO_FORMAS_PAGAMENTO as FormaPagamentoValeAlimentacao ON FormaPagamentoValeAlimentacao.CD_FORMA_PAGAMENTO = CD_FORMA_PAGAMENTO_DUPLICATA_VALE_ALIMENTACAO");
            sql.AppendLine("LEFT JOIN TBL_FINANCEIRO_FORMAS_PAGAMENTO as FormaPagamentoValeRefeicao ON FormaPagamentoValeRefeicao.CD_FORMA_PAGAMENTO = CD_FORMA_PAGAMENTO_DUPLICATA_VALE_REFEICAO");
            sql.AppendLine("LEFT JOIN TBL_FINANCEIRO_FORMAS_PAGAMENTO as FormaPagamentoValePresente ON FormaPagamentoValePresente.CD_FORMA_PAGAMENTO = CD_FORMA_PAGAMENTO_DUPLICATA_VALE_PRESENTE");
            sql.AppendLine("LEFT JOIN TBL_FINANCEIRO_FORMAS_PAGAMENTO as FormaPagamentoValeCombustivel ON FormaPagamentoValeCombustivel.CD_FORMA_PAGAMENTO = CD_FORMA_PAGAMENTO_DUPLICATA_VALE_COMBUSTIVEL");
            sql.AppendLine("LEFT JOIN TBL_FINANCEIRO_FORMAS_PAGAMENTO as FormaPagamentoLancamentos ON FormaPagamentoLancamentos.CD_FORMA_PAGAMENTO = CD_FORMA_PAGAMENTO_LANCAMENTO_SEM_DUPLICATA");
            // Limits the settings to the current company; the result is read as a single settings
            // object.
            sql.AppendLine($"WHERE CD_EMPRESA = {_codigoEmpresa}");

            return sql.ToString();
        }

        /// <summary>
        /// Returns one grouped SELECT for a payment kind, or an empty string when the kind can't be
        /// integrated.
        /// </summary>
        private string RetornarSqlPesquisaTitulos
            (OrigemDuplicata origemDuplicata,
            int? codigoFormaPagamento,
            int? codigoEntidade,
            int? codigoCarteira,
            DateTime? dataInicial = null,
            DateTime? dataFinal = null)
        {
            var sql = new StringBuilder();

            // Requires a payment form, an entity and a positive wallet. A null wallet makes the
            // lifted `> 0` comparison false, so it also skips.
            if (codigoFormaPagamento.HasValue && codigoEntidade.HasValue && codigoCarteira > 0)
            {
                sql.AppendLine("SELECT null as CodigoLancamento,");
                sql.AppendLine($"       {codigoCarteira} as CodigoCarteira,");
                sql.AppendLine("       null as CodigoDocumentoFiscal,");
                sql.AppendLine($"       {_codigoEmpresa} as CodigoEmpresa,");
                sql.AppendLine($"       {_codigoFilial} as CodigoFilial,");
                sql.AppendLine($"       {codigoFormaPagamento} as CodigoFormaPagamento,");
                sql.AppendLine($"       {codigoEntidade} as CodigoEntidade,");
                sql.AppendLine("       'DUPLI' as Especie,");
                // Due date and emission date come from the same expression, so both hold the
                // group's day.
                sql.AppendLine("       " + RetornarSqlCondicaoDataDuplicata() + " as DataVencimento,");
                // Sums the parcel value where a duplicate parcel exists and otherwise the entry's
                // accounting value. For example, parcels of 50 and 30 plus an entry without a
                // duplicate worth 20 on the same day give 100.
                sql.AppendLine("       SUM(COALESCE(DUPLICATA" + _sufixoTributario + "PARCELA.valorparcela, LCTOFIS" + _sufixoTributario + ".VALORCONTABIL)) AS ValorTitulo,");
                sql.AppendLine("       '" + ((origemDuplicata == OrigemDuplicata.AgrupadaLancamentos || origemDuplicata == OrigemDuplicata.AgrupadaLancamentosContasAPagar) ? "Lançamentos" : "Duplicata") + " a " + (_sufixoTributario == "ENT" ? "pagar" : "receber") + " " + _descricoesFormasPagamento[OrigemDuplicata.AgrupadaLancamentos] + ", importada via integração' as Referente,");
                sql.AppendLine("       '' Observacao,");
                sql.AppendLine("       current_timestamp as DataLancamento,");
                sql.AppendLine("       " + RetornarSqlCondicaoDataDuplicata() + " as DataEmissao,");
                // The origin number written here is what later identifies the title in
                // `NR_ORIGEM_INTEGRACAO`.
                sql.AppendLine($"       {origemDuplicata.GetHashCode()} as OrigemDuplicata");
                sql.AppendLine("FROM  LCTOFIS" + _sufixoTributario);
                // Both duplicate joins are LEFT so entries without a duplicate still reach the
                // result; they are told apart by a null duplicate key.
                sql.AppendLine("LEFT JOIN DUPLICATA" + _sufixoTributario + " ON LCTOFIS" + _sufixoTributario + ".CHAVELCTOFIS" + _sufixoTributario + " = DUPLICATA" + _sufixoTributario + ".CHAVELCTOFIS" + _sufixoTributario + " AND");
                sql.AppendLine("                         LCTOFIS" + _sufixoTributario + ".CODIGOEMPRESA = DUPLICATA" + _sufixoTributario + ".CODIGOEMPRESA");
                sql.AppendLine("LEFT JOIN DUPLICATA" + _sufixoTributario + "PARCELA ON DUPLICATA" + _sufixoTributario + "PARCELA.codigoempresa = DUPLICATA" + _sufixoTributario + ".codigoempresa AND");
                sql.AppendLine("                                 DUPLICATA" + _sufixoTributario + "PARCELA.chaveduplicata" + _sufixoTributario + " = DUPLICATA" + _sufixoTributario + ".chaveduplicata" + _sufixoTributario);
                sql.AppendLine($"WHERE LCTOFIS{_sufixoTributario}.CODIGOEMPRESA = {_codigoEmpresaTributario} AND");
                // Entries without a duplicate are those where the duplicate join found nothing,
                // limited to payment indicator 0 or 2. Every other kind instead filters on the
                // payment means code mapped from its origin.
                if (origemDuplicata == OrigemDuplicata.AgrupadaLancamentos || origemDuplicata == OrigemDuplicata.AgrupadaLancamentosContasAPagar)
                {
                    sql.AppendLine("      DUPLICATA" + _sufixoTributario + ".chaveduplicata" + _sufixoTributario + " IS NULL AND");
                    sql.AppendLine("      (LCTOFIS" + _sufixoTributario + ".INDPAGTO = 0 or LCTOFIS" + _sufixoTributario + ".INDPAGTO = 2)");
                }
                else
                    sql.AppendLine($"      LCTOFIS{_sufixoTributario}.meiopagamento = {_codigosformasPagamento[origemDuplicata]}");

                // An explicit range is applied only when both bounds are given and is inclusive at
                // both ends. With only one bound, the code falls back to the default start date.
                if (dataInicial.HasValue && dataFinal.HasValue)
                {
                    sql.AppendLine("AND " + RetornarSqlCondicaoDataDuplicata() + " >= '" + dataInicial.Value.FormatarDataFirebird(true) + "' AND");
                    sql.AppendLine("    " + RetornarSqlCondicaoDataDuplicata() + " <= '" + dataFinal.Value.FormatarDataFirebird(true) + "' ");
                }
                else if (_dataInicialPadrao.HasValue)
                    // subtrai 10 minutos pois no prazer o campo data timestamp pode gerar valores com alguns milesegundos a menos, fazendo com que os titulos não sejam enviados
                    sql.AppendLine("      AND " + RetornarSqlCondicaoDataDuplicata() + " >= '" + _dataInicialPadrao.Value.AddMinutes(-10).FormatarDataFirebird(true) + "'");

                // One row per payment means and day. `DataEmissao` here is the select alias of the
                // date expression.
                sql.AppendLine("GROUP BY LCTOFIS" + _sufixoTributario + ".meiopagamento,");
                sql.AppendLine("         DataEmissao");
            }
            else if (codigoEntidade == null || (codigoCarteira ?? 0) == 0)
                Log.GravarLog("[IDA] Erro ao buscar duplicatas agrupadas. Forma de pagamento de " + _descricoesFormasPagamento[origemDuplicata] + " não possui " + (codigoEntidade == null ? "Entidade" : "Carteira") + " vinculada");

            // When `codigoFormaPagamento` is missing but the entity and a positive wallet exist,
            // neither branch runs. An empty string comes back without any log entry.
            return sql.ToString();
        }

        /// <summary>
        /// Loads stored titles whose emission date falls between the smallest and largest date of
        /// the new titles and whose origin is one of theirs. This narrows the rows the caller
        /// searches in memory.
        /// </summary>
        private string RetornarSqlPesquisaTitulosCadastrados(IEnumerable<TituloDuplicataAgrupada> titulos)
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT DT_EMISSAO as DataEmissao, ");
            sql.AppendLine("       NR_ORIGEM_INTEGRACAO as OrigemIntegracao,");
            sql.AppendLine("       CD_LANCAMENTO as CodigoLancamento");
            // Picks the payables or receivables table by the same suffix used for the source data.
            sql.AppendLine("FROM   " + (_sufixoTributario == "ENT" ? "TBL_FINANCEIRO_TITULOS_APAGAR" : "TBL_FINANCEIRO_TITULOS_ARECEBER") + " ");
            // The "s" format writes the dates as sortable ISO text, e.g. 2020-01-05T00:00:00, for
            // the string comparison in SQL.
            sql.AppendLine("WHERE DT_EMISSAO >= '" + titulos.Select(x => x.DataEmissao).Min().ToString("s") + "' AND");
            sql.AppendLine("      DT_EMISSAO <= '" + titulos.Select(x => x.DataEmissao).Max().ToString("s") + "' AND");
            // Origins may repeat in the list, since several days share one origin; the IN clause
            // accepts duplicates without changing the result.
            sql.AppendLine("\t  NR_ORIGEM_INTEGRACAO in (" + string.Join(",", titulos.Select(x => x.OrigemDuplicata.GetHashCode())) + ")");

            return sql.ToString();
        }

        #endregion
    }
}
