/*
 * Recalculates the service tax bases, tax values and withheld taxes for the service items of one
 * launch, which is a billing note, a budget or an order. It then writes the results back to that
 * launch's service table. The constructor picks the table names, total procedure and key columns
 * from the launch type. GerarBaseCalculoImpostosServicos drives the run: it reads each item's rule
 * expressions, evaluates them as a SQL SELECT over that item's own row, and turns every
 * non-negative result into an UPDATE. A shared flag records whether any item was written, so the
 * launch total procedure runs only in that case. The repository is disposed at the end of the run.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using nMivorio.Utils;
using Mivorio.Empresarial.Dominio.Entidades.RegrasImpostoServico;
using Mivorio.Empresarial.Dominio.ObjetosDeValor.RegrasImpostoServico;

namespace Mivorio.Empresarial.Servico.RegrasImpostoServico
{
    using RegrasImpostoServico = Mivorio.Empresarial.Dominio.ObjetosDeValor.RegrasImpostoServico.RegrasImpostoServico;

    /// <summary>
    /// Each instance is bound to one launch type. GerarBaseCalculoImpostosServicos disposes the
    /// repository built in the constructor, so create a new instance for each calculation run.
    /// </summary>
    public class LancamentoImpostoServico
    {

        /// <summary>
        /// Reset to false at the start of every GerarBaseCalculoImpostosServicos run.
        /// AtualizarLancamentoImpostosServicoValores sets it to true once any UPDATE has executed,
        /// and the flag then decides whether AtualizarTotalLancamento is called.
        /// </summary>
        private bool _atualizouImpostosServico;

        /// <summary>
        /// Informações que serão utilizadas no método para calcular as regras de impostos
        /// </summary>
        private readonly LancamentoImpostoServicoTipo _lancamentoTipo;

        /// <summary>
        /// O tipo de lancamento. Pedido. Orçamento ou Nota de faturamento
        /// </summary>
        private readonly Enumerador.TipoLancamentoImpostoServico _tipoLancamento;

        /// <summary>
        /// Faz o acesso ao banco de dados
        /// </summary>
        private readonly Repositorio.RepositorioBase _repositorio;





        /// <summary>
        /// Maps the launch type to its header table, service table, total procedure, code column
        /// and products-total column. An enum value not matched by the switch leaves
        /// _lancamentoTipo at its default null.
        /// </summary>
        public LancamentoImpostoServico(Enumerador.TipoLancamentoImpostoServico tipoLancamento)
        {
            // The repository is owned by this instance. Every query and update of the run goes
            // through it until it is disposed.
            _repositorio = new Repositorio.RepositorioBase();
            _tipoLancamento = tipoLancamento;
            switch (_tipoLancamento)
            {
                case Enumerador.TipoLancamentoImpostoServico.NOTA_FATURAMENTO:
                    // Billing notes are keyed by CD_LANCAMENTO and take the products total from
                    // VL_PRODUTOS. Budgets and orders take it from VL_MATERIAIS.
                    _lancamentoTipo = new LancamentoImpostoServicoTipo("TBL_NOTAS_FATURAMENTO",
                                                                       "TBL_NOTAS_FATURAMENTO_SERVICOS",
                                                                       "SP_TOTAL_NOTAS_FATURAMENTO",
                                                                       "CD_LANCAMENTO",
                                                                       "VL_PRODUTOS");
                    break;
                case Enumerador.TipoLancamentoImpostoServico.ORCAMENTO:
                    _lancamentoTipo = new LancamentoImpostoServicoTipo("TBL_ORCAMENTOS",
                                                                       "TBL_ORCAMENTOS_SERVICOS",
                                                                       "SP_TOTAL_ORCAMENTOS",
                                                                       "CD_ORCAMENTO",
                                                                       "VL_MATERIAIS");
                    break;
                case Enumerador.TipoLancamentoImpostoServico.PEDIDO:
                    _lancamentoTipo = new LancamentoImpostoServicoTipo("TBL_PEDIDOS",
                                                                       "TBL_PEDIDOS_SERVICOS",
                                                                       "SP_TOTAL_PEDIDOS",
                                                                       "CD_PEDIDO",
                                                                       "VL_MATERIAIS");
                    break;
            }
        }

        /// <summary>
        /// Atualiza os descontos e as retenções do item da NF de serviços, quando o cliente estiver marcado para
        /// Descontar Retenção do Total da NF
        /// </summary>
        private void AtualizarDescontosRetencoesTotalLancamento(int codigoLancamento, int codigoItem)
        {
            // Only billing notes carry the retention-discount column, so for budgets and orders
            // this method does nothing.
            if (_tipoLancamento == Enumerador.TipoLancamentoImpostoServico.NOTA_FATURAMENTO)
            {
                //Verificar se cliente está marcado para descontar
                var sqlClienteDescontarRetencao = GetSqlValidarAtualizarDescontosRetencoes(codigoLancamento);
                // Reads the X_DESCONTA_RETENCAO_TOTAL_NF flag of the note's customer. When it is
                // false, the item's VL_DESCONTO_RETENCOES is left as it was.
                var atualizarDescontosRetencoes = _repositorio.BuscarPorQuery<bool>(sqlClienteDescontarRetencao);
                if (!atualizarDescontosRetencoes) return;

                //Atualizar a lista de descontos e retenções
                string sqlUpdate = GetSqlAtualizarDescontosRetencoes(codigoLancamento, codigoItem);
                // The UPDATE sums the withheld columns already stored on the row, treating null as
                // 0. For example, COFINS 3.00, PIS 0.65 and ISS 5.00 with the rest null give 8.65.
                _repositorio.Query(sqlUpdate);
            }
        }

        /// <summary>
        /// Altera os valores das regras conforme cada lancamento
        /// </summary>
        private void AtualizarLancamentoImpostosServicoValores(int codigoLancamento, int codigoItem, RegrasImpostoServicoValor lancamento)
        {
            // Each builder returns an empty string when every value in its group is negative. A
            // negative value means no rule applied to that column.
            var sqlUpdateBase = GetSqlAtualizarLancamentoImpostosServicoValoresBase(codigoLancamento, codigoItem, lancamento);
            var sqlUpdate = GetSqlAtualizarLancamentoImpostosServicoValores(codigoLancamento, codigoItem, lancamento);

            // An item with nothing to write returns here. It does not touch the retention discount
            // or set the flag, so it alone never triggers the total procedure.
            if (string.IsNullOrWhiteSpace(sqlUpdateBase) && string.IsNullOrWhiteSpace(sqlUpdate))return;

            // Bases are written before values. Each statement touches only the columns whose
            // computed value is non-negative.
            if (!string.IsNullOrWhiteSpace(sqlUpdateBase))_repositorio.Query(sqlUpdateBase);
            if (!string.IsNullOrWhiteSpace(sqlUpdate))_repositorio.Query(sqlUpdate);

            // Must run after the withheld values are written, because the discount is summed from
            // the stored withheld columns.
            AtualizarDescontosRetencoesTotalLancamento(codigoLancamento, codigoItem);

            // Marks the run as changed so the launch total is recomputed once after all items are
            // processed.
            _atualizouImpostosServico = true;
        }

        private void AtualizarTotalLancamento(int codigoLancamento)
        {
            // Runs the procedure name followed by the launch code as one statement. For example,
            // order 42 produces "SP_TOTAL_PEDIDOS 42".
            _repositorio.Query(string.Format("{0} {1}", _lancamentoTipo.NomeProcedureAtualizarTotalLancamento, codigoLancamento));
        }


        /// <summary>
        /// Busca os dados para alterar os impostos de serviços da nota fiscal correspondente
        /// </summary>
        private ObservableCollection<RegrasImpostoServico> BuscarLancamentosImpostosServico(int codigoLancamento, int codigoItem)
        {
            // Each row carries CD_ITEM plus one rule expression per tax column. The text '-1'
            // marks a column with no applicable rule.
            var sqlPesquisa = GetSqlPesquisaLancamentosImpostosServico(codigoLancamento, codigoItem);
            return new ObservableCollection<RegrasImpostoServico>(_repositorio.BuscarTodosPorQuery<RegrasImpostoServico>(sqlPesquisa));
        }


        /// <summary>
        /// Retorna os dados para alterar os impostos do serviço. Tanto como da nota fiscal como o imposto retido
        /// </summary>
        private RegrasImpostoServicoValor BuscarLancamentoImpostosServicoValores(int codigoLancamento, RegrasImpostoServico lancamento)
        {
            // The SELECT evaluates the item's rule expressions against that item's current row. It
            // returns one row of computed numbers mapped onto RegrasImpostoServicoValor.
            var sqlPesquisaLancamento = GetSqlPesquisaLancamentosImpostosServicoValores(codigoLancamento, lancamento);
            return _repositorio.BuscarPorQuery<RegrasImpostoServicoValor>(sqlPesquisaLancamento);
        }



        /// <summary>
        /// Atualiza a base de cálculo e o valor dos impostos de serviços e também os impostos retidos.
        /// </summary>
        public void GerarBaseCalculoImpostosServicos(int codigoLancamento)
        {
            // An item code of 0 means every item of the launch, because the search only filters by
            // CD_ITEM when the code is greater than 0.
            GerarBaseCalculoImpostosServicos(codigoLancamento, 0);
        }

        /// <summary>
        /// Atualiza a base de cálculo e o valor dos impostos de serviços e também os impostos retidos.
        /// </summary>
        public void GerarBaseCalculoImpostosServicos(int codigoLancamento, int codigoItem)
        {
            //Buscar os dados do lançamento dos serviços da nota de faturamento

            _atualizouImpostosServico = false;
            // Items are handled one at a time. Each one gets its own evaluating SELECT and its own
            // UPDATEs, so one item's written values can be seen by later items' rules only through
            // columns of their own rows.
            foreach (RegrasImpostoServico lancamento in BuscarLancamentosImpostosServico(codigoLancamento, codigoItem))
            {
                //Buscar os dados base para alterar os impostos do serviço
                var lancamentoValores = BuscarLancamentoImpostosServicoValores(codigoLancamento, lancamento);

                //Alterar os dados
                AtualizarLancamentoImpostosServicoValores(codigoLancamento, lancamento.cdItem, lancamentoValores);
            }

            // The total procedure is skipped when no item had any applicable rule, which also
            // covers a launch with no service items.
            if (_atualizouImpostosServico)
                AtualizarTotalLancamento(codigoLancamento);

            // Disposes the repository created in the constructor, which ends the useful life of
            // this instance.
            _repositorio.Dispose();
        }


        #region SQLs

        /// <summary>
        /// Atualiza o valor do desconto e das retenções da NF de serviços, quando o cliente estiver marcado para
        /// Descontar Retenção do Total da NF
        /// </summary>
        private string GetSqlAtualizarDescontosRetencoes(int codigoLancamento, int codigoItem)
        {
            // The table is fixed to the billing note service table. The only caller runs it for
            // that launch type alone.
            var sql = new StringBuilder();

            sql.Append("UPDATE dbo.TBL_NOTAS_FATURAMENTO_SERVICOS ");
            sql.Append("   SET VL_DESCONTO_RETENCOES = ( ");
            sql.Append("           ISNULL(VL_COFINS_RETIDO, 0) + ");
            sql.Append("           ISNULL(VL_PIS_RETIDO, 0) + ");
            sql.Append("           ISNULL(VL_ISS_RETIDO, 0) + ");
            sql.Append("           ISNULL(VL_INSS_RETIDO, 0) + ");
            sql.Append("           ISNULL(VL_IRRF_RETIDO, 0) + ");
            sql.Append("           ISNULL(VL_CSLL_RETIDO, 0) ");
            sql.Append("       ) ");
            // Filters by CD_LANCAMENTO directly, matching the key column the constructor assigns
            // to billing notes.
            sql.Append(string.Format("WHERE CD_LANCAMENTO = {0}", codigoLancamento));
            sql.Append(string.Format("  AND CD_ITEM = {0}", codigoItem));

            return sql.ToString();
        }

        /// <summary>
        /// Atualiza as bases de cálculo das notas fiscais de serviço
        /// </summary>
        private string GetSqlAtualizarLancamentoImpostosServicoValoresBase(int codigoLancamento, int codigoItem, RegrasImpostoServicoValor lancamento)
        {
            var sqlUpdate = new StringBuilder();
            var strSetUpdate = new StringBuilder();

            // A negative value is skipped, so the column keeps its stored value, while 0 is still
            // written. ToString may use a comma as decimal separator, which is turned into a dot
            // for SQL; for example, "1500,5" becomes "1500.5".
            if (lancamento.valorBaseCsll >= 0)
                strSetUpdate.Append(string.Format("VL_BASE_CSLL = {0}, ", lancamento.valorBaseCsll.ToString().Replace(",", ".")));
            if (lancamento.valorBaseIrrf >= 0)
                strSetUpdate.Append(string.Format("VL_BASE_IRRF = {0}, ", lancamento.valorBaseIrrf.ToString().Replace(",", ".")));
            if (lancamento.valorBaseInss >= 0)
                strSetUpdate.Append(string.Format("VL_BASE_INSS = {0}, ", lancamento.valorBaseInss.ToString().Replace(",", ".")));
            if (lancamento.valorBaseIss >= 0)
                strSetUpdate.Append(string.Format("VL_BASE_ISS = {0}, ", lancamento.valorBaseIss.ToString().Replace(",", ".")));

            // No UPDATE is built when all four bases were skipped, and the caller sees an empty
            // string.
            if (strSetUpdate.Length > 0)
            {
                sqlUpdate.Append(string.Format("UPDATE dbo.{0} ", _lancamentoTipo.NomeTabelaServicos));
                sqlUpdate.Append("SET ");
                // Every SET fragment ends with ", ", so the last two characters are cut. For
                // example, "VL_BASE_CSLL = 100, VL_BASE_ISS = 80, " becomes "VL_BASE_CSLL = 100,
                // VL_BASE_ISS = 80".
                sqlUpdate.Append(strSetUpdate.ToString().Substring(0, strSetUpdate.Length - 2));
                sqlUpdate.Append(string.Format(" WHERE {0} = {1} ", _lancamentoTipo.NomeCampoCodigoLancamento, codigoLancamento));
                sqlUpdate.Append(string.Format(" AND CD_ITEM = {0}", codigoItem));
            }

            return sqlUpdate.ToString();
        }

        /// <summary>
        /// Atualiza os valores dos impostos dos serviços da NF
        /// </summary>
        private string GetSqlAtualizarLancamentoImpostosServicoValores(int codigoLancamento, int codigoItem, RegrasImpostoServicoValor lancamento)
        {
            var sqlUpdate = new StringBuilder();
            var strSetUpdate = new StringBuilder();

            // The same skip-negative pattern applies to ten value columns: the CSLL, INSS, IRRF
            // and ISS values, and the COFINS, CSLL, INSS, IRRF, ISS and PIS withheld values.
            // VL_PIS and VL_COFINS are not written by this method.
            if (lancamento.valorCofinsRetido >= 0)
                strSetUpdate.Append(string.Format("VL_COFINS_RETIDO = {0}, ", lancamento.valorCofinsRetido.ToString().Replace(",", ".")));
            if (lancamento.valorCsll >= 0)
                strSetUpdate.Append(string.Format("VL_CSLL = {0}, ", lancamento.valorCsll.ToString().Replace(",", ".")));
            if (lancamento.valorCsllRetido >= 0)
                strSetUpdate.Append(string.Format("VL_CSLL_RETIDO = {0}, ", lancamento.valorCsllRetido.ToString().Replace(",", ".")));
            if (lancamento.valorInss >= 0)
                strSetUpdate.Append(string.Format("VL_INSS = {0}, ", lancamento.valorInss.ToString().Replace(",", ".")));
            if (lancamento.valorInssRetido >= 0)
                strSetUpdate.Append(string.Format("VL_INSS_RETIDO = {0}, ", lancamento.valorInssRetido.ToString().Replace(",", ".")));
            if (lancamento.valorIrrf >= 0)
                strSetUpdate.Append(string.Format("VL_IRRF = {0}, ", lancamento.valorIrrf.ToString().Replace(",", ".")));
            if (lancamento.valorIrrfRetido >= 0)
                strSetUpdate.Append(string.Format("VL_IRRF_RETIDO = {0}, ", lancamento.valorIrrfRetido.ToString().Replace(",", ".")));
            if (lancamento.valorIss >= 0)
                strSetUpdate.Append(string.Format("VL_ISS = {0}, ", lancamento.valorIss.ToString().Replace(",", ".")));
            if (lancamento.valorIssRetido >= 0)
                strSetUpdate.Append(string.Format("VL_ISS_RETIDO = {0}, ", lancamento.valorIssRetido.ToString().Replace(",", ".")));
            if (lancamento.valorPisRetido >= 0)
                strSetUpdate.Append(string.Format("VL_PIS_RETIDO = {0}, ", lancamento.valorPisRetido.ToString().Replace(",", ".")));

            // Returns an empty string when no value column applies, so the caller can tell there
            // is nothing to execute.
            if (strSetUpdate.Length > 0)
            {
                sqlUpdate.Append(string.Format("UPDATE dbo.{0} ", _lancamentoTipo.NomeTabelaServicos));
                sqlUpdate.Append("    SET ");
                // Trims the trailing ", " left by the last SET fragment, as in the base builder.
                sqlUpdate.Append(strSetUpdate.ToString().Substring(0, strSetUpdate.Length - 2));
                sqlUpdate.Append(string.Format(" WHERE {0} = {1} ", _lancamentoTipo.NomeCampoCodigoLancamento, codigoLancamento));
                sqlUpdate.Append(string.Format("   AND CD_ITEM = {0}", codigoItem));
            }

            return sqlUpdate.ToString();
        }

        /// <summary>
        /// Retorna o SQL para pesquisar as informações para o cálculo dos valores da base de cálculo, regras de impostos e impostos retidos
        /// Este SQL retorna qual é para ser a regra de cálculo do item da nota de serviço, tanto das bases e valores de impostos
        /// quanto os impostos retidos. Com isso, o DAO irá executar a regra e desta forma armazenar os valores necessários
        /// nas tabelas de serviços de notas fiscais, pedidos e orçamentos.
        /// </summary>
        private string GetSqlPesquisaLancamentosImpostosServico(int codigoLancamento, int codigoItem)
        {
            var sql = new StringBuilder();
            // Returns one row per service item of the launch, each paired with the rule texts that
            // apply to it.
            sql.AppendLine("SELECT LANCAMENTOS_SERVICOS.CD_ITEM, ");
            // The CSLL base and value rules come only from the service record. A missing rule
            // becomes '-1'.
            sql.AppendLine("       ISNULL(SERVICOS.DS_REGRA_BASE_CALCULO_CSLL, '-1') AS DS_REGRA_BASE_CSLL, ");
            // The INSS, IRRF and ISS rules apply only when the matching CME flag is 1. When no CME
            // row exists, the LEFT JOIN gives null, the CASE falls to ELSE, and the rule is '-1'.
            sql.AppendLine("       CASE WHEN CME.X_INSS = 1 THEN ISNULL(SERVICOS.DS_REGRA_BASE_INSS, '-1') ELSE '-1' END AS DS_REGRA_BASE_INSS, ");
            sql.AppendLine("       CASE WHEN CME.X_IRRF = 1 THEN ISNULL(SERVICOS.DS_REGRA_BASE_IRRF, '-1') ELSE '-1' END AS DS_REGRA_BASE_IRRF, ");
            sql.AppendLine("       CASE WHEN CME.X_ISS = 1 THEN ISNULL(SERVICOS.DS_REGRA_BASE_ISS, '-1') ELSE '-1' END AS DS_REGRA_BASE_ISS, ");
            sql.AppendLine("       ISNULL(SERVICOS.DS_REGRA_VALOR_CSLL, '-1') AS DS_REGRA_VALOR_CSLL, ");
            sql.AppendLine("       CASE WHEN CME.X_INSS = 1 THEN ISNULL(SERVICOS.DS_REGRA_VALOR_INSS, '-1') ELSE '-1' END AS DS_REGRA_VALOR_INSS, ");
            sql.AppendLine("       CASE WHEN CME.X_IRRF = 1 THEN ISNULL(SERVICOS.DS_REGRA_VALOR_IRRF, '-1') ELSE '-1' END AS DS_REGRA_VALOR_IRRF, ");
            sql.AppendLine("       CASE WHEN CME.X_ISS = 1 THEN ISNULL(SERVICOS.DS_REGRA_VALOR_ISS, '-1') ELSE '-1' END AS DS_REGRA_VALOR_ISS, ");
            // For withheld taxes the service's own rule wins, then the CME rule, then '-1'. CSLL
            // withheld has no CME fallback.
            sql.AppendLine("       COALESCE(SERVICOS.DS_REGRA_VALOR_COFINS_RETIDO, CME.DS_REGRA_VALOR_COFINS_RETIDO, '-1') AS DS_REGRA_VALOR_COFINS_RETIDO, ");
            sql.AppendLine("       ISNULL(SERVICOS.DS_REGRA_VALOR_CSLL_RETIDO, '-1') AS DS_REGRA_VALOR_CSLL_RETIDO, ");
            sql.AppendLine("       COALESCE(SERVICOS.DS_REGRA_VALOR_INSS_RETIDO, CME.DS_REGRA_VALOR_INSS_RETIDO, '-1') AS DS_REGRA_VALOR_INSS_RETIDO, ");
            sql.AppendLine("       COALESCE(SERVICOS.DS_REGRA_VALOR_IRRF_RETIDO, CME.DS_REGRA_VALOR_IRRF_RETIDO, '-1') AS DS_REGRA_VALOR_IRRF_RETIDO, ");
            sql.AppendLine("       COALESCE(SERVICOS.DS_REGRA_VALOR_ISS_RETIDO, CME.DS_REGRA_VALOR_ISS_RETIDO, '-1') AS DS_REGRA_VALOR_ISS_RETIDO, ");
            sql.AppendLine("       COALESCE(SERVICOS.DS_REGRA_VALOR_PIS_RETIDO, CME.DS_REGRA_VALOR_PIS_RETIDO, '-1') AS DS_REGRA_VALOR_PIS_RETIDO ");
            sql.AppendLine(string.Format(" FROM dbo.{0} LANCAMENTOS_SERVICOS ", _lancamentoTipo.NomeTabelaServicos));
            // Items whose CD_SERVICO has no row in TBL_MATERIAIS are dropped by this INNER JOIN
            // and get no recalculation.
            sql.AppendLine(" INNER JOIN dbo.TBL_MATERIAIS SERVICOS ");
            sql.AppendLine("    ON SERVICOS.CD_MATERIAL = LANCAMENTOS_SERVICOS.CD_SERVICO ");
            sql.AppendLine("  LEFT OUTER JOIN dbo.TBL_CME CME ");
            sql.AppendLine("    ON CME.CD_CME = LANCAMENTOS_SERVICOS.CD_CME ");
            sql.AppendLine(string.Format("WHERE LANCAMENTOS_SERVICOS.{0} = {1} ", _lancamentoTipo.NomeCampoCodigoLancamento, codigoLancamento));

            // Zero or a negative item code keeps every item of the launch.
            if (codigoItem > 0)
                sql.Append(string.Format(" AND LANCAMENTOS_SERVICOS.CD_ITEM = {0}", codigoItem));

            return sql.ToString();
        }

        /// <summary>
        /// Retorna o SQL para executar os cálculos de impostos do serviço e também dos impostos retidos conforme a regra
        /// ao serviço da NF
        /// </summary>
        private string GetSqlPesquisaLancamentosImpostosServicoValores(int codigoLancamento, RegrasImpostoServico lancamento)
        {
            var sql = new StringBuilder();

            // Each rule text is spliced in as a SQL expression. Removing '@' turns a placeholder
            // such as "@VL_TOTAL" into a column of the LANCAMENTO subquery, and commas become
            // dots, so "@VL_TOTAL * 0,05" becomes "VL_TOTAL * 0.05". A '-1' rule simply yields -1,
            // which the update builders skip.
            sql.Append(string.Format("SELECT {0} AS VALOR_BASE_CSLL, ", lancamento.dsRegraBaseCsll.Replace("@", "").Replace(",",".")));
            sql.Append(string.Format("       {0} AS VALOR_BASE_INSS, ", lancamento.dsRegraBaseInss.Replace("@", "").Replace(",", ".")));
            sql.Append(string.Format("       {0} AS VALOR_BASE_IRRF, ", lancamento.dsRegraBaseIrrf.Replace("@", "").Replace(",", ".")));
            sql.Append(string.Format("       {0} AS VALOR_BASE_ISS, ", lancamento.dsRegraBaseIss.Replace("@", "").Replace(",", ".")));

            sql.Append(string.Format("       {0} AS VALOR_CSLL, ", lancamento.dsRegraValorCsll.Replace("@", "").Replace(",", ".")));
            sql.Append(string.Format("       {0} AS VALOR_INSS, ", lancamento.dsRegraValorInss.Replace("@", "").Replace(",", ".")));
            sql.Append(string.Format("       {0} AS VALOR_IRRF, ", lancamento.dsRegraValorIrrf.Replace("@", "").Replace(",", ".")));
            sql.Append(string.Format("       {0} AS VALOR_ISS, ", lancamento.dsRegraValorIss.Replace("@", "").Replace(",", ".")));

            // Withheld values are rounded to two decimals in SQL. For example, VL_TOTAL 333.33
            // with a 3% rule gives 9.9999, stored as 10.00.
            sql.Append(string.Format("       ROUND({0}, 2) AS VALOR_COFINS_RETIDO, ", lancamento.dsRegraValorCofinsRetido.Replace("@", "")));
            sql.Append(string.Format("       ROUND({0}, 2) AS VALOR_CSLL_RETIDO, ", lancamento.dsRegraValorCsllRetido.Replace("@", "")));
            sql.Append(string.Format("       ROUND({0}, 2) AS VALOR_INSS_RETIDO, ", lancamento.dsRegraValorInssRetido.Replace("@", "")));
            sql.Append(string.Format("       ROUND({0}, 2) AS VALOR_IRRF_RETIDO, ", lancamento.dsRegraValorIrrfRetido.Replace("@", "")));
            sql.Append(string.Format("       ROUND({0}, 2) AS VALOR_ISS_RETIDO, ", lancamento.dsRegraValorIssRetido.Replace("@", "")));
            sql.Append(string.Format("       ROUND({0}, 2) AS VALOR_PIS_RETIDO ", lancamento.dsRegraValorPisRetido.Replace("@", "")));
            sql.Append("   FROM ( ");
            // The products-total column differs by launch type but is always aliased VL_PRODUTOS,
            // so one rule text works for notes, budgets and orders.
            sql.Append(string.Format("           SELECT LANCAMENTOS.{0} AS VL_PRODUTOS, ", _lancamentoTipo.NomeCampoTotalProdutos));
            // The header discount is exposed so rules can refer to VL_DESCONTO alongside the item
            // columns.
            sql.Append("                   LANCAMENTOS.VL_DESCONTO AS VL_DESCONTO, ");
            sql.Append("                   LANCAMENTOS_SERVICOS.AL_CSLL, ");
            sql.Append("                   LANCAMENTOS_SERVICOS.AL_INSS, ");
            sql.Append("                   LANCAMENTOS_SERVICOS.AL_IRRF, ");

            // NR_PERCENTUAL_RED_ISS exists only on the billing note service table. Other types
            // receive a constant 0 under the same name in the else branch below.
            if (_lancamentoTipo.NomeTabelaServicos == "TBL_NOTAS_FATURAMENTO_SERVICOS")
                sql.Append("                   LANCAMENTOS_SERVICOS.NR_PERCENTUAL_RED_ISS, ");

            sql.Append("                   LANCAMENTOS_SERVICOS.AL_ISS, ");
            sql.Append("                   LANCAMENTOS_SERVICOS.NR_QUANTIDADE, ");
            sql.Append("                   LANCAMENTOS_SERVICOS.VL_BASE_COFINS, ");
            sql.Append("                   LANCAMENTOS_SERVICOS.VL_BASE_CSLL, ");
            sql.Append("                   LANCAMENTOS_SERVICOS.VL_BASE_INSS, ");
            sql.Append("                   LANCAMENTOS_SERVICOS.VL_BASE_IRRF, ");
            sql.Append("                   LANCAMENTOS_SERVICOS.VL_BASE_ISS, ");
            sql.Append("                   LANCAMENTOS_SERVICOS.VL_BASE_PIS, ");
            sql.Append("                   LANCAMENTOS_SERVICOS.VL_COFINS, ");
            sql.Append("                   LANCAMENTOS_SERVICOS.VL_CSLL, ");
            sql.Append("                   LANCAMENTOS_SERVICOS.VL_INSS, ");
            sql.Append("                   LANCAMENTOS_SERVICOS.VL_IRRF, ");
            sql.Append("                   LANCAMENTOS_SERVICOS.VL_ISS, ");
            sql.Append("                   LANCAMENTOS_SERVICOS.VL_PIS, ");
            sql.Append("                   LANCAMENTOS_SERVICOS.VL_COFINS_RETIDO, ");
            sql.Append("                   LANCAMENTOS_SERVICOS.VL_CSLL_RETIDO, ");
            sql.Append("                   LANCAMENTOS_SERVICOS.VL_INSS_RETIDO, ");
            sql.Append("                   LANCAMENTOS_SERVICOS.VL_IRRF_RETIDO, ");
            sql.Append("                   LANCAMENTOS_SERVICOS.VL_ISS_RETIDO, ");
            sql.Append("                   LANCAMENTOS_SERVICOS.VL_PIS_RETIDO, ");
            sql.Append("                   LANCAMENTOS_SERVICOS.VL_UNITARIO, ");
            sql.Append("                   LANCAMENTOS_SERVICOS.VL_TOTAL, ");

            // Only billing note items have the discount and reduction columns. Other types get
            // zeros under the same aliases, so a rule that refers to them still resolves and adds
            // nothing. In this branch the last column has no trailing comma, because
            // NR_PERCENTUAL_RED_ISS was already added above.
            if (_tipoLancamento == Enumerador.TipoLancamentoImpostoServico.NOTA_FATURAMENTO)
            {
                sql.Append("               LANCAMENTOS_SERVICOS.VL_DESCONTO_ITEM, ");
                sql.Append("               LANCAMENTOS_SERVICOS.VL_DESCONTO_RATEADO, ");
                sql.Append("               LANCAMENTOS_SERVICOS.VL_REDUCAO_ALIMENTACAO, ");
                sql.Append("               LANCAMENTOS_SERVICOS.VL_REDUCAO_SUBCONTRATADO, ");
                sql.Append("               LANCAMENTOS_SERVICOS.VL_REDUCAO_TRANSPORTE, ");
                sql.Append("               LANCAMENTOS_SERVICOS.VL_REDUCAO_ASSISTENCIAMEDICA, ");
                sql.Append("               LANCAMENTOS_SERVICOS.VL_REDUCAO_MATERIAIS ");
            }
            else
            {
                sql.Append("               0 AS VL_DESCONTO_ITEM, ");
                sql.Append("               0 AS VL_DESCONTO_RATEADO, ");
                sql.Append("               0 AS VL_REDUCAO_ALIMENTACAO, ");
                sql.Append("               0 AS VL_REDUCAO_SUBCONTRATADO, ");
                sql.Append("               0 AS VL_REDUCAO_TRANSPORTE, ");
                sql.Append("               0 AS VL_REDUCAO_ASSISTENCIAMEDICA, ");
                sql.Append("               0 AS VL_REDUCAO_MATERIAIS, ");
                sql.Append("               0 AS NR_PERCENTUAL_RED_ISS ");
            }

            sql.Append(string.Format("             FROM dbo.{0} LANCAMENTOS_SERVICOS ", _lancamentoTipo.NomeTabelaServicos));
            // Joining the header row on the shared code column gives rules access to header totals
            // and discount for the item being evaluated.
            sql.Append(string.Format("            INNER JOIN dbo.{0} LANCAMENTOS ", _lancamentoTipo.NomeTabelaLancamento));
            sql.Append(string.Format("               ON LANCAMENTOS.{0} = LANCAMENTOS_SERVICOS.{1} ", _lancamentoTipo.NomeCampoCodigoLancamento, _lancamentoTipo.NomeCampoCodigoLancamento));
            sql.Append(string.Format("            WHERE LANCAMENTOS_SERVICOS.{0} = {1} ", _lancamentoTipo.NomeCampoCodigoLancamento, codigoLancamento));
            // Restricts the subquery to the item whose rules are being evaluated, so the outer
            // SELECT yields its computed values.
            sql.Append(string.Format("              AND LANCAMENTOS_SERVICOS.CD_ITEM = {0}", lancamento.cdItem));
            // The derived table is named LANCAMENTO. The rule expressions refer to its columns
            // without any prefix once '@' is removed.
            sql.Append("        ) LANCAMENTO ");

            return sql.ToString();
        }

        /// <summary>
        /// Retorna o SQL para validar se o cliente está marcado para atualizar os descontos e retenções no Total da NF
        /// </summary>
        private string GetSqlValidarAtualizarDescontosRetencoes(int codigoLancamento)
        {
            var sql = new StringBuilder();

            // Reads the customer's X_DESCONTA_RETENCAO_TOTAL_NF flag through the note's
            // CD_CLIENTE. The caller reads the result as a bool that decides whether retentions
            // are summed into the discount.
            sql.Append("SELECT CLIENTE.X_DESCONTA_RETENCAO_TOTAL_NF ");
            sql.Append("  FROM dbo.TBL_NOTAS_FATURAMENTO NOTAS_FATURAMENTO ");
            sql.Append(" INNER JOIN dbo.TBL_ENTIDADES CLIENTE ");
            sql.Append("    ON CLIENTE.CD_ENTIDADE = NOTAS_FATURAMENTO.CD_CLIENTE ");
            sql.Append(string.Format("WHERE NOTAS_FATURAMENTO.CD_LANCAMENTO = {0}", codigoLancamento));

            return sql.ToString();
        }

        #endregion
    }
}
