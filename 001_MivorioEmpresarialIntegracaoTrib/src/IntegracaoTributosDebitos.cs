/*
 * Turns the tax system's tax debits into single-parcel payable titles, one pass per tax origin.
 * ExecutarIntegracaoCompleta reads the company's tax configuration once, maps each origin to its
 * entity, payment form and wallet through ConfiguracaoOrigem, and skips origins whose three codes
 * are incomplete. For the rest it builds the debit query with RetornarSqlPesquisaDebitos and
 * inserts each debit not yet recorded under the same key and origin. The finally block marks the
 * queue row finished, which moves the start point of the next run without dates.
 */
using Mivorio.Empresarial.IntegracaoTributario.Entidades;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Mivorio.Empresarial.IntegracaoTributario
{
    /// <summary>
    /// Integra os débitos de tributos do tributário como títulos a pagar do sistema empresarial,
    /// um título de parcela única por débito, com a entidade, a forma de pagamento e a carteira
    /// configuradas para o tipo do tributo. A chave do débito vai em CD_REGISTRO_INTEGRACAO e a
    /// origem do tributo em NR_ORIGEM_INTEGRACAO, que a integração dos créditos lê depois. Um
    /// débito já integrado não é cadastrado de novo.
    /// </summary>
    public class IntegracaoTributosDebitos : IntegracaoTributosDebitosModel, IIntegracao
    {
        public IntegracaoTributosDebitos(int codigoEmpresa, int codigoFilial, int codigoUsuario, string codigoSessao, int? codigoConexao = null)
            : base(codigoEmpresa, codigoFilial, codigoUsuario, codigoSessao, codigoConexao)
        { }

        public ResultadoIntegracao ExecutarIntegracaoCompleta(DateTime? dataInicial = null, DateTime? dataFinal = null)
        {
            var retorno = new ResultadoIntegracao { SucessoTotal = true };
            try
            {
                // With no configuration row for the company and branch an empty object is used, so
                // ConfiguracaoOrigem reads its defaults instead of failing on null.
                var configuracoes = _repositorioEmpresarial.BuscarTodosPorQuery<ConfiguracoesTributos>(RetornarSqlPesquisaConfiguracoes(),
                    new { CodigoEmpresa = _codigoEmpresa, CodigoFilial = _codigoFilial }).FirstOrDefault() ?? new ConfiguracoesTributos();

                // One query per origin; the table, the key suffix and, for shared tables, the
                // filter are all looked up by this origin in RetornarSqlPesquisaDebitos.
                foreach (var origem in _tabelasTributario.Keys)
                {
                    var (entidade, formaPagamento, carteira) = ConfiguracaoOrigem(configuracoes, origem);
                    // An origin missing any of the three codes is skipped silently: its debits are
                    // neither counted in TotalAIntegrar nor logged.
                    if (entidade == null || formaPagamento == null || carteira == null)
                        continue;

                    // DataPadrao is only the date of the last finish, since DATALCTOCTR carries no
                    // time: a run that finished in the afternoon makes the next one fetch that
                    // whole day again, and the existence check below keeps those debits from being
                    // inserted twice.
                    var titulos = _repositorioFirebird.BuscarTodosPorQuery<TituloDebitoTributo>(RetornarSqlPesquisaDebitos(origem, dataInicial, dataFinal),
                        new { CodigoEmpresa = _codigoEmpresaTributario, CodigoFilial = _codigoFilialTributario, DataInicial = dataInicial?.Date, DataFinal = dataFinal?.Date, DataPadrao = _dataInicialPadrao?.Date }).ToList();
                    // Added across origins, so it ends as the total of all queried origins.
                    retorno.TotalAIntegrar += titulos.Count;

                    foreach (var titulo in titulos)
                    {
                        try
                        {
                            // Origin and configuration are set on each fetched debit; the origin
                            // also becomes NR_ORIGEM_INTEGRACAO.
                            titulo.OrigemTributo = origem;
                            titulo.CodigoEntidade = entidade;
                            titulo.CodigoFormaPagamento = formaPagamento.Value;
                            titulo.CodigoCarteira = carteira.Value;
                            titulo.Especie = "TRIB";
                            // The text names the origin by its enum name, e.g. Tributo FGTS.
                            titulo.Referente = $"Tributo {origem}, importado via integração";

                            // The same debit key under another origin counts as a different title,
                            // since the origin is part of the match.
                            var integrado = _repositorioEmpresarial.BuscarTodosPorQuery<int?>(
                                "SELECT CD_LANCAMENTO FROM TBL_FINANCEIRO_TITULOS_APAGAR WHERE CD_REGISTRO_INTEGRACAO = @Chave AND NR_ORIGEM_INTEGRACAO = @Origem AND CD_EMPRESA = @CodigoEmpresa",
                                new { Chave = titulo.CodigoLancamento, Origem = (int)origem, CodigoEmpresa = _codigoEmpresa }).FirstOrDefault();

                            // A debit already integrated is left unchanged yet still counted in
                            // TotalSucesso; unlike duplicatas, its value is never updated.
                            if (integrado == null)
                                CadastrarTitulo(true, titulo, titulo.DataEmissao, titulo.DataLancamento, null,
                                    new List<TituloParcela> { new TituloParcela { NumeroParcela = "1", DataVencimento = titulo.DataVencimento, Valor = titulo.ValorTitulo } }, (int)origem);

                            retorno.TotalSucesso++;
                        }
                        catch (Exception ex)
                        {
                            // Logged with the key and origin; the remaining debits and origins
                            // still run.
                            retorno.SucessoTotal = false;
                            IntegracaoException.GravarLog($"[ITD] Falha ao integrar débito {titulo.CodigoLancamento} ({origem})", ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached when the configuration query or a debit query fails; the origins after
                // the failing one are not queried.
                retorno.SucessoTotal = false;
                IntegracaoException.GravarLog("[ITD] Falha ao integrar débitos", ex);
            }
            finally
            {
                // Marks the queue row finished on any outcome, so the next run without dates
                // starts from the date of this finish.
                RetirarIntegracaoFila();
            }
            return retorno;
        }

        /// <summary>
        /// Entidade, forma de pagamento e carteira do tipo de tributo; as origens Sindical e GPS
        /// dividem a configuração do seu grupo.
        /// </summary>
        private static (int? entidade, int? formaPagamento, int? carteira) ConfiguracaoOrigem(ConfiguracoesTributos c, OrigemTributos origem)
        {
            // Each listed case maps to its group's three configuration properties; any origin not
            // named above falls to the GPS group.
            switch (origem)
            {
                case OrigemTributos.Federais: return (c.CodigoEntidadeTributoFederal, c.CodigoFormaPagamentoTributoFederal, c.CodigoCarteiraTributoFederal);
                case OrigemTributos.Estadual: return (c.CodigoEntidadeTributoEstadual, c.CodigoFormaPagamentoTributoEstadual, c.CodigoCarteiraTributoEstadual);
                case OrigemTributos.Municipal: return (c.CodigoEntidadeTributoMunicipal, c.CodigoFormaPagamentoTributoMunicipal, c.CodigoCarteiraTributoMunicipal);
                case OrigemTributos.SindicalEmpresa:
                case OrigemTributos.SindicalFuncionario:
                case OrigemTributos.SindicalTerceiro: return (c.CodigoEntidadeTributoSindical, c.CodigoFormaPagamentoTributoSindical, c.CodigoCarteiraTributoSindical);
                case OrigemTributos.FGTS: return (c.CodigoEntidadeTributoFGTS, c.CodigoFormaPagamentoTributoFGTS, c.CodigoCarteiraTributoFGTS);
                case OrigemTributos.FolhaPagamento: return (c.CodigoEntidadeTributoFolha, c.CodigoFormaPagamentoTributoFolha, c.CodigoCarteiraTributoFolha);
                default: return (c.CodigoEntidadeTributoGPS, c.CodigoFormaPagamentoTributoGPS, c.CodigoCarteiraTributoGPS);
            }
        }

        private string RetornarSqlPesquisaConfiguracoes()
        {
            // Seven groups with three columns each give 21 columns, aliased to the
            // ConfiguracoesTributos property names that ConfiguracaoOrigem reads.
            var sql = new StringBuilder("SELECT ");
            var grupos = new[] { "FEDERAL", "ESTADUAL", "MUNICIPAL", "SINDICAL", "GPS", "FGTS", "FOLHA" };
            sql.AppendLine(string.Join(",\n", grupos.Select(g =>
            {
                // The alias suffix is the group in title case, e.g. ESTADUAL gives
                // CodigoEntidadeTributoEstadual, while FGTS and GPS stay upper case to match
                // CodigoEntidadeTributoFGTS and CodigoEntidadeTributoGPS.
                var nome = g == "FGTS" || g == "GPS" ? g : g.Substring(0, 1) + g.Substring(1).ToLower();
                return $"CD_ENTIDADE_TRIBUTO_{g} as CodigoEntidadeTributo{nome}, CD_FORMA_PAGAMENTO_TRIBUTO_{g} as CodigoFormaPagamentoTributo{nome}, CD_CARTEIRA_TRIBUTO_{g} as CodigoCarteiraTributo{nome}";
            })));
            sql.AppendLine("FROM TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO");
            sql.AppendLine("WHERE CD_EMPRESA = @CodigoEmpresa AND CD_FILIAL = @CodigoFilial");
            return sql.ToString();
        }

        /// <summary>
        /// Débitos da origem no período (as duas datas) ou, sem período, os lançados desde o dia da
        /// última integração (DATALCTOCTR não tem hora); nas tabelas divididas por várias origens
        /// vale o filtro da origem.
        /// </summary>
        private string RetornarSqlPesquisaDebitos(OrigemTributos origem, DateTime? dataInicial, DateTime? dataFinal)
        {
            // Origins come from this same dictionary's keys in the calling loop, so the lookup
            // always finds a table.
            var tabela = _tabelasTributario[origem];
            var sql = new StringBuilder();
            // The key column is CHAVEDEBITO plus the origin's suffix; it becomes CodigoLancamento,
            // the value stored in CD_REGISTRO_INTEGRACAO.
            sql.AppendLine($"SELECT CHAVEDEBITO{_sufixosTabelasTributario[origem]} as CodigoLancamento,");
            sql.AppendLine("       VALORDEBITO as ValorTitulo,");
            sql.AppendLine("       DATAVENCIMENTO as DataVencimento,");
            sql.AppendLine("       DATALCTOCTR as DataLancamento,");
            sql.AppendLine("       DATALCTOCTR as DataEmissao");
            sql.AppendLine($"FROM {tabela}");
            sql.AppendLine("WHERE CODIGOEMPRESA = @CodigoEmpresa AND CODIGOESTAB = @CodigoFilial");
            // Origins that share a table add their filter here; the others have no entry and read
            // the whole table for the company and branch.
            if (_filtrosTributosDebitos.TryGetValue(origem, out var filtro))
                sql.AppendLine($"  AND {filtro}");
            // Both dates are needed for a range; with one or none the date of the last finish
            // applies, and on a first run no date filter is added.
            if (dataInicial.HasValue && dataFinal.HasValue)
                sql.AppendLine("  AND DATALCTOCTR >= @DataInicial AND DATALCTOCTR <= @DataFinal");
            else if (_dataInicialPadrao.HasValue)
                sql.AppendLine("  AND DATALCTOCTR >= @DataPadrao");
            return sql.ToString();
        }
    }
}
