/*
 * Keeps a local currency catalogue and its exchange quotes in step with a remote quotation service
 * reached over HTTP through RestSharp. Each response body is parsed twice: first as a
 * RespostaRequisicaoBigData envelope, then its Dados payload is turned back into text and parsed
 * as Moeda or CotacaoMoeda objects. Changes go back to the database as SQL text built by the
 * RetornarSql… helpers and run through the single repository the instance holds.
 * AtualizarTodasCotacoes drives the bulk refresh, and BuscarCotacaoMoeda refreshes one currency.
 * The user code given to the constructor is stamped into the user columns of the currency and
 * quote rows written.
 */
using Newtonsoft.Json;
using Mivorio.Empresarial.Dominio.Entidades;
using Mivorio.Empresarial.Repositorio;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;

namespace Mivorio.Empresarial.Servico
{
    public class FinanceiroMoeda
    {
        /// <summary>
        /// Set once by the constructor and written into CD_USUARIO and CD_USUARIOAT by the insert
        /// and update builders.
        /// </summary>
        private int _codigoUsuario;
        
        /// <summary>
        /// Set only by RealizarRequisicaoCotacaoMoeda, so it stays null after a bulk refresh until
        /// a single-currency lookup succeeds.
        /// </summary>
        public CotacaoMoeda CotacaoMoeda { get; private set; }
        /// <summary>
        /// One repository instance serves every read and write made by this object.
        /// </summary>
        private RepositorioBase _repositorio = new RepositorioBase();

        public FinanceiroMoeda(int codigoUsuario)
        {            
            _codigoUsuario = codigoUsuario;
        }     
        
        /// <summary>
        /// Runs one statement per currency, and each statement inserts only when the code is
        /// absent, so repeated runs add no duplicates. An empty list writes nothing.
        /// </summary>
        private void CadastrarMoedas(List<Moeda> moedas)
        {
            foreach (Moeda item in moedas)
            {
                this._repositorio.Query(this.RetornarSqlInsercaoMoeda(item));
            }
        }        

        /// <summary>
        /// Tries up to five days, starting yesterday, and returns the first day that has a quote.
        /// The code is zero-padded, so 61 is sent as "061", and the date is sent as day/month/year.
        /// If yesterday and the day before come back with an empty payload, the quote from three
        /// days ago is used.
        /// </summary>
        private CotacaoMoeda RealizarRequisicaoCotacaoMoeda(int codigoMoeda)
        {
            string urlMoedaBigData = @"https://api.cambio.example/api/v1/Moeda/PegarCotacao?codBancoCentral={0}&dataCotacao={1}";
            // Runs with i = -1, -2, -3, -4 and -5, giving five attempts in all.
            for (int i = -1; i >= -5; i--)
            {
                IRestClient client = new RestClient(string.Format(urlMoedaBigData, codigoMoeda.ToString("000"), DateTime.Now.AddDays(i).ToString("dd/MM/yyyy")));
                IRestResponse resposta = client.Execute(new RestRequest(Method.GET));

                // A successful response can still carry an empty payload. Without the content
                // check that null payload would reach Dados.ToString() and the loop would not move
                // on to an earlier day.
                if (resposta.StatusCode == HttpStatusCode.OK && resposta.Content.Contains(@"""data"":null") == false)
                {
                    // The Dados object is written back out as JSON text and parsed again as a
                    // CotacaoMoeda, and the result is also cached in the property.
                    this.CotacaoMoeda = JsonConvert.DeserializeObject<CotacaoMoeda>(JsonConvert.DeserializeObject<RespostaRequisicaoBigData>(resposta.Content).Dados.ToString());
                    return this.CotacaoMoeda;
                }                    
            }

            // Reached only after all five days failed or had no quote.
            throw new Exception(string.Format("Falha na requisição da cotação da moeda {0}", codigoMoeda));
        }
        
        /// <summary>
        /// Downloads the whole currency list for CadastrarMoedas. Any status other than OK throws,
        /// so nothing is inserted.
        /// </summary>
        private List<Moeda> RealizarRequisicaoMoedas()
        {
            IRestClient client = new RestClient(@"https://api.cambio.example/api/v1/Moeda/PegarMoedas");
            IRestResponse resposta = client.Execute(new RestRequest(Method.GET));

            if (resposta.StatusCode == HttpStatusCode.OK)
                return   JsonConvert.DeserializeObject<List<Moeda>>(JsonConvert.DeserializeObject<RespostaRequisicaoBigData>(resposta.Content).Dados.ToString());
            else
                throw new Exception("Falha na requisição de todas as moedas");            
        }
        
        /// <summary>
        /// Asks only for yesterday's quotes, with no fallback to earlier days as the
        /// single-currency request has. Any status other than OK throws.
        /// </summary>
        private List<CotacaoMoeda> RealizarRequisicaoCotacoes()
        {
            string urlMoedaBigData = @"https://api.cambio.example/api/v1/Moeda/PegarCotacoes?dataCotacao={0}";

            IRestClient client = new RestClient(string.Format(urlMoedaBigData, DateTime.Now.AddDays(-1).ToString("dd/MM/yyyy")));
            IRestResponse resposta = client.Execute(new RestRequest(Method.GET));

            if (resposta.StatusCode == HttpStatusCode.OK)
                return JsonConvert.DeserializeObject<List<CotacaoMoeda>>(JsonConvert.DeserializeObject<RespostaRequisicaoBigData>(resposta.Content).Dados.ToString());
            else
                throw new Exception("Falha na requisição de todas as cotações");
        }   
        
        /// <summary>
        /// Does nothing unless the automatic-update setting is on. Quotes and the list of linked
        /// currencies are read first. Next the catalogue is filled, because the per-currency writes
        /// and the final loop update rows in TBL_FINANCEIRO_MOEDAS_BANCO_CENTRAL, and those rows
        /// must exist for the updates to land. An exception from any step stops the run before the
        /// timestamp is written.
        /// </summary>
        public void AtualizarTodasCotacoes()
        {
            // The settings SELECT has no WHERE clause, so the row used depends on how
            // BuscarPorQuery picks from the result.
            var configuracoesCotacaoMoeda = this._repositorio.BuscarPorQuery<ConfiguracoesCotacaoMoeda>(this.RetornarPesquisaConfiguracao());

            if (configuracoesCotacaoMoeda.AtualizarMoedaAutomaticamente)
            {
                List<CotacaoMoeda> cotacoes = this.RealizarRequisicaoCotacoes();
                // Rows come back as dynamic objects, and the loop reads them through the
                // CodigoMoeda and CodigoMoedaBancoCentral aliases set in
                // RetornarSqlMoedasAtualizar.
                IEnumerable<dynamic> moedasAtualizar = this._repositorio.BuscarTodosPorQuery(this.RetornarSqlMoedasAtualizar());

                this.CadastrarTodasMoedas();

                foreach (var moedaAtualizar in moedasAtualizar)
                {
                    // The service returns the central-bank code as text padded to three digits, so
                    // the database integer is padded the same way before matching; with no match
                    // itemCotacao is null and the currency is skipped in this pass.
                    var itemCotacao = cotacoes.Find(x => x.CodigoMoedaBancoCentral == moedaAtualizar.CodigoMoedaBancoCentral.ToString("000"));
                    if (itemCotacao == null)
                        continue;
                    // Inserts or updates that day's quote row, and in the same batch refreshes the
                    // last-quote columns of the catalogue row.
                    this._repositorio.Query(this.RetornarSqlInserirAtualizarCotacao(moedaAtualizar.CodigoMoeda, itemCotacao));

                    // Contracts, fixed values and variable values are revalued only when the
                    // second setting flag is on, and only for currencies that found a quote.
                    if (configuracoesCotacaoMoeda.AtualizarContratosAutomaticamente)
                    {
                        _repositorio.Query(this.RetornarSqlAtualizacaoContratos(moedaAtualizar.CodigoMoeda, itemCotacao));
                        _repositorio.Query(this.RetornarSqlAtualizacaoServicosFixos(moedaAtualizar.CodigoMoeda, itemCotacao));
                        _repositorio.Query(this.RetornarSqlAtualizacaoServicosVariavies(moedaAtualizar.CodigoMoeda, itemCotacao));
                    }
                }
                
                // Updates the last-quote columns for every quote returned, including currencies
                // not linked in TBL_FINANCEIRO_MOEDAS. Matched currencies get this update a second
                // time.
                cotacoes.ForEach(x => this._repositorio.Query(this.RetornarSqlAtualizacaoCotacaoMoeda(x)));                
                // Written last, so it marks only runs that got through every earlier step.
                this._repositorio.Query($@"UPDATE TBL_CONFIGURACOES_PADRAO_SISTEMA SET DT_ATUALIZACAO_COTACAO = CURRENT_TIMESTAMP");
            }
        }
        
        /// <summary>
        /// If the currency has no central bank code, the call does nothing. The exception is raised
        /// only when the caller passes that exact form name. Request failures from
        /// RealizarRequisicaoCotacaoMoeda propagate either way.
        /// </summary>
        public void BuscarCotacaoMoeda(int codigoMoeda, string formularioChamou = "")
        {
            // Null when the currency has no central bank code.
            int? moedaBancoCentral = this._repositorio.BuscarPorQuery<int?>(this.RetornarSqlPesquisaMoeda(codigoMoeda));

            if (moedaBancoCentral != null)
                this._repositorio.Query(this.RetornarSqlInserirAtualizarCotacao(codigoMoeda, this.RealizarRequisicaoCotacaoMoeda(moedaBancoCentral.Value)));
            else if (moedaBancoCentral == null && formularioChamou == "frm_Financeiro_Moedas_Cotacao")
                throw new Exception("Para efetuar a busca da cotação no BC, é necessário que seja informado a Moeda Banco Central no cadastro.");
        }
        
        /// <summary>
        /// Public so the catalogue can be filled on its own. AtualizarTodasCotacoes also calls it.
        /// </summary>
        public void CadastrarTodasMoedas()
        {
            this.CadastrarMoedas(this.RealizarRequisicaoMoedas());
        }
        
        /// <summary>
        /// Active contracts in the currency get VL_CONTRATO = VL_CONVERTIDO × sale rate, rounded to
        /// 2 places; 100 × 5.1234 gives 512.34. The rate is formatted with the current culture, and
        /// any comma is turned into a dot so that the SQL literal reads 5.1234, not 5,1234.
        /// </summary>
        private string RetornarSqlAtualizacaoContratos(int codigoMoeda, CotacaoMoeda cotacao)
        {
            StringBuilder builder = new StringBuilder();

            builder.AppendLine("UPDATE TBL_CONTRATOS_GESTAO");
            builder.AppendLine($@"   SET VL_CONTRATO = round((VL_CONVERTIDO * {cotacao.ValorVenda.ToString().Replace(",", ".")}),2),");
            builder.AppendLine($@"       VL_COTACAO = {cotacao.ValorVenda.ToString().Replace(",", ".")}");
            builder.AppendLine($@"WHERE CD_MOEDA = {codigoMoeda} AND X_ATIVO = 1");

            return builder.ToString();
        }
         
        /// <summary>
        /// Applies the same formula to VL_VALOR of active fixed-value rows whose parent contract,
        /// joined on CD_CONTRATO, is active.
        /// </summary>
        private string RetornarSqlAtualizacaoServicosFixos(int codigoMoeda, CotacaoMoeda cotacao)
        {
            StringBuilder builder = new StringBuilder();

            builder.AppendLine("UPDATE TBL_CONTRATOS_GESTAO_VALORES_FIXOS");
            builder.AppendLine($@"   SET VL_VALOR = round((TBL_CONTRATOS_GESTAO_VALORES_FIXOS.VL_CONVERTIDO * {cotacao.ValorVenda.ToString().Replace(",", ".")}),2)");
            builder.AppendLine($@"FROM TBL_CONTRATOS_GESTAO_VALORES_FIXOS");
            builder.AppendLine($@"INNER JOIN TBL_CONTRATOS_GESTAO ON TBL_CONTRATOS_GESTAO.CD_CONTRATO = TBL_CONTRATOS_GESTAO_VALORES_FIXOS.CD_CONTRATO AND");
            builder.AppendLine($@"                                   TBL_CONTRATOS_GESTAO.X_ATIVO = 1");
            builder.AppendLine($@"WHERE CD_MOEDA = {codigoMoeda} AND TBL_CONTRATOS_GESTAO_VALORES_FIXOS.X_ATIVO = 1");

            return builder.ToString();
        }

        /// <summary>
        /// Applies the same formula to VL_UNITARIO of active variable-value rows. The join to the
        /// parent contract goes through CD_CONTRATO_VINCULADO instead of CD_CONTRATO.
        /// </summary>
        private string RetornarSqlAtualizacaoServicosVariavies(int codigoMoeda, CotacaoMoeda cotacao)
        {
            StringBuilder builder = new StringBuilder();

            builder.AppendLine("UPDATE TBL_CONTRATOS_GESTAO_VALORES_VARIAVEIS");
            builder.AppendLine($@"   SET VL_UNITARIO = round((TBL_CONTRATOS_GESTAO_VALORES_VARIAVEIS.VL_CONVERTIDO * {cotacao.ValorVenda.ToString().Replace(",", ".")}),2)");
            builder.AppendLine($@"FROM TBL_CONTRATOS_GESTAO_VALORES_VARIAVEIS");
            builder.AppendLine($@"INNER JOIN TBL_CONTRATOS_GESTAO ON TBL_CONTRATOS_GESTAO.CD_CONTRATO = TBL_CONTRATOS_GESTAO_VALORES_VARIAVEIS.CD_CONTRATO_VINCULADO AND");
            builder.AppendLine($@"                                   TBL_CONTRATOS_GESTAO.X_ATIVO = 1");
            builder.AppendLine($@"WHERE CD_MOEDA = {codigoMoeda} AND TBL_CONTRATOS_GESTAO_VALORES_VARIAVEIS.X_ATIVO = 1");

            return builder.ToString();
        }
        
        /// <summary>
        /// The insert is guarded by IF NOT EXISTS on the central bank code. That code is converted
        /// to a number, so "061" is stored and compared as 61. Text values have their quotes
        /// doubled, and both timestamps use the sortable "s" format.
        /// </summary>
        private string RetornarSqlInsercaoMoeda(Moeda moeda)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("IF NOT (EXISTS (SELECT * ");
            builder.AppendLine("                FROM TBL_FINANCEIRO_MOEDAS_BANCO_CENTRAL ");
            builder.AppendLine($@"                WHERE CD_MOEDA_BANCO_CENTRAL = {RetornarCodigoNumerico(moeda.CodigoMoeda)}))");
            builder.AppendLine("BEGIN");
            builder.AppendLine("INSERT INTO TBL_FINANCEIRO_MOEDAS_BANCO_CENTRAL(CD_MOEDA_BANCO_CENTRAL,DS_MOEDA           ,DS_SIGRA       ,DS_PAIS           ,DT_CADASTRO   ,DT_ATUALIZACAO    ,CD_USUARIO      ,CD_USUARIOAT    )");                                                                                                                                                            
            builder.AppendLine($@"                                         VALUES({RetornarCodigoNumerico(moeda.CodigoMoeda)}   ,'{EscaparTexto(moeda.Descricao)}','{EscaparTexto(moeda.Sigla)}','{EscaparTexto(moeda.NomePais)}','{DateTime.Now.ToString("s")}','{DateTime.Now.ToString("s")}',{_codigoUsuario},{_codigoUsuario})");
            builder.AppendLine("END");
            return builder.ToString();
        }

        /// <summary>
        /// d'Or becomes d''Or. Null stays null, which string interpolation then writes as an empty
        /// string, so the column receives ''.
        /// </summary>
        private static string EscaparTexto(string valor)
        {
            return valor?.Replace("'", "''");
        }

        /// <summary>
        /// Parses with the invariant culture, so "061" gives 61. Text that is not numeric throws
        /// and stops the statement from being built.
        /// </summary>
        private static long RetornarCodigoNumerico(object valor)
        {
            return Convert.ToInt64(valor, CultureInfo.InvariantCulture);
        }
        
        /// <summary>
        /// Upserts one quote row per currency and calendar day, with the day parsed from
        /// DataCotacao in the current culture. A new row gets the next CD_ITEM for that currency;
        /// when the highest is 7, the new row gets 8. An existing row for the same day only has its
        /// rate, updating user and update time changed.
        /// </summary>
        private string RetornarSqlInserirAtualizarCotacao(int codigoMoeda, CotacaoMoeda cotacao)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("IF NOT (EXISTS (SELECT * ");
            builder.AppendLine("        FROM TBL_FINANCEIRO_MOEDAS_COTACAO ");
            builder.AppendLine($@"        WHERE CONVERT(DATE,DT_COTACAO) = '{DateTime.Parse(cotacao.DataCotacao).ToString("yyyyMMdd")}' AND");
            builder.AppendLine($@"		      CD_MOEDA = {codigoMoeda}))");
            builder.AppendLine("BEGIN");
            // MAX over no rows is NULL, NULL + 1 stays NULL, and ISNULL then makes the first item
            // 1.
            builder.AppendLine($@"DECLARE @item as integer = ISNULL((SELECT MAX(CD_ITEM) FROM TBL_FINANCEIRO_MOEDAS_COTACAO WHERE CD_MOEDA = {codigoMoeda})+1,1)");
            builder.AppendLine($@"INSERT INTO TBL_FINANCEIRO_MOEDAS_COTACAO(CD_MOEDA     ,DT_COTACAO                                       ,VL_COTACAO                                      ,CD_USUARIO      ,CD_USUARIOAT    ,DT_CADASTRO   ,DT_ATUALIZACAO    ,CD_ITEM)");
            builder.AppendLine($@"                                   VALUES({codigoMoeda},'{DateTime.Parse(cotacao.DataCotacao).ToString("yyyy-MM-ddT00:00:00")}',{cotacao.ValorVenda.ToString().Replace(",",".")},{_codigoUsuario},{_codigoUsuario},'{DateTime.Now.ToString("s")}','{DateTime.Now.ToString("s")}',@item  )");
            builder.AppendLine("END");
            builder.AppendLine("ELSE");
            builder.AppendLine("BEGIN");
            builder.AppendLine("UPDATE TBL_FINANCEIRO_MOEDAS_COTACAO");
            builder.AppendLine($@"   SET VL_COTACAO = {cotacao.ValorVenda.ToString().Replace(",", ".")},");
            builder.AppendLine($@"	    CD_USUARIOAT = {_codigoUsuario},");
            builder.AppendLine($@"	    DT_ATUALIZACAO = '{DateTime.Now.ToString("s")}'");
            builder.AppendLine($@"WHERE CD_MOEDA = {codigoMoeda} AND");
            builder.AppendLine($@"      CONVERT(DATE,DT_COTACAO) ='{DateTime.Parse(cotacao.DataCotacao).ToString("yyyy-MM-ddT00:00:00")}'");
            builder.AppendLine("END");
            // Appended so the same batch also keeps the catalogue's last-quote columns in step
            // with the row just written.
            builder.AppendLine($@"{this.RetornarSqlAtualizacaoCotacaoMoeda(cotacao)}");
            return builder.ToString();
        }

        /// <summary>
        /// Finds the catalogue row by numeric central bank code and stores the quote date at
        /// midnight.
        /// </summary>
        private string RetornarSqlAtualizacaoCotacaoMoeda(CotacaoMoeda cotacao)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("UPDATE TBL_FINANCEIRO_MOEDAS_BANCO_CENTRAL");
            builder.AppendLine($@"   SET VL_ULTIMA_COTACAO = {cotacao.ValorVenda.ToString().Replace(",", ".")},");
            builder.AppendLine($@"       DT_ULTIMA_COTACAO = '{DateTime.Parse(cotacao.DataCotacao).ToString("yyyy-MM-ddT00:00:00")}'");
            builder.AppendLine($@" WHERE CD_MOEDA_BANCO_CENTRAL = {RetornarCodigoNumerico(cotacao.CodigoMoedaBancoCentral)}");

            return builder.ToString();
        }
        
        /// <summary>
        /// The aliases match the ConfiguracoesCotacaoMoeda property names that BuscarPorQuery
        /// fills.
        /// </summary>
        private string RetornarPesquisaConfiguracao()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("SELECT X_ATUALIZAR_MOEDA_AUTOMATICAMENTE as AtualizarMoedaAutomaticamente,");
            builder.AppendLine("       X_ATUALIZAR_VALORES_MOEDA_CONTRATO_AUTOMATICAMENTE as AtualizarContratosAutomaticamente");
            builder.AppendLine("FROM TBL_CONFIGURACOES_PADRAO_SISTEMA");

            return builder.ToString();
        }
        
        /// <summary>
        /// Maps the internal currency code to its central bank code.
        /// </summary>
        private string RetornarSqlPesquisaMoeda(int codigoMoeda)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("SELECT CD_MOEDA_BANCO_CENTRAL");
            builder.AppendLine("FROM TBL_FINANCEIRO_MOEDAS");
            builder.AppendLine($@"WHERE CD_MOEDA = {codigoMoeda}");

            return builder.ToString();
        }
                
        /// <summary>
        /// Lists only currencies that have a central bank code. The aliases are the member names
        /// the dynamic loop in AtualizarTodasCotacoes reads.
        /// </summary>
        private string RetornarSqlMoedasAtualizar()
        {
            StringBuilder query = new StringBuilder(159);
            query.AppendLine("Select CD_MOEDA as CodigoMoeda,");
            query.AppendLine("       CD_MOEDA_BANCO_CENTRAL as CodigoMoedaBancoCentral");
            query.AppendLine("from TBL_FINANCEIRO_MOEDAS");
            query.AppendLine("WHERE CD_MOEDA_BANCO_CENTRAL is not null");

            return query.ToString();
        }
    }
}
