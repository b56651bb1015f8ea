/*
 * Builds one balance value for each linked plan account over a date range and posts the list as
 * JSON to a REST endpoint. The constructor picks the endpoint from `ambiente` and resolves the
 * company and filial identifiers sent with every item. `Enviar` runs the three steps in order:
 * `ObterEnvioIntegracao` fills per-user temporary balance tables through `Balancete` and reads the
 * totals, `ConfigurarRequisicao` serializes the list and writes a local copy, and
 * `ExecutarRequisicao` posts it and deserializes the reply. The temporary tables are keyed by user
 * code, so each run for a user replaces that user's earlier rows.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Contabilidade;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Integracoes.Agco;
using Mivorio.Empresarial.Negocios.Cadastros;
using Mivorio.Empresarial.Repositorio.Agco;
using Mivorio.Empresarial.Utilitarios.Recursos;
using RestSharp;
using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Negocios.Integracoes.Agco
{
    public class IntegracaoAgcoServico
    {
        private readonly RestClient _api;
        private readonly BuscarIntegracaoAgcoServico _buscarIntegracaoAgcoServico;
        private readonly BuscaEntidadeServico _buscaEntidadeServico;
        private readonly string _cnpjEmpresa;
        private readonly string _cnpjFilial;
        private readonly IRepositorioBase _repositorioBase;
        private int _codigoEmpresa;
        private int _codigoFilial;
        /// <summary>
        /// When the setting key is absent, the built-in default address is used instead; the same
        /// holds for the production key below.
        /// </summary>
        private readonly string _urlHomologacao = System.Configuration.ConfigurationManager.AppSettings["UrlApiAgcoHomologacao"] ?? "https://apps-new-qa.agcoonline.com.br/dfs/save";
        private readonly string _urlProducao = System.Configuration.ConfigurationManager.AppSettings["UrlApiAgcoProducao"] ?? "https://app.agcoonline.com.br/dfs/save";
        /// <summary>
        /// The property is settable, so file access can be swapped; the default writes plain text.
        /// </summary>
        public ILeitorArquivo LeitorArquivo { get; set; } = new LeitorArquivoTexto();
        /// <summary>
        /// The path is fixed, so every send overwrites the same file.
        /// </summary>
        private string _caminhoArquivo = @"C:\IntegracaoAgco.txt";

        public IntegracaoAgcoServico(BancoContexto bancoContexto, int codigoEmpresa, int codigoFilial, int codigoUsuario, int ambiente)
        {
            // An `ambiente` of 0 selects the production address; any other value selects the
            // homologação address.
            _api = new RestClient(ambiente == 0 ? _urlProducao : _urlHomologacao);
            _buscarIntegracaoAgcoServico = new BuscarIntegracaoAgcoServico(bancoContexto, codigoEmpresa, codigoFilial, codigoUsuario);
            _buscaEntidadeServico = new BuscaEntidadeServico(bancoContexto);
            // Both identifiers are read once here and reused for every item sent; if
            // BuscarEntidadeFilial returns null, reading NumeroCPFCNPJ throws.
            _cnpjEmpresa = _buscarIntegracaoAgcoServico.BuscarCnpjDescriptoEmpresa();
            _cnpjFilial = _buscaEntidadeServico.BuscarEntidadeFilial(codigoFilial, codigoEmpresa).NumeroCPFCNPJ;
            // Commands on the temporary tables go through this shared repository instance, not
            // through the BancoContexto passed in.
            _repositorioBase = DBO.RepositorioBaseEmpresarial.ObterInstancia;
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a single-quoted SQL literal, e.g.
        /// 1.1'A becomes 1.1''A; null stays null and adds nothing when concatenated.
        /// </summary>
        private static string EscaparTexto(string valor)
        {
            return valor?.Replace("'", "''");
        }

        /// <summary>
        /// Rebuilds the user's two temporary tables: movements inside the period go to
        /// TMP_BALANCETE and everything before dataInicial goes to TMP_BALANCETE_SALDO_ANTERIOR,
        /// and both tables are then rolled up.
        /// </summary>
        private void Balancete(DateTime dataInicial, DateTime dataFinal, int Codigo_Usuario)
        {
            
            {
                string wSQLC=string.Empty, wSQLD = string.Empty;

                wSQLC = "(CD_LANCAMENTO > 0) AND (CD_CONTA_CREDITO > 0)";
                wSQLD = "(CD_LANCAMENTO > 0) AND (CD_CONTA_DEBITO > 0)";
                // BETWEEN includes both ends, and only the date part of each bound is placed in
                // the filter.
                wSQLC = wSQLC + " AND (DT_LANCAMENTO BETWEEN  CONVERT(DATETIME, '" + dataInicial.ToString("yyyy-MM-dd") + "',102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "',102))";
                wSQLD = wSQLD + " AND (DT_LANCAMENTO BETWEEN  CONVERT(DATETIME, '" + dataInicial.ToString("yyyy-MM-dd") + "',102) AND CONVERT(DATETIME, '" + dataFinal.ToString("yyyy-MM-dd") + "',102))";

                wSQLC += $" AND (CD_EMPRESA = {_codigoEmpresa})";
                wSQLD += $" AND (CD_EMPRESA = {_codigoEmpresa})";
                wSQLC += $" AND (CD_FILIAL = {_codigoFilial})";
                wSQLD += $" AND (CD_FILIAL = {_codigoFilial})";


                // Removing the user's previous rows first keeps a rerun from adding onto old
                // totals, and other users' rows are left alone.
                _repositorioBase.ExecutarComando("DELETE FROM DBO.TMP_BALANCETE                WHERE (CD_USUARIO = " + Codigo_Usuario.ToString() + ")");
                _repositorioBase.ExecutarComando("DELETE FROM DBO.TMP_BALANCETE_SALDO_ANTERIOR WHERE (CD_USUARIO = " + Codigo_Usuario.ToString() + ")");


                // Each entry produces two rows, one for the credit account in VL_CREDITO and one
                // for the debit account in VL_DEBITO; an entry of 100 from account A to account B
                // gives A a debit row of 100 and B a credit row of 100.
                _repositorioBase.ExecutarComando("INSERT INTO DBO.TMP_BALANCETE (CD_USUARIO,         CD_EMPRESA, CD_CONTA_CTB,     DS_CONTA_CTB,     DT_ULTIMO_LANCAMENTO, NR_NATUREZA,         X_TIPO,         DS_CLASSIFICACAO,         VL_CREDITO) SELECT " + Codigo_Usuario.ToString() + ", CD_EMPRESA, CD_CONTA_CREDITO, DS_CONTA_CREDITO, DT_LANCAMENTO,        NR_NATUREZA_CREDITO, X_TIPO_CREDITO, DS_CLASSIFICACAO_CREDITO, VL_LANCAMENTO FROM DBO.SRE_BALANCETE WHERE (" + wSQLC + ")");
                _repositorioBase.ExecutarComando("INSERT INTO DBO.TMP_BALANCETE (CD_USUARIO,         CD_EMPRESA, CD_CONTA_CTB,    DS_CONTA_CTB,    DT_ULTIMO_LANCAMENTO, NR_NATUREZA,        X_TIPO,        DS_CLASSIFICACAO,        VL_DEBITO) SELECT  " + Codigo_Usuario.ToString() + ", CD_EMPRESA, CD_CONTA_DEBITO, DS_CONTA_DEBITO, DT_LANCAMENTO,        NR_NATUREZA_DEBITO, X_TIPO_DEBITO, DS_CLASSIFICACAO_DEBITO, VL_LANCAMENTO FROM DBO.SRE_BALANCETE WHERE (" + wSQLD + ")");
                
                
                // The prior-balance filter has no lower bound: it takes every entry dated strictly
                // before dataInicial.
                string wSQLBase = "(CD_LANCAMENTO > 0)" + " AND (DT_LANCAMENTO < CONVERT(DATETIME, '"+dataInicial.ToString("yyyy-MM-dd")+"', 102))";
                wSQLC = wSQLBase + " AND (CD_CONTA_CREDITO > 0)";
                wSQLD = wSQLBase + " AND (CD_CONTA_DEBITO > 0)";

                wSQLC = wSQLC + " AND (CD_EMPRESA = " + _codigoEmpresa.ToString() + ")";
                wSQLD = wSQLD + "  AND (CD_EMPRESA = " + _codigoEmpresa.ToString() + ")";

                wSQLC = wSQLC + " AND (CD_FILIAL = " + _codigoFilial.ToString() + ")";
                wSQLD = wSQLD + " AND (CD_FILIAL = " + _codigoFilial.ToString() + ")";

                _repositorioBase.ExecutarComando("INSERT INTO DBO.TMP_BALANCETE_SALDO_ANTERIOR (CD_USUARIO,         CD_EMPRESA, CD_CONTA_CTB,     DS_CONTA_CTB,     NR_NATUREZA,         DT_ULTIMO_LANCAMENTO, X_TIPO,         DS_CLASSIFICACAO,         VL_CREDITO) SELECT                                    " + Codigo_Usuario.ToString() + ", CD_EMPRESA, CD_CONTA_CREDITO, DS_CONTA_CREDITO, NR_NATUREZA_CREDITO, DT_LANCAMENTO,        X_TIPO_CREDITO, DS_CLASSIFICACAO_CREDITO, VL_LANCAMENTO FROM DBO.SRE_BALANCETE WHERE (" + wSQLC + ")");
                _repositorioBase.ExecutarComando("INSERT INTO DBO.TMP_BALANCETE_SALDO_ANTERIOR(CD_USUARIO,         CD_EMPRESA, CD_CONTA_CTB,    DS_CONTA_CTB,    NR_NATUREZA,        DT_ULTIMO_LANCAMENTO, X_TIPO,        DS_CLASSIFICACAO,        VL_DEBITO) SELECT                                   " + Codigo_Usuario.ToString() + ", CD_EMPRESA, CD_CONTA_DEBITO, DS_CONTA_DEBITO, NR_NATUREZA_DEBITO, DT_LANCAMENTO,        X_TIPO_DEBITO, DS_CLASSIFICACAO_DEBITO, VL_LANCAMENTO FROM DBO.SRE_BALANCETE WHERE (" + wSQLD + ")");
                
                // The order matters: the period table is rolled up first, and
                // Balancete_Saldo_Anterior then adds rows to TMP_BALANCETE and writes
                // VL_SALDO_ANTERIOR into it.
                Balancete_Conta_Sintetica(Codigo_Usuario);
                Balancete_Saldo_Anterior(Codigo_Usuario);
            }
        }

        /// <summary>
        /// Rolls child classifications up into their parents inside TMP_BALANCETE. For X_TIPO 0
        /// rows, the sums cover rows of the same account whose classification starts with this one.
        /// For X_TIPO 1 rows, the sums cover every positive value under that prefix. For example,
        /// prefix 1.1 matches 1.1, 1.1.01 and any other classification beginning with those
        /// characters.
        /// </summary>
        private void Balancete_Conta_Sintetica(int codigoUsuario)
        {

            {
                var sWSQL = "";

                List<DadosTempBalancete> dadosTempBalancete = _buscarIntegracaoAgcoServico.ObterBalancete(codigoUsuario);

                foreach (DadosTempBalancete dadoTemp in dadosTempBalancete)
                {
                    string classificacao = EscaparTexto(dadoTemp.Classificacao);

                    // All UPDATE statements are joined into one string and sent in a single
                    // command after the loop.
                    sWSQL += " UPDATE DBO.TMP_BALANCETE SET VL_DEBITO  = (SELECT ISNULL(SUM(VL_DEBITO),0)  AS VL_DEBITO  FROM DBO.TMP_BALANCETE WHERE CD_USUARIO = " + codigoUsuario.ToString() + " AND DS_CLASSIFICACAO LIKE '" + classificacao + "%' AND CD_CONTA_CTB = " + dadoTemp.CodigoContaCTB.ToString() + " AND X_TIPO = 0) WHERE CD_USUARIO = " + codigoUsuario.ToString()
                        + " AND DS_CLASSIFICACAO  = '" + classificacao + "' AND CD_CONTA_CTB = " + dadoTemp.CodigoContaCTB.ToString() + " AND X_TIPO = 0";

                    sWSQL += " UPDATE DBO.TMP_BALANCETE SET VL_CREDITO = (SELECT ISNULL(SUM(VL_CREDITO),0) AS VL_CREDITO FROM DBO.TMP_BALANCETE WHERE CD_USUARIO = " + codigoUsuario.ToString() + " AND DS_CLASSIFICACAO LIKE '" + classificacao + "%' AND CD_CONTA_CTB = " + dadoTemp.CodigoContaCTB.ToString() + " AND X_TIPO = 0) WHERE CD_USUARIO = " + codigoUsuario.ToString()
                        + " AND DS_CLASSIFICACAO  = '" + classificacao + "' AND CD_CONTA_CTB = " + dadoTemp.CodigoContaCTB.ToString() + " AND X_TIPO = 0";

                    sWSQL += " UPDATE DBO.TMP_BALANCETE SET VL_DEBITO  = (SELECT ISNULL(SUM(VL_DEBITO),0)  AS VL_DEBITO  FROM DBO.TMP_BALANCETE WHERE CD_USUARIO = " + codigoUsuario.ToString() + " AND DS_CLASSIFICACAO LIKE '" + classificacao + "%' AND VL_DEBITO  > 0) WHERE CD_USUARIO = " + codigoUsuario.ToString()
                        + " AND DS_CLASSIFICACAO  = '" + classificacao + "' AND CD_CONTA_CTB = " + dadoTemp.CodigoContaCTB.ToString() + " AND X_TIPO = 1";

                    sWSQL += " UPDATE DBO.TMP_BALANCETE SET VL_CREDITO = (SELECT ISNULL(SUM(VL_CREDITO),0) AS VL_CREDITO FROM DBO.TMP_BALANCETE WHERE CD_USUARIO = " + codigoUsuario.ToString() + " AND DS_CLASSIFICACAO LIKE '" + classificacao + "%' AND VL_CREDITO > 0) WHERE CD_USUARIO = " + codigoUsuario.ToString()
                        + " AND DS_CLASSIFICACAO  = '" + classificacao + "' AND CD_CONTA_CTB = " + dadoTemp.CodigoContaCTB.ToString() + " AND X_TIPO = 1";

                }

                // An empty list produces no command.
                if (sWSQL.Length > 0)
                {
                    _repositorioBase.ExecutarComando(sWSQL);
                }

                // Leaves one row per account code for this user and deletes the rest, so accounts
                // that appeared in several entries are reported once.
                _repositorioBase.ExecutarComando(" DELETE FROM TMP_BALANCETE WHERE CD_ID IN(SELECT CD_ID FROM (SELECT ROW_NUMBER() OVER (PARTITION BY CD_CONTA_CTB ORDER BY CD_CONTA_CTB) AS ITEM, CD_ID FROM DBO.TMP_BALANCETE WHERE CD_USUARIO = " + codigoUsuario.ToString() + ") AS ITEM WHERE ITEM > 1)");
            }
        }

        /// <summary>
        /// Runs three blocks in order: roll up the prior balances, insert accounts returned as
        /// having no movement, then copy each prior balance into TMP_BALANCETE.VL_SALDO_ANTERIOR.
        /// </summary>
        private void Balancete_Saldo_Anterior(int codigoUsuario)
        {
            {
                var sWSQL = "";
                // This roll-up has no X_TIPO split; for each row, debit and credit become the sums
                // over the same account and classification prefix.
                List<DadosTempBalanceteSaldoAnterior> dadosTempBalanceteSaldoAnterior = _buscarIntegracaoAgcoServico.ObterBalanceteSaldoAnterior(codigoUsuario);

                foreach (DadosTempBalanceteSaldoAnterior dados in dadosTempBalanceteSaldoAnterior)
                {
                    string classificacao = EscaparTexto(dados.Classificacao);

                    //Cálculo sintético anterior
                    sWSQL +=
                        "UPDATE DBO.TMP_BALANCETE_SALDO_ANTERIOR SET VL_DEBITO  = (SELECT ISNULL(SUM(VL_DEBITO), 0)  AS VL_DEBITO  FROM DBO.TMP_BALANCETE_SALDO_ANTERIOR WHERE CD_USUARIO = " + codigoUsuario.ToString() +
                        " AND DS_CLASSIFICACAO LIKE '" + classificacao + "%' AND CD_CONTA_CTB = " + dados.CodigoContaCTB.ToString() + ") WHERE CD_USUARIO = " + codigoUsuario.ToString() +
                        " AND DS_CLASSIFICACAO  = '" + classificacao + "' AND CD_CONTA_CTB = " + dados.CodigoContaCTB.ToString() + Environment.NewLine;

                    sWSQL +=
                        "UPDATE DBO.TMP_BALANCETE_SALDO_ANTERIOR SET VL_CREDITO = (SELECT ISNULL(SUM(VL_CREDITO), 0) AS VL_CREDITO FROM DBO.TMP_BALANCETE_SALDO_ANTERIOR WHERE CD_USUARIO = " + codigoUsuario.ToString() +
                        " AND DS_CLASSIFICACAO LIKE '" + classificacao + "%' AND CD_CONTA_CTB = " + dados.CodigoContaCTB.ToString() + ") WHERE CD_USUARIO = " + codigoUsuario.ToString() +
                        " AND DS_CLASSIFICACAO  = '" + classificacao + "' AND CD_CONTA_CTB = " + dados.CodigoContaCTB.ToString() + Environment.NewLine;
                }

                if (sWSQL.Length > 0)
                {
                    _repositorioBase.ExecutarComando(sWSQL);
                }
            }

            {
                var sWSQL = "";

                // The rows inserted here exist before the third block runs, so its updates, which
                // match TMP_BALANCETE by account code, also reach these accounts. Tipo is written
                // as a quoted string literal.
                List<DadosTempBalanceteSaldoAnterior> dadosTempBalanceteSaldoAnterior = _buscarIntegracaoAgcoServico.ObterContasSemMovimentacao(codigoUsuario);

                foreach (DadosTempBalanceteSaldoAnterior dado in dadosTempBalanceteSaldoAnterior)
                {
                    //Contas sem movimentação
                    sWSQL +=
                        "INSERT INTO DBO.TMP_BALANCETE (" +
                        "  CD_USUARIO, " +
                        "  CD_CONTA_CTB, " +
                        "  DS_CONTA_CTB, " +
                        "  X_TIPO, " +
                        "  DS_CLASSIFICACAO, " +
                        "  NR_NATUREZA, " +
                        "  CD_EMPRESA)" +
                        "VALUES " +
                        "  (" + codigoUsuario.ToString() +
                        ", " + dado.CodigoContaCTB.ToString() +
                        ", '" + EscaparTexto(dado.DescricaoContaCTB) +
                        "', '" + dado.Tipo.ToString() +
                        "', '" + EscaparTexto(dado.Classificacao) +
                        "', '" + EscaparTexto(dado.NumeroNatureza) +
                        "'," + dado.CodigoEmpresa.ToString() + ")" + System.Environment.NewLine;
                }

                if (sWSQL.Length > 0)
                    _repositorioBase.ExecutarComando(sWSQL);
            }

            {
                var sWSQL = "";

                // The prior rows are read again after the roll-up above, so the values used here
                // are the summed ones.
                List<DadosTempBalanceteSaldoAnterior> dadosPlanoContas = _buscarIntegracaoAgcoServico.ObterBalanceteSaldoAnterior(codigoUsuario);

                foreach (DadosTempBalanceteSaldoAnterior dado in dadosPlanoContas)
                {
                    // Rows with no natureza are skipped. For D the balance is debit minus credit,
                    // and for any other value it is credit minus debit: debit 500 and credit 200
                    // give 300 for D and -300 otherwise.
                    if (dado.NumeroNatureza != null)
                    {
                        if (dado.NumeroNatureza == "D")
                        {
                            sWSQL +=
                                "UPDATE DBO.TMP_BALANCETE SET VL_SALDO_ANTERIOR = " +
                                Convert.ToDouble(dado.ValorDebito - dado.ValorCredito).ToString().Replace(",", ".") +
                                " WHERE CD_USUARIO = " + codigoUsuario.ToString() +
                                " AND CD_CONTA_CTB = " + dado.CodigoContaCTB.ToString() + Environment.NewLine;
                        }
                        else
                        {
                            sWSQL +=
                                "UPDATE DBO.TMP_BALANCETE SET VL_SALDO_ANTERIOR = " +
                                Convert.ToDouble(dado.ValorCredito - dado.ValorDebito).ToString().Replace(",", ".") +
                                " WHERE CD_USUARIO = " + codigoUsuario.ToString() +
                                " AND CD_CONTA_CTB = " + dado.CodigoContaCTB.ToString() + Environment.NewLine;
                        }
                    }
                }

                if (sWSQL.Length > 0)
                    _repositorioBase.ExecutarComando(sWSQL);
            }
        }

        private List<Envio> ObterEnvioIntegracao(DateTime dataLancamento)
        {
            var envio = new List<Envio>();
            
            List<Mivorio.Empresarial.BD.Tabelas.PlanoConta> planoContas = _buscarIntegracaoAgcoServico.ObterContasAgcoVinculada();

            decimal ValorBalancete;
            int contador;
            ValorBalancete = 0;
            planoContas.ForEach(x =>
            {
                contador = 0;
                foreach (var agrupador in planoContas)
                {
                    
                    if (contador > 1)
                    {
                        ValorBalancete = _buscarIntegracaoAgcoServico.TotalValorLancamentoContasAgrupadas(dataLancamento, x.NumeroContaVinculadaAgco.Value, x.NumeroNatureza, x.DescricaoClassificacao, x.NumeroDepartamentoAgco);
                    }
                    else
                    {
                        ValorBalancete = _buscarIntegracaoAgcoServico.TotalValorLancamentoContas(dataLancamento, x.NumeroContaVinculadaAgco.Value, x.NumeroNatureza, x.DescricaoClassificacao);
                    }


                    ValorBalancete = _buscarIntegracaoAgcoServico.TotalValorLancamentos(dataLancamento, x.NumeroContaVinculadaAgco.Value, x.NumeroDepartamentoAgco.Value);
                }

                envio.Add(new Envio
                {
                    BalanceValue = ValorBalancete,
                    DealerHeadOfficeCode = _cnpjEmpresa,
                    DfsPk = new DfsPk
                    {
                        CodeDFSPlan = x.NumeroContaVinculadaAgco.ToString(),
                        DealerBranchCode = _cnpjFilial,
                        PeriodMonth = dataLancamento.Month.ToString(),
                        PeriodYear = dataLancamento.Year.ToString(),
                        SectionCode = x.NumeroDepartamentoAgco.ToString()
                    }
                });
            });

            return envio;
        }

        /// <summary>
        /// Builds the payload that is actually sent, one Envio per linked plan account returned by
        /// ObterContasAgcoVinculada.
        /// </summary>
        private List<Envio> ObterEnvioIntegracao(DateTime dataInicio, DateTime dataFim, int cdUsuario)
        {
            decimal ValorBalancete;
            // Must run before the totals below are read, because it fills this user's temporary
            // tables for the range.
            Balancete(dataInicio, dataFim, cdUsuario);

            var envio = new List<Envio>();

            List<Mivorio.Empresarial.BD.Tabelas.PlanoConta> planoContas = _buscarIntegracaoAgcoServico.ObterContasAgcoVinculada();

            ValorBalancete = 0;            
            planoContas.ForEach(x =>
            {
                // Debit-nature accounts use the debit total at dataFim. Any other nature uses the
                // credit total: a positive result is negated, and a zero or negative one is
                // negated only when the first digit of the linked account number is above 2. For
                // example, 300 becomes -300, -50 on account 31010 becomes 50, and -50 on account
                // 21010 stays -50.
                if (x.NumeroNatureza == 'D')
                {
                    ValorBalancete = _buscarIntegracaoAgcoServico.TotalValorLancamentosDebito(dataFim, x.NumeroContaVinculadaAgco.Value, x.NumeroDepartamentoAgco.Value);
                }
                else
                {
                    ValorBalancete = _buscarIntegracaoAgcoServico.TotalValorLancamentosCredito(dataFim, x.NumeroContaVinculadaAgco.Value, x.NumeroDepartamentoAgco.Value);

                    if (ValorBalancete > 0)
                    {
                        ValorBalancete = ValorBalancete * -1;

                    }                   
                    else if (Convert.ToInt32(x.NumeroContaVinculadaAgco.Value.ToString()[0].ToString()) > 2)
                    {
                        ValorBalancete = ValorBalancete * -1;
                    }
                }

                // A zero balance falls back to the prior-balance totals at dataInicio. On the
                // credit side the result is forced to zero or below: 80 becomes -80, and -80 is
                // turned into 80 and then back to -80.
                if (ValorBalancete == 0)
                {
                    if (x.NumeroNatureza == 'D')
                    {
                        ValorBalancete = _buscarIntegracaoAgcoServico.TotalValorLancamentosDebitoSaldoAnterior(dataInicio, x.NumeroContaVinculadaAgco.Value, x.NumeroDepartamentoAgco.Value);
                    }
                    else
                    {
                        ValorBalancete = _buscarIntegracaoAgcoServico.TotalValorLancamentosCreditoSaldoAnterior(dataInicio, x.NumeroContaVinculadaAgco.Value, x.NumeroDepartamentoAgco.Value) * (-1);

                        if (ValorBalancete > 0)
                        {
                            ValorBalancete = ValorBalancete * -1;
                        }

                    }
                }

                // Month and year come from dataFim, so a range that spans several months is
                // reported under its final month.
                envio.Add(new Envio
                {
                    BalanceValue = ValorBalancete,
                    DealerHeadOfficeCode = _cnpjEmpresa,
                    DfsPk = new DfsPk
                    {
                        CodeDFSPlan = x.NumeroContaVinculadaAgco.ToString(),
                        DealerBranchCode = _cnpjFilial,
                        PeriodMonth = dataFim.Month.ToString(),
                        PeriodYear = dataFim.Year.ToString(),
                        SectionCode = x.NumeroDepartamentoAgco.ToString()
                    }
                });
            });

            return envio;
        }

        public Retorno Enviar(DateTime dataInicio, DateTime dataFim, int cdUsuario)
        {
            // The calls are nested, so building the payload, writing the local file and posting
            // happen in that order on each send.
            return ExecutarRequisicao(ConfigurarRequisicao(ObterEnvioIntegracao(dataInicio, dataFim, cdUsuario)));
        }

        private Retorno ExecutarRequisicao(RestRequest request)
        {
            var response = _api.Execute(request);
            // The result is whatever the response body deserializes into; the status code is not
            // read here.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<Retorno>(response.Content);
        }

        private RestRequest ConfigurarRequisicao(List<Envio> dados)
        {
            // The list is serialized once for the request body and again for the local copy, so
            // both hold the same JSON.
            var request = new RestRequest { RequestFormat = DataFormat.Json, Method = Method.POST };

            request.AddHeader("Content-Type", "application/json");
            request.AddParameter("application/json", Newtonsoft.Json.JsonConvert.SerializeObject(dados), ParameterType.RequestBody);

            // The local copy is written each time a request is built, before it is sent.
            GravarArquivo(Newtonsoft.Json.JsonConvert.SerializeObject(dados));

            return request;
        }

        private void VerificarExistenciaArquivo()
        {
            if (LeitorArquivo.VerificarExistencia(_caminhoArquivo))
            {
                LeitorArquivo.Excluir(_caminhoArquivo);
            }
        }

        private void GerarNovoArquivo(string retorno)
        {
            using (IGravadorArquivo gravadorArquivo = LeitorArquivo.CriarArquivo(_caminhoArquivo))
            {
                gravadorArquivo.GravarLinha(retorno);
            }
        }

        private void GravarArquivo(string retorno)
        {
            // Deleting first and then creating means the file holds only the latest payload,
            // written as one line.
            VerificarExistenciaArquivo();
            GerarNovoArquivo(retorno);
        }
    }
}
