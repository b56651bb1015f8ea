/*
 * Reads and writes point-of-sale data through the bcd member inherited from RepositorioBasico:
 * printers, PDV records, items, installments, multiple payment forms, Z reductions, stock
 * movements, configuration and note series. Most methods build SQL text by interpolation. Integers
 * go in as written, strings are wrapped in single quotes with every inner quote doubled, and dates
 * use the invariant sortable format and are compared as DATE. Some calls pass only a filter
 * fragment to the generator-based lookups, while others pass a whole SELECT or UPDATE statement.
 * The two Montar methods build the filters that ObterTodasReducoesZ and ObterMovimentacaoEstoque
 * hand to the generator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mivorio.Empresarial.DBO;
using Enumeradores = Mivorio.Empresarial.Entities.Faturamento.Enumeradores;

namespace Mivorio.Empresarial.Repositorio.PDV
{
    public class PdvRepositorio : RepositorioBasico
    {
        public PdvRepositorio(IRepositorioBase repositorioBase) : base(repositorioBase) { }

        public List<Mivorio.Empresarial.Entities.PDV.Impressora> ObterImpressoras(string filtro)
        {
            // Matches the filter anywhere in the description joined to the printer code, e.g.
            // filtro "12" matches a row whose text is "Balcao 12". A null filter leaves the
            // pattern '%%', which matches any non-null text.
            return bcd.BuscarTodosPorQueryGerador<Mivorio.Empresarial.Entities.PDV.Impressora>($"DS_IMPRESSORA + ' ' + Convert(varchar,CD_IMPRESSORA) LIKE '%{filtro?.Replace("'", "''")}%'").ToList();
        }
        public Mivorio.Empresarial.Entities.PDV.Impressora ObterImpressora(int codigo)
        {
            // Uses the integer-key overload of BuscarPorQueryGerador rather than a filter string.
            return bcd.BuscarPorQueryGerador<Mivorio.Empresarial.Entities.PDV.Impressora>(codigo);
        }
        public Mivorio.Empresarial.Entities.PDV.Impressora ObterImpressora(int codigoEmpresa, int CodigoFilial)
        {
            // Selects the printer by company and branch instead of by its own key.
            return bcd.BuscarPorQueryGerador<Mivorio.Empresarial.Entities.PDV.Impressora>($"CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {CodigoFilial}");
        }
        /// <summary>
        /// COALESCE turns a PDV with no linked DAV into 0, so the caller gets 0 instead of a null
        /// for an unlinked record.
        /// </summary>
        public int ObterCodigoDavVinculada(int codigoLancamento)
        {
            StringBuilder sql = new StringBuilder();

            sql.AppendLine("SELECT COALESCE(CD_DAV,0)");
            sql.AppendLine(" FROM TBL_PDV");
            sql.AppendLine($" WHERE CD_PDV = {codigoLancamento}");

            return bcd.BuscarPorQuery<int>(sql.ToString());
        }
        public List<Mivorio.Empresarial.Entities.PDV.ReducaoZ> ObterTodasReducoesZ(DateTime dataInicialReducaoZ, DateTime dataFinalReducaoZ, int? numeroReducaoZ, int codigoEmpresa, int codigoFilial, int codigoImpressora, string descricaoStatus)
        {
            // Builds the filter with MontarFiltroConsultaSqlReducaoZ and copies the matching rows
            // into a list.
            return bcd.BuscarTodosPorQueryGerador<Mivorio.Empresarial.Entities.PDV.ReducaoZ>(this.MontarFiltroConsultaSqlReducaoZ(dataInicialReducaoZ, dataFinalReducaoZ, numeroReducaoZ, codigoEmpresa, codigoFilial, codigoImpressora, descricaoStatus)).ToList();
        }
        public List<Mivorio.Empresarial.Entities.PDV.MovimentacaoEstoque> ObterMovimentacaoEstoque(DateTime dataInicial, DateTime dataFinal, object codigoEmpresa, object codigoFilial, string descricaoStatus)
        {
            // codigoEmpresa and codigoFilial are objects, so they reach the SQL through their
            // string form inside MontarFiltroConsultaSqlMovimentacaoEstoque.
            return bcd.BuscarTodosPorQueryGerador<Mivorio.Empresarial.Entities.PDV.MovimentacaoEstoque>(this.MontarFiltroConsultaSqlMovimentacaoEstoque(dataInicial, dataFinal, codigoEmpresa, codigoFilial, descricaoStatus)).ToList();
        }
        public bool BuscarConfiguracaoPermanecerPesquisa(int codigoEmpresa, int codigoFilial, string numeroSerieEcf)
        {
            // ISNULL turns an unset flag into 0, which is read as false.
            var sql = @"SELECT ISNULL(TBL_PDV_CONFIGURACOES.X_PERMACER_TECLA_PESQUISA_PRODUTO, 0) AS PermanecerPesquisaProduto";
            sql += " FROM   TBL_PDV_CONFIGURACOES ";
            sql += " LEFT JOIN TBL_PDV_IMPRESSORAS ON TBL_PDV_IMPRESSORAS.CD_IMPRESSORA = TBL_PDV_CONFIGURACOES.CD_IMPRESSORA ";
            sql += $"WHERE  TBL_PDV_CONFIGURACOES.CD_EMPRESA = {codigoEmpresa} ";
            sql += $"       AND TBL_PDV_CONFIGURACOES.CD_FILIAL = {codigoFilial} ";
            // Although TBL_PDV_IMPRESSORAS is left-joined, this serial-number condition keeps only
            // configurations whose printer matches numeroSerieEcf.
            sql += $"       AND TBL_PDV_IMPRESSORAS.NR_SERIE = '{numeroSerieEcf?.Replace("'", "''")}' ";

            return bcd.BuscarPorQuery<bool>(sql);
        }
        /// <summary>
        /// Returns a WHERE fragment, not a full statement. Printer, company and branch conditions
        /// are always added, the counter number is optional and the date range compares days only.
        /// </summary>
        public string MontarFiltroConsultaSqlReducaoZ(DateTime dataInicialReducaoZ, DateTime dataFinalReducaoZ, int? numeroReducaoZ, int codigoEmpresa, int codigoFilial, int codigoImpressora, string descricaoStatus)
        {
            StringBuilder filtroSql = new StringBuilder();
            filtroSql.AppendLine($"CD_IMPRESSORA = {codigoImpressora} ");
            filtroSql.AppendLine($"AND CD_EMPRESA = {codigoEmpresa} ");
            filtroSql.AppendLine($"AND CD_FILIAL = {codigoFilial} ");
            // A null, zero or negative numeroReducaoZ makes the comparison false, so only an empty
            // line is appended; e.g. 15 adds NR_CONTADOR_ORDEM_OPERACAO = 15.
            filtroSql.AppendLine($"{(numeroReducaoZ > 0 ? $"AND NR_CONTADOR_ORDEM_OPERACAO = {numeroReducaoZ}" : "")}");
            // The "s" format gives yyyy-MM-ddTHH:mm:ss in any culture, and CONVERT(DATE) on both
            // sides drops the time, so both end days are included whole. The BETWEEN is split
            // across this line and the next.
            filtroSql.AppendLine("AND CONVERT(DATE, DT_REDUCAO_Z) BETWEEN CONVERT(DATE, '" + dataInicialReducaoZ.ToString("s", System.Globalization.CultureInfo.InvariantCulture) + "') ");
            filtroSql.AppendLine("AND CONVERT(DATE, '" + dataFinalReducaoZ.ToString("s", System.Globalization.CultureInfo.InvariantCulture) + "') ");

            // The status text must match exactly, casing included. Any other value, null included,
            // adds no status condition, so every transmission state is returned.
            if (descricaoStatus == "Sucesso")
            {
                filtroSql.AppendLine("AND X_TRANSMITIDA = 1");
            }
            else if (descricaoStatus == "Pendentes")
            {
                // Pendentes means not transmitted and no status code recorded; Erros below differs
                // only by requiring a status code.
                filtroSql.AppendLine("AND X_TRANSMITIDA = 0");
                filtroSql.AppendLine("AND CD_STATUS_TRANSMISSAO IS NULL");
            }
            else if (descricaoStatus == "Erros")
            {
                filtroSql.AppendLine("AND X_TRANSMITIDA = 0");
                filtroSql.AppendLine("AND CD_STATUS_TRANSMISSAO IS NOT NULL");
            }

            return filtroSql.ToString();
        }
        public void AtualizarValorParcela(int numeroParcela, decimal valorParcela, int codigoLancamento)
        {
            // decimal.ToString() follows the current culture, so a comma separator is turned into
            // a dot for SQL, e.g. 12,50 becomes 12.50. The row is picked by PDV code together with
            // installment number.
            bcd.ExecutarComando($"UPDATE TBL_PDV_PARCELAS SET VL_PARCELA = {valorParcela.ToString().Replace(",", ".")} WHERE CD_PDV = {codigoLancamento} AND NR_PARCELA = {numeroParcela}");
        }
        public IEnumerable<Mivorio.Empresarial.Entities.PDV.PdvParcelas> BuscarParcelas(int codigoLancamento)
        {
            // Returns the generator's IEnumerable directly, without copying it into a list as the
            // List-returning methods do.
            return bcd.BuscarTodosPorQueryGerador<Mivorio.Empresarial.Entities.PDV.PdvParcelas>($"CD_PDV = {codigoLancamento}");
        }
        /// <summary>
        /// Same shape as MontarFiltroConsultaSqlReducaoZ, but it filters on DT_FINAL, X_TRANSMITIDO
        /// and DS_ERRO_TRANSMISSSAO and has no printer or counter condition. The object codes are
        /// written through their string form.
        /// </summary>
        public string MontarFiltroConsultaSqlMovimentacaoEstoque(DateTime dateInicial, DateTime dateFinal, object codigoEmpresa, object codigoFilial,  string descricaoStatus)
        {
            StringBuilder filtroMovimentoEstoqueSql = new StringBuilder();
            filtroMovimentoEstoqueSql.AppendLine($"CD_EMPRESA = {codigoEmpresa} ");
            filtroMovimentoEstoqueSql.AppendLine($"AND CD_FILIAL = {codigoFilial} ");
            filtroMovimentoEstoqueSql.AppendLine("AND CONVERT(DATE, DT_FINAL) BETWEEN CONVERT(DATE, '" + dateInicial.ToString("s", System.Globalization.CultureInfo.InvariantCulture) + "') ");
            filtroMovimentoEstoqueSql.AppendLine("AND CONVERT(DATE, '" + dateFinal.ToString("s", System.Globalization.CultureInfo.InvariantCulture) + "') ");

            // Pendentes means not transmitted with no error text and Erros means not transmitted
            // with an error text; any other value leaves the status open.
            if (descricaoStatus == "Sucesso")
            {
                filtroMovimentoEstoqueSql.AppendLine("AND X_TRANSMITIDO = 1");
            }
            else if (descricaoStatus == "Pendentes")
            {
                filtroMovimentoEstoqueSql.AppendLine("AND X_TRANSMITIDO = 0");
                filtroMovimentoEstoqueSql.AppendLine("AND DS_ERRO_TRANSMISSSAO IS NULL");
            }
            else if (descricaoStatus == "Erros")
            {
                filtroMovimentoEstoqueSql.AppendLine("AND X_TRANSMITIDO = 0");
                filtroMovimentoEstoqueSql.AppendLine("AND DS_ERRO_TRANSMISSSAO IS NOT NULL");
            }

            return filtroMovimentoEstoqueSql.ToString();
        }
        /// <summary>
        /// Returns the restart counter from the row with the highest CD_LANCAMENTO for this
        /// printer, company, branch and user. Only NR_CONTADOR_REINICIO is selected, so no other
        /// column of the row is read.
        /// </summary>
        public Mivorio.Empresarial.Entities.PDV.ReducaoZ ObterUltimoContadorReinicio(int codigoImpressora, int codigoEmpresa, int codigoFilial, int codigoUsuario)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT TOP 1 NR_CONTADOR_REINICIO as NumeroContadorReinicio");
            sql.AppendLine("FROM TBL_PDV_REDUCAO_Z");
            sql.AppendLine($"WHERE CD_IMPRESSORA = {codigoImpressora} ");
            sql.AppendLine($"AND CD_EMPRESA = {codigoEmpresa} ");
            sql.AppendLine($"AND CD_FILIAL = {codigoFilial} ");
            sql.AppendLine($"AND CD_USUARIO = {codigoUsuario} ");
            sql.AppendLine("ORDER BY CD_LANCAMENTO DESC ");

            return bcd.BuscarPorQuery<Mivorio.Empresarial.Entities.PDV.ReducaoZ>(sql.ToString());
        }
        /// <summary>
        /// Counts printers by branch code alone, across all companies.
        /// </summary>
        public int BuscarQuantidadeImpressoras(int codigoFilial)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT COUNT(*) ");
            sql.AppendLine("FROM TBL_PDV_IMPRESSORAS");
            sql.AppendLine($"WHERE CD_FILIAL = {codigoFilial}");

            return bcd.BuscarPorQuery<int>(sql.ToString());
        }
        public Mivorio.Empresarial.Entities.PDV.DadosConfiguracaoSuprimento BuscarConfiguracaoSuprimento(int codigoEmpresa, int codigoFilial, int codigoUsuario, string numeroSerie)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT CD_CONTA_CORRENTE_SUPRIMENTO AS CodigoContaCorrenteSuprimento,");
            sql.AppendLine("       X_CONTABILIZA_SUPRIMENTO AS ContabilizaSuprimento,");
            // The user's current account takes priority; ISNULL falls back to the printer's
            // account only when the user has none or no user row matches codigoUsuario.
            sql.AppendLine("       ISNULL(TBL_USUARIOS.CD_CONTA_CORRENTE, TBL_PDV_IMPRESSORAS.CD_CONTA_CORRENTE) AS CodigoContaCorrente");
            sql.AppendLine("FROM TBL_PDV_CONFIGURACOES");
            // Printers join on company only. The serial-number condition in WHERE narrows them to
            // the matching printer and also drops configurations with no such printer.
            sql.AppendLine("LEFT JOIN TBL_PDV_IMPRESSORAS ON TBL_PDV_IMPRESSORAS.CD_EMPRESA = TBL_PDV_CONFIGURACOES.CD_EMPRESA");
            // This join compares against the parameter rather than a column, so every
            // configuration row pairs with the same user row.
            sql.AppendLine($"LEFT JOIN TBL_USUARIOS ON TBL_USUARIOS.CD_CODUSUARIO = {codigoUsuario}");
            sql.AppendLine($"WHERE TBL_PDV_CONFIGURACOES.CD_EMPRESA = {codigoEmpresa}");
            sql.AppendLine($"  AND TBL_PDV_CONFIGURACOES.CD_FILIAL = {codigoFilial}");
            sql.AppendLine($"  AND TBL_PDV_IMPRESSORAS.NR_SERIE = '{numeroSerie?.Replace("'", "''")}'");

            return bcd.BuscarPorQuery<Mivorio.Empresarial.Entities.PDV.DadosConfiguracaoSuprimento>(sql.ToString());
        }
        public IEnumerable<Mivorio.Empresarial.Entities.PDV.PdvItens> ObterPdvItens(int codigoLancamento)
        {
            // Returns every item of the PDV as the generator's IEnumerable, without building a
            // list.
            return bcd.BuscarTodosPorQueryGerador<Mivorio.Empresarial.Entities.PDV.PdvItens>($"CD_PDV = {codigoLancamento}");
        }
        public Mivorio.Empresarial.Entities.PDV.PdvItens ObterPdvItem(int codigoLancamento, int codigoItem)
        {
            // A single item is identified by PDV code and item code together.
            return bcd.BuscarPorQueryGerador<Mivorio.Empresarial.Entities.PDV.PdvItens>($"CD_PDV = {codigoLancamento} AND CD_ITEM = {codigoItem}");
        }
        public Mivorio.Empresarial.Entities.PDV.Pdv ObterPdv(int codigoLancamento)
        {
            return bcd.BuscarPorQueryGerador<Mivorio.Empresarial.Entities.PDV.Pdv>($"CD_PDV = {codigoLancamento}");
        }
        public int ObterUltimoCodigoFormasMultiplasPagamento()
        {
            // Reads the maximum CD_ID over the whole table, passing an empty filter, and converts
            // it to int.
            return Convert.ToInt32(bcd.BuscaMaxItem("CD_ID", "TBL_PDV_FORMAS_PAGAMENTO_MULTIPLAS", ""));
        }
        public void AtualizarFormasMultiplasPagamento(string nsu, int codigo, string reciboOperadora)
        {
            // Changes only the NSU and the operator receipt of the row with this CD_ID; both texts
            // have their single quotes doubled.
            bcd.ExecutarComando($"UPDATE TBL_PDV_FORMAS_PAGAMENTO_MULTIPLAS SET DS_NSU = '{nsu?.Replace("'", "''")}', DS_RECIBO_OPERADORA = '{reciboOperadora?.Replace("'", "''")}' WHERE CD_ID = {codigo}");
        }
        public void AtualizarSerieCupom(int codigo)
        {
            // Advances NR_SERIE_DANFE and NR_ULTIMA_NOTA by one in a single statement, so the two
            // counters move together. A later BuscarNumeroUltimaNota for the same series reads the
            // incremented note number.
            bcd.ExecutarComando($"UPDATE TBL_EMPRESAS_FILIAIS_SERIE_NOTAS SET NR_SERIE_DANFE = NR_SERIE_DANFE + 1, NR_ULTIMA_NOTA = NR_ULTIMA_NOTA + 1 WHERE CD_SERIE = {codigo}");
        }
        public int BuscarNumeroUltimaNota(int codigoEmpresa, int codigoFilial, int codigoSerie)
        {
            // Unlike AtualizarSerieCupom, which keys only on CD_SERIE, this read also filters by
            // company and branch.
            return bcd.BuscarPorQuery<int>($"SELECT NR_ULTIMA_NOTA from TBL_EMPRESAS_FILIAIS_SERIE_NOTAS WHERE CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {codigoFilial} AND CD_SERIE = {codigoSerie}");
        }
        public List<Mivorio.Empresarial.Entities.PDV.PdvFormasPagamentoMultiplas> BuscaMultiplasFormasPagamento(int codigoLancamento)
        {
            return bcd.BuscarTodosPorQueryGerador<Mivorio.Empresarial.Entities.PDV.PdvFormasPagamentoMultiplas>($"CD_PDV = {codigoLancamento}").ToList();
        }
        public Mivorio.Empresarial.Entities.PDV.PdvFormasPagamentoMultiplas ObterPdvFormasPagamentoMultiplas(int codigo)
        {
            return bcd.BuscarPorQueryGerador<Mivorio.Empresarial.Entities.PDV.PdvFormasPagamentoMultiplas>($"CD_ID = {codigo}");
        }
        public Mivorio.Empresarial.Entities.PDV.PdvFormasPagamentoMultiplas InserirPdvFormasPagamentoMultiplas(Mivorio.Empresarial.Entities.PDV.PdvFormasPagamentoMultiplas entidade)
        {
            // Treats the int returned by InserirGerador as the new CD_ID and reads the row back.
            // The returned entity therefore carries the stored values, not the object that was
            // passed in.
            return ObterPdvFormasPagamentoMultiplas(bcd.InserirGerador(entidade));
        }
        public int InserirPdv(Mivorio.Empresarial.Entities.PDV.Pdv entidade)
        {
            return bcd.InserirGerador(entidade);
        }
        public void AtualizarPdv(Mivorio.Empresarial.Entities.PDV.Pdv entidade)
        {
            bcd.Atualizar(entidade);
        }
        public int InserirPdvItem(Mivorio.Empresarial.Entities.PDV.PdvItens entidade)
        {
            return bcd.InserirGerador(entidade);
        }
        public void AtualizarPdvFormasPagamentoMultiplas(Mivorio.Empresarial.Entities.PDV.PdvFormasPagamentoMultiplas entidade)
        {
            // Writes only DS_BANDEIRA_MFE and DS_NSU for entidade.Codigo; Convert.ToString turns
            // both properties into text before their quotes are doubled.
            bcd.ExecutarComando($"UPDATE TBL_PDV_FORMAS_PAGAMENTO_MULTIPLAS SET DS_BANDEIRA_MFE = '{Convert.ToString(entidade.Bandeira)?.Replace("'", "''")}', DS_NSU = '{Convert.ToString(entidade.Nsu)?.Replace("'", "''")}' WHERE CD_ID = {entidade.Codigo}");
        }
        public Mivorio.Empresarial.Entities.PDV.PdvConfiguracoes ObterPdvConfiguracoes(int codigoEmpresa, int codigoFilial)
        {
            // Configuration is looked up per company and branch pair.
            return bcd.BuscarPorQueryGerador<Mivorio.Empresarial.Entities.PDV.PdvConfiguracoes>($"CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {codigoFilial}");
        }
        public void AtualizarPdvStatus(int codigoLacamento, int codigoStatus)
        {
            // Changes only CD_STATUS of the given PDV.
            bcd.ExecutarComando($"UPDATE TBL_PDV SET CD_STATUS = {codigoStatus} WHERE CD_PDV = {codigoLacamento}");
        }
        /// <summary>
        /// Walks from branch to entity, city and state, then returns the state's X_PAF_ECF flag.
        /// Because the joins are inner joins, a branch missing any link in that chain yields no
        /// row.
        /// </summary>
        public int BuscarConfiguracaoPafEcPorEstado(int codigoFilial)
        {
            var sql = new StringBuilder();

            sql.AppendLine("SELECT ESTADO.X_PAF_ECF");
            sql.AppendLine("FROM TBL_EMPRESAS_FILIAIS FILIAL");
            sql.AppendLine("INNER JOIN TBL_ENTIDADES ENTIDADE ON ENTIDADE.CD_ENTIDADE = FILIAL.CD_ENTIDADE");
            sql.AppendLine("INNER JOIN TBL_ENDERECO_CIDADES CIDADE ON CIDADE.CD_CIDADE = ENTIDADE.CD_CIDADE");
            sql.AppendLine("INNER JOIN TBL_ENDERECO_ESTADOS ESTADO ON ESTADO.CD_ESTADO = CIDADE.CD_ESTADO");
            sql.AppendLine($"WHERE FILIAL.CD_FILIAL = {codigoFilial}");

            return bcd.BuscarPorQuery<int>(sql.ToString());
        }
        public List<Mivorio.Empresarial.Entities.PDV.PdvFormasPagamentoMultiplas> ObterTodosPagamento(int codigoPdv)
        {
            // Runs the same filter as BuscaMultiplasFormasPagamento.
            return bcd.BuscarTodosPorQueryGerador<Mivorio.Empresarial.Entities.PDV.PdvFormasPagamentoMultiplas>($"CD_PDV = {codigoPdv}").ToList();
        }
        public List<Mivorio.Empresarial.Entities.PDV.PagamentoPdv> BuscarTodosPagamentosPendentesTefPdv()
        {
            // The empty filter loads every PagamentoPdv row, and the pending test then runs in
            // memory. A payment is pending when it is not confirmed by TEF, is of the TEF card
            // type and has a non-empty NSU.
            var resultado = bcd.BuscarTodosPorQueryGerador<Mivorio.Empresarial.Entities.PDV.PagamentoPdv>("")
                .Where(x => !x.ConfirmadoTef && x.TipoPagamentoCartao == Mivorio.Empresarial.Entities.Faturamento.Enumeradores.TipoPagamentoCartao.TEF && !string.IsNullOrEmpty(x.Nsu))
                .ToList();

            return resultado;
        }
        public List<Mivorio.Empresarial.Entities.PDV.PagamentoPdv> BuscarTodosPagamentosPendentesTefPdv(int codigoPdv)
        {
            // Applies the same in-memory test, after first narrowing the rows to one PDV; the code
            // is written inside quotes in the filter.
            var resultado = bcd.BuscarTodosPorQueryGerador<Mivorio.Empresarial.Entities.PDV.PagamentoPdv>($"CD_PDV = '{codigoPdv}'")
                .Where(x => !x.ConfirmadoTef && x.TipoPagamentoCartao == Mivorio.Empresarial.Entities.Faturamento.Enumeradores.TipoPagamentoCartao.TEF && !string.IsNullOrEmpty(x.Nsu))
                .ToList();

            return resultado;
        }
        public List<Mivorio.Empresarial.Entities.Views.ViewPdvPesquisaNfce> ObterRegistros(List<int> codigosLancamentos)
        {
            // string.Join turns the codes into an IN list, e.g. [3, 7] gives CD_PDV IN (3, 7). An
            // empty list gives IN (), so at least one code is needed.
            return bcd.BuscarTodosPorQueryGerador<Mivorio.Empresarial.Entities.Views.ViewPdvPesquisaNfce>($@"CD_PDV IN ({string.Join(", ", codigosLancamentos)})").ToList();
        }
    }
}
