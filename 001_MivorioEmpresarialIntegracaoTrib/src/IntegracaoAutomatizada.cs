/*
 * Picks and starts at most one integration job per call for companies that have automated
 * integration switched on, using a queue table keyed by the session token. The constructor inserts
 * a marker row for the session and keeps its code. VerificarIntegracaoPendente then takes one of
 * two paths: it refreshes the timestamp of an unfinished row this session already has, or it reads
 * the queue and company settings, chooses a company and integration type, and starts the matching
 * integration class as a task. Both paths, and the error path, end by deleting the marker row.
 * _empresa and _integracaoesNaoPermitidas are state shared by the selection methods, the SQL
 * builders and the started task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Mivorio.Empresarial.Repositorio;

using ContextoIntegracao = Mivorio.Empresarial.IntegracaoTributario.ContextoIntegracao;
using IntegracaoTributarioEnum = Mivorio.Empresarial.IntegracaoTributario.Entidades.Enumeradores;

namespace Mivorio.Empresarial.IntegracaoTributario
{
    public class IntegracaoAutomatizada
    {
        #region Atributos
        private string _tokenSessao;
        private int _codigoUsuario;
        /// <summary>
        /// Code that Inserir returned for the marker row; the delete statement removes that row by
        /// this code.
        /// </summary>
        private int _codigoIntegracao;
        private int _codigoEmpresa;
        private int _codigoFilial;
        /// <summary>
        /// Company chosen by RetornarIntegracaoPendente. CalcularDataHoraIntegracao reads it from
        /// inside the started task to look up the initial integration date.
        /// </summary>
        private Empresa _empresa;
        /// <summary>
        /// Integration types that are never picked or queried. It starts with four fixed types, and
        /// VeficarIntegracoesNaoPermitidasEmpresa appends company-specific ones. It feeds
        /// BuscarIntegracaoNova, CalcularQuantidadeIntegracoesPermitidasEmpresa and the NOT IN
        /// filter of the pending query.
        /// </summary>
        private List<TipoIntegracao> _integracaoesNaoPermitidas;
        private readonly RepositorioBase _repositorio = new RepositorioBase();
        #endregion Atributos

        #region Construtores
        public IntegracaoAutomatizada(int codigoUsuario, string tokenSessao)
        {
            _codigoUsuario = codigoUsuario;
            _tokenSessao = tokenSessao;
            // The marker row is inserted first so that every later exit of
            // VerificarIntegracaoPendente has a row to delete.
            _codigoIntegracao = _repositorio.Inserir(RetornarSqlInsercaoAdminstradorIntegracao());
            InicializarListaIntegracoesNaoPermitidas();
        }        
        #endregion Construtores

        #region Metodos Privados
        private Integracao BuscarIntegracaoNova(Empresa empresa, IEnumerable<dynamic> integracoes)
        {
            var tipoIntegracao = TipoIntegracao.Nenhuma;
            
            // Values are tried in the order Enum.GetValues yields them, with excluded types
            // skipped. The first type that has no queue row for this company and branch wins. If
            // every allowed type already has a row, the result keeps Nenhuma, which
            // IniciarIntegracao does not start.
            foreach (TipoIntegracao tipo in Enum.GetValues(typeof(TipoIntegracao)).Cast<TipoIntegracao>().ToList().FindAll(x => !_integracaoesNaoPermitidas.Contains(x)))
            {
                // GetHashCode stands in for the enum's numeric value here, matched against the
                // numeric Tipointegracao column.
                if (integracoes.ToList().Find(x => x.Tipointegracao == tipo.GetHashCode() && x.CodigoEmpresa == empresa.Codigo && x.CodigoFilial == empresa.CodigoFilial) == null)
                {
                    tipoIntegracao = tipo;
                    break;
                }
            }
            return new Integracao() { Empresa = empresa, TipoIntegracao = tipoIntegracao };
        }

        /// <summary>
        /// Returns the first company whose count of queue rows is below its allowed count. For
        /// example, allowed 3 with 2 rows qualifies, and allowed 3 with 3 rows does not. Returns
        /// null when none qualifies.
        /// </summary>
        private Empresa BuscarEmpresaIntegracaoFaltando(IEnumerable<Empresa> empresas, List<dynamic> integracoes)
        {
            foreach (var empresa in empresas)
            {
                if (integracoes.FindAll(x => x.CodigoEmpresa == empresa.Codigo && x.CodigoFilial == empresa.CodigoFilial).Count() < CalcularQuantidadeIntegracoesPermitidasEmpresa(empresa))
                {
                    return empresa;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first company with no row at all in the fetched queue rows, or null.
        /// RetornarIntegracaoPendente tries this before BuscarEmpresaIntegracaoFaltando.
        /// </summary>
        private Empresa BuscarEmpresaSemIntegracao(IEnumerable<Empresa> empresas, List<dynamic> integracoes)
        {
            foreach (var empresa in empresas)
            {
                if (integracoes.Find(x => x.CodigoEmpresa == empresa.Codigo && x.CodigoFilial == empresa.CodigoFilial) == null)
                {
                    return empresa;
                }
            }
            return null;
        }

        public int CalcularQuantidadeIntegracoesPermitidasEmpresa(Empresa empresa)
        {
            var quantidadeIntegracoesNaoPermitidasEmpresaParam = 0;
            // A company without grouped duplicates loses both grouped types, the same two that
            // VeficarIntegracoesNaoPermitidasEmpresa excludes.
            quantidadeIntegracoesNaoPermitidasEmpresaParam += empresa.ConfiguracaoDuplicatasAgrupadas == 0 ? 2 : 0;
            // Separate accounts keeps both plain duplicate types (0 lost). A value of 0 loses two,
            // and any other value loses one.
            quantidadeIntegracoesNaoPermitidasEmpresaParam += (empresa.ConfiguracaoDuplicatas != (int)IntegracaoTributarioEnum.DuplicatasIntegracao.IntegrarContasSeparadas) ? empresa.ConfiguracaoDuplicatas == 0 ? 2 : 1 : 0;

            // Example: grouped 0 and ConfiguracaoDuplicatas 0 give 2 + 2 = 4 lost. With the four
            // base exclusions, the result is the enum's member count minus 8. This runs before the
            // company's own types are appended to the list, so the list count here is the base
            // four on a fresh instance.
            return Enum.GetValues(typeof(TipoIntegracao)).Length - (quantidadeIntegracoesNaoPermitidasEmpresaParam + _integracaoesNaoPermitidas.Count());

        }

        /// <summary>
        /// Builds the start (dataInicial true) or end bound passed to the integration task. Both
        /// bounds are null when the company has no daily hour.
        /// </summary>
        public DateTime? CalcularDataHoraIntegracao( TimeSpan? horaIntegracao, bool dataInicial)
        {
            var sqlBuscarDataIntegracaoInicial = string.Format("SELECT DT_INICIAL_INTEGRACAO FROM TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO WHERE CD_EMPRESA = {0} AND CD_FILIAL = {1}", _empresa.Codigo, _empresa.CodigoFilial);
            // The start bound comes from the company's configured initial date. The end bound is
            // the current time.
            var dataAtual = dataInicial ? Mivorio.Empresarial.DBO.RepositorioBaseEmpresarial.ObterInstancia.BuscarPorQuery<DateTime>(sqlBuscarDataIntegracaoInicial) : DateTime.Now;
            // A missing initial date reads back as MinValue or earlier and falls back to now.
            dataAtual = dataInicial &&  dataAtual <= DateTime.MinValue ? DateTime.Now : dataAtual;
            // The start bound is moved back one day, so the run covers at least the previous day.
            dataAtual = dataInicial ? dataAtual.AddDays(-1) : dataAtual;

            // The hour, minute and second parts of the daily time are added to the date as it
            // stands.
            return horaIntegracao != null ? dataAtual.AddHours(horaIntegracao.Value.Hours).AddMinutes(horaIntegracao.Value.Minutes).AddSeconds(horaIntegracao.Value.Seconds) : null;
        }

        private void InicializarListaIntegracoesNaoPermitidas()
        {
            // These four types are excluded for every company, so BuscarIntegracaoNova never
            // creates them and the pending query never returns rows of these types.
            _integracaoesNaoPermitidas = new List<TipoIntegracao>() { TipoIntegracao.Nenhuma,TipoIntegracao.Administrador, TipoIntegracao.DuplicatasPagarBaixas, TipoIntegracao.DuplicatasReceberBaixas };
        }

        private void IniciarIntegracao(Integracao integracao)
        {
            IIntegracao contextoIntegracao = null;
            // No candidate was found, so nothing is started.
            if (integracao == null) return;
            // Types without a case, such as Nenhuma or Administrador, leave contextoIntegracao
            // null and start nothing.
            switch (integracao.TipoIntegracao)
            {
                case TipoIntegracao.TributosDebito:
                    contextoIntegracao = new IntegracaoTributosDebitos(integracao.Empresa.Codigo, integracao.Empresa.CodigoFilial, _codigoUsuario, _tokenSessao, null);
                    break;
                case TipoIntegracao.TributosCredito:
                    contextoIntegracao = new IntegracaoTributosCreditos(integracao.Empresa.Codigo, integracao.Empresa.CodigoFilial, _codigoUsuario, _tokenSessao, null);
                    break;
                case TipoIntegracao.DuplicatasPagar:
                case TipoIntegracao.DuplicatasReceber:
                    contextoIntegracao = new IntegracaoDuplicatas(integracao.Empresa.Codigo, integracao.Empresa.CodigoFilial, _codigoUsuario, _tokenSessao, integracao.TipoIntegracao, null);
                    break;
                case TipoIntegracao.DuplicatasPagarBaixas:
                case TipoIntegracao.DuplicatasReceberBaixas:
                    // The two settlement types share one class and differ only in the
                    // OrigemDuplicata they pass: Pagar for DuplicatasPagarBaixas, otherwise
                    // Receber.
                    contextoIntegracao = new IntegracaoDuplicatasBaixa(integracao.Empresa.Codigo, integracao.Empresa.CodigoFilial, _codigoUsuario, _tokenSessao, (OrigemDuplicata)(integracao.TipoIntegracao == TipoIntegracao.DuplicatasPagarBaixas ? (int)OrigemDuplicata.Pagar : (int)OrigemDuplicata.Receber), null);
                    break;
                case TipoIntegracao.DuplicatasAgrupadasContasAReceber:
                    contextoIntegracao = new IntegracaoDuplicatasAgrupadas(integracao.Empresa.Codigo, integracao.Empresa.CodigoFilial, _codigoUsuario, _tokenSessao, TipoIntegracao.DuplicatasAgrupadasContasAReceber, null);
                    break;
                case TipoIntegracao.DuplicatasAgrupadasContasAPagar:
                    contextoIntegracao = new IntegracaoDuplicatasAgrupadas(integracao.Empresa.Codigo, integracao.Empresa.CodigoFilial, _codigoUsuario, _tokenSessao, TipoIntegracao.DuplicatasAgrupadasContasAPagar, null);
                    break;
                case TipoIntegracao.ExportacaoDuplicataSaida:
                    contextoIntegracao = new ContextoIntegracao.IntegracaoExportacaoDuplicataSaida(integracao.Empresa.Codigo, integracao.Empresa.CodigoFilial, _codigoUsuario, _tokenSessao, TipoIntegracao.ExportacaoDuplicataSaida, null);
                    break;
            }
            // The task is not awaited. VerificarIntegracaoPendente goes on to delete its marker
            // row while the integration runs, and exceptions inside the task do not reach its
            // catch.
            if (contextoIntegracao != null)
                Task.Factory.StartNew(() => contextoIntegracao.ExecutarIntegracaoCompleta(CalcularDataHoraIntegracao(integracao.Empresa.HoraIntegracaoDiaria, true), CalcularDataHoraIntegracao(integracao.Empresa.HoraIntegracaoDiaria, false)));

        }

        private Integracao RetornarIntegracaoPendente()
        {
            // Rows are limited to this session token and to allowed types. Each carries the
            // seconds since its last update and a situacao, where 2 means due.
            IEnumerable<dynamic> integracoesPendentes = _repositorio.BuscarTodosPorQuery(RetornarSqlVerificacaoIntegracaoPendente());
            // Only companies that are switched on and whose daily hour has passed (or have no hour
            // set) are candidates.
            var empresas = _repositorio.BuscarTodosPorQuery<Empresa>(RetornarSqlPesquisaEmpresas()).ToList();

            // A company with no row at all takes precedence over one with only some of its allowed
            // types. Both lists come from the same query result.
            _empresa = BuscarEmpresaSemIntegracao(empresas, integracoesPendentes.ToList()) ?? BuscarEmpresaIntegracaoFaltando(empresas, integracoesPendentes.ToList());

            if (_empresa != null)
            {
                // The company's own exclusions are appended before BuscarIntegracaoNova reads the
                // list.
                VeficarIntegracoesNaoPermitidasEmpresa(_empresa);
                return BuscarIntegracaoNova(_empresa, integracoesPendentes);
            }
            else
            {
                //Caso nao encontre nenhuma nova integração para uma empresa, pega a empresa que está desatualizada a mais tempo
                var integracaoAntiga = integracoesPendentes.ToList().OrderByDescending(x => x.DataAtualizacao).ToList().Find(x => x.situacao == 2);
                // DataAtualizacao is seconds since the row's last update, so the descending sort
                // puts the longest-idle row first, and Find takes the first one marked due. The ?.
                // lets this lookup run when no due row exists.
                _empresa = empresas.ToList().Find(x => x.Codigo == integracaoAntiga?.CodigoEmpresa && x.CodigoFilial == integracaoAntiga?.CodigoFilial);

                // A due row whose company isn't in the candidate list, for example because its
                // daily hour hasn't passed yet, yields nothing.
                if (integracaoAntiga == null || _empresa == null) { return null; }
                return new Integracao() { Empresa = _empresa, TipoIntegracao = (TipoIntegracao)integracaoAntiga.Tipointegracao };
            }
        }

        private void VeficarIntegracoesNaoPermitidasEmpresa(Empresa empresa)
        {
            // DuplicatasPagar is allowed only when the company integrates payables only or keeps
            // separate accounts. The receivables check below mirrors it.
            if (empresa.ConfiguracaoDuplicatas != (int)IntegracaoTributarioEnum.DuplicatasIntegracao.IntegrarApenasPagar &&
              empresa.ConfiguracaoDuplicatas != (int)IntegracaoTributarioEnum.DuplicatasIntegracao.IntegrarContasSeparadas)
            {
                _integracaoesNaoPermitidas.Add(TipoIntegracao.DuplicatasPagar);
            }

            if (empresa.ConfiguracaoDuplicatas != (int)IntegracaoTributarioEnum.DuplicatasIntegracao.IntegrarApenasReceber &&
                empresa.ConfiguracaoDuplicatas != (int)IntegracaoTributarioEnum.DuplicatasIntegracao.IntegrarContasSeparadas)
            {
                _integracaoesNaoPermitidas.Add(TipoIntegracao.DuplicatasReceber);
            }

            // Matches the SQL case: grouped is 0 only when neither grouping flag is set.
            if (empresa.ConfiguracaoDuplicatasAgrupadas == 0)
            {
                _integracaoesNaoPermitidas.Add(TipoIntegracao.DuplicatasAgrupadasContasAReceber);
                _integracaoesNaoPermitidas.Add(TipoIntegracao.DuplicatasAgrupadasContasAPagar);
            }
        }
        #endregion Metodos Privados

        #region Metodos Publicos
        public void VerificarIntegracaoPendente()
        {
            try
            {
                // A non-null code means this session already has an unfinished, non-marker row, so
                // no new integration is chosen.
                var codigoIntegracaoUsuario = _repositorio.BuscarPorQuery<int?>(RetornarSqlBuscarIntegracaoSessao());
                if (codigoIntegracaoUsuario != null)
                {
                    // Refreshing DT_ATUALIZACAO keeps that row from counting as idle in the
                    // pending query's four-cycle test.
                    _repositorio.Query(RetornarSqlAtualizacaoDataIntegracaoUsuario(codigoIntegracaoUsuario.Value));
                }
                else
                {
                    IniciarIntegracao(RetornarIntegracaoPendente());
                }

                // The marker row is removed on success as well as in the catch below, so it lasts
                // only for a single call.
                _repositorio.Query(RetornarSqlExclusaoAdminstradorIntegracao());
            }
            catch (Exception exs)
            {
                _repositorio.Query(RetornarSqlExclusaoAdminstradorIntegracao());
                Log.GravarLog("[ADM]Erro: " + exs.Message);
            }
        }

        #endregion Metodos Públicos

        #region Metodos SQL

        /// <summary>
        /// Doubles single quotes so that the token can sit inside a quoted SQL literal. Null stays
        /// null.
        /// </summary>
        private static string EscaparValorSql(string valor)
        {
            return valor?.Replace("'", "''");
        }

        private String RetornarSqlAtualizacaoDataIntegracaoUsuario(int codigoIntegracao)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("UPDATE TBL_EMPRESAS_INTEGRACAO_FILA_AUTOMATIZADA");
            // The "s" format writes the sortable form, for example 2020-01-31T14:05:00.
            sql.AppendLine("SET DT_ATUALIZACAO = '" + DateTime.Now.ToString("s") + "'");
            sql.AppendLine(string.Format("WHERE CD_CODIGO = {0} ", codigoIntegracao));
            return sql.ToString();
        }

        private String RetornarSqlPesquisaEmpresas()
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("SELECT CD_EMPRESA as Codigo,");
            sql.AppendLine("       CD_FILIAL as CodigoFilial,");
            sql.AppendLine("       NR_IMPORTAR_DUPLICATAS as ConfiguracaoDuplicatas,");
            // The company counts as grouped (1) when either the card-grouping flag or the
            // import-without-duplicate flag is set.
            sql.AppendLine("\t   Case");
            sql.AppendLine("\t     when X_AGRUPAR_DUPLICATAS_CARTAO = 1 or X_IMPORTAR_LANCAMENTO_SEM_DUPLICATA = 1 ");
            sql.AppendLine("\t\t then 1");
            sql.AppendLine("\t   else ");
            sql.AppendLine("\t    0");
            sql.AppendLine("\t   end as ConfiguracaoDuplicatasAgrupadas,");
            sql.AppendLine("      X_INTEGRACAO_AUTOMATIZADA as UsaIntegracaoAutomatizada,");
            sql.AppendLine("      HR_INTEGRACAO_DIARIA as HoraIntegracaoDiaria");
            sql.AppendLine("FROM TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO WITH (NOLOCK) ");
            sql.AppendLine("WHERE X_INTEGRACAO_AUTOMATIZADA = 1 AND");
            sql.AppendLine("     ((HR_INTEGRACAO_DIARIA IS NOT NULL AND");
            sql.AppendLine("      CONVERT(TIME,CURRENT_TIMESTAMP) >= HR_INTEGRACAO_DIARIA) OR");
            sql.AppendLine("       HR_INTEGRACAO_DIARIA is null)");

            return sql.ToString();
        }

        private String RetornarSqlBuscarIntegracaoSessao()
        {
            StringBuilder sql = new StringBuilder();
            // Filters out the marker type and finished rows, so only a running job of this session
            // matches.
            sql.AppendLine("SELECT ISNULL(CD_CODIGO,0) ");
            sql.AppendLine("FROM TBL_EMPRESAS_INTEGRACAO_FILA_AUTOMATIZADA WITH (NOLOCK) ");
            sql.AppendLine("WHERE DS_ID_SESSAO = '" + EscaparValorSql(_tokenSessao) + "' AND ");
            sql.AppendLine("      X_FINALIZADA = 0 AND");
            sql.AppendLine(string.Format("      NR_TIPO_INTEGRACAO <> {0}",(int)TipoIntegracao.Administrador));

            return sql.ToString();
        }

        private String RetornarSqlExclusaoAdminstradorIntegracao()
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("DELETE FROM TBL_EMPRESAS_INTEGRACAO_FILA_AUTOMATIZADA");
            // Besides this instance's own marker, this also removes any type-0 row whose last
            // update is 10 or more seconds old.
            sql.AppendLine(string.Format("WHERE CD_CODIGO = {0} OR ", _codigoIntegracao));
            sql.AppendLine("      (NR_TIPO_INTEGRACAO = 0 AND");
            sql.AppendLine("       DATEDIFF(second,tbl_empresas_integracao_fila_automatizada.DT_ATUALIZACAO,CURRENT_TIMESTAMP) >= 10)");

            return sql.ToString();

        }

        private String RetornarSqlInsercaoAdminstradorIntegracao()
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("INSERT INTO TBL_EMPRESAS_INTEGRACAO_FILA_AUTOMATIZADA(CD_EMPRESA,DS_ID_SESSAO     ,NR_TIPO_INTEGRACAO                         ,X_FINALIZADA,DT_CADASTRO                   ,DT_ATUALIZACAO                )");
            // The marker row has no company, is not finished, and has its creation and update
            // times set to now.
            sql.AppendLine(string.Format("                                              VALUES(null      ,'{0}',{1},0           ,'{2}','{3}')", EscaparValorSql(_tokenSessao), (int)TipoIntegracao.Administrador, DateTime.Now.ToString("s"), DateTime.Now.ToString("s")));
            return sql.ToString();
        }

        private String RetornarSqlVerificacaoIntegracaoPendente()
        {           
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("SELECT NR_TIPO_INTEGRACAO as Tipointegracao,");            
            // DataAtualizacao is an elapsed time in seconds, not a date.
            sql.AppendLine("       DATEDIFF(second,tbl_empresas_integracao_fila_automatizada.DT_ATUALIZACAO,CURRENT_TIMESTAMP) as DataAtualizacao,");
            sql.AppendLine("        TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO.CD_EMPRESA as CodigoEmpresa,");
            sql.AppendLine("        TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO.CD_FILIAL as CodigoFilial,");
            sql.AppendLine("\t\tCase ");
            sql.AppendLine("\t\t  when (");
            sql.AppendLine("\t             (");
            sql.AppendLine("\t\t            TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO.HR_INTEGRACAO_DIARIA is not null AND ");
            // With a daily hour: the row is due once that time has passed today and the last
            // finish is missing, lies on an earlier calendar day (DATEDIFF DAY counts midnight
            // crossings), or happened at or before the daily time.
            sql.AppendLine("\t                CONVERT(time,CURRENT_TIMESTAMP) >= TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO.HR_INTEGRACAO_DIARIA AND");
            sql.AppendLine("\t  \t           (");
            sql.AppendLine("\t\t               DT_FINALIZACAO IS NULL OR");
            sql.AppendLine("\t\t               DATEDIFF(DAY,DT_FINALIZACAO,CURRENT_TIMESTAMP) >= 1 OR");
            sql.AppendLine("\t\t               CONVERT(TIME,DT_FINALIZACAO) <= TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO.HR_INTEGRACAO_DIARIA");
            sql.AppendLine("\t\t            )");
            sql.AppendLine("\t\t         )");
            sql.AppendLine("\t\t         OR");
            sql.AppendLine("\t\t         (");
            sql.AppendLine("                    TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO.X_INTEGRACAO_AUTOMATIZADA = 1 AND TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO.HR_INTEGRACAO_DIARIA is null AND");
            sql.AppendLine("\t\t            (");
            sql.AppendLine("\t\t         \t  (");
            sql.AppendLine("\t\t                 x_finalizada = 0 AND ");
            // Without a daily hour, VL_PERIODO_CICLO is used as minutes. With 5, an unfinished row
            // is due after 1200 seconds idle (four cycles), and a finished one is due 300 seconds
            // after it finished.
            sql.AppendLine("\t\t                 DATEDIFF(second,tbl_empresas_integracao_fila_automatizada.DT_ATUALIZACAO,CURRENT_TIMESTAMP) >= ((60  * VL_PERIODO_CICLO) * 4)");
            sql.AppendLine("\t\t               )");
            sql.AppendLine("\t\t         \t  OR");
            sql.AppendLine("\t\t         \t  (");
            sql.AppendLine("\t\t         \t    X_FINALIZADA = 1 AND");
            sql.AppendLine("\t\t                 DATEDIFF(second,tbl_empresas_integracao_fila_automatizada.DT_FINALIZACAO,CURRENT_TIMESTAMP) >= (60 * VL_PERIODO_CICLO)");
            sql.AppendLine("\t\t         \t  )");
            sql.AppendLine("\t\t           )");
            sql.AppendLine("                 )");
            sql.AppendLine("\t           )");
            sql.AppendLine("\t\t then 2");
            sql.AppendLine("\t    else");
            sql.AppendLine("\t\t  1");
            sql.AppendLine("\t end as situacao");
            sql.AppendLine("");
            sql.AppendLine("FROM tbl_empresas_integracao_fila_automatizada WITH (NOLOCK) ");
            sql.AppendLine("INNER JOIN TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO WITH (NOLOCK) ON TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO.CD_EMPRESA = tbl_empresas_integracao_fila_automatizada.CD_EMPRESA AND ");
            sql.AppendLine("                                                    TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO.CD_FILIAL = tbl_empresas_integracao_fila_automatizada.CD_FILIAL");
            // The NOT IN list reflects _integracaoesNaoPermitidas at build time, so
            // company-specific exclusions added earlier on this instance also apply. Types 20 and
            // above are dropped too.
            sql.AppendLine("WHERE nr_tipo_integracao not in(" + String.Join(", ", _integracaoesNaoPermitidas.Select(x => x.GetHashCode())) + ") AND");
            sql.AppendLine("      TBL_EMPRESAS_CONFIGURACOES_INTEGRACAO.CD_FILIAL is not null \tAND NR_TIPO_INTEGRACAO < 20 AND DS_ID_SESSAO like '" + EscaparValorSql(_tokenSessao) + "'");
            // Rows with situacao 1 sort before due ones. Within each group, the longest-idle rows
            // come first.
            sql.AppendLine("ORDER BY situacao,DataAtualizacao desc");

            return sql.ToString();
        }
        #endregion Metodos SQL
    }

}
