using System.Linq;
using LinqToDB;
using LinqToDB.Data;
using System.Text;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Cadastro;

namespace Mivorio.Empresarial.Repositorio.Faturamentos.Cadastros
{
    /// <summary>
    /// Works out a department's remaining budget for the current month from its budget detail and
    /// its purchase orders.
    /// </summary>
    public class BuscarDepartamentoServico
    {
        private readonly BancoContextoBase _contexto;

        public BuscarDepartamentoServico(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }

        public IQueryable<DadosDepartamentoSaldo> BuscarDepartamentoSaldoDisponivelPorId(int codigoDepartamento)
        {
            return _contexto.ObterTabela<Departamento>().DataContext.FromSql<DadosDepartamentoSaldo>(SqlQueryBuscarDepartamentoSaldoDisponivelPorId(codigoDepartamento), new DataParameter("ano", System.DateTime.Now.Year));
        }

        /// <summary>
        /// Both LEFT JOINs keep the department row when it has no detail or no orders, so the
        /// ISNULLs make a missing budget or no spending count as 0. Example: budget 1000 and orders
        /// of 300 and 200 give ValorDisponivel 500. Only detail rows whose start month and year equal
        /// today's month and year by the server clock are used, and only orders with
        /// status code 2 dated within that detail's start and end dates count.
        /// </summary>
        private string SqlQueryBuscarDepartamentoSaldoDisponivelPorId(int codigoDepartamento)
        {
            var consulta = new StringBuilder()
                .AppendLine("SELECT ISNULL(DETALHAMENTO.NR_VALOR, 0) AS ValorSaldoDepartamento,")
                .AppendLine("       SUM(ISNULL(ORDEM_COMPRA.VL_TOTAL, 0)) AS ValorGastoOrdemCompra,")
                .AppendLine("       ISNULL(DETALHAMENTO.NR_VALOR, 0) - SUM(ISNULL(ORDEM_COMPRA.VL_TOTAL, 0)) AS ValorDisponivel,")
                .AppendLine("       DEPARTAMENTO.CD_DEPARTAMENTO AS CodigoDepartamento,")
                .AppendLine("       DEPARTAMENTO.DS_DEPARTAMENTO AS DescricaoDepartamento")
                .AppendLine("FROM TBL_DEPARTAMENTOS AS DEPARTAMENTO")
                .AppendLine("LEFT JOIN TBL_DEPARTAMENTOS_DETALHAMENTO AS DETALHAMENTO ON DEPARTAMENTO.CD_DEPARTAMENTO = DETALHAMENTO.CD_DEPARTAMENTO")
                .AppendLine($"AND MONTH(DETALHAMENTO.DT_INICIO) = {System.DateTime.Now.Month}")
                .AppendLine("AND YEAR(DETALHAMENTO.DT_INICIO) = @ano")
                .AppendLine("LEFT JOIN TBL_COMPRAS_ORDEM_COMPRA AS ORDEM_COMPRA ON DEPARTAMENTO.CD_DEPARTAMENTO = ORDEM_COMPRA.CD_DEPARTAMENTO")
                .AppendLine("AND DETALHAMENTO.DT_INICIO <= ORDEM_COMPRA.DT_CADASTRO")
                .AppendLine("AND DETALHAMENTO.DT_FINAL >= ORDEM_COMPRA.DT_CADASTRO")
                .AppendLine("AND ORDEM_COMPRA.CD_STATUS = 2")
                .AppendLine($"WHERE DEPARTAMENTO.CD_DEPARTAMENTO = {codigoDepartamento}")
                .AppendLine("GROUP BY DEPARTAMENTO.CD_DEPARTAMENTO,")
                .AppendLine("         DEPARTAMENTO.DS_DEPARTAMENTO,")
                .AppendLine("         DETALHAMENTO.NR_VALOR")
                .ToString();
            return consulta;
        }
    }
}
