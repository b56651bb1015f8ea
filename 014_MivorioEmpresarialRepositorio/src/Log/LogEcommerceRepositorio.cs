/*
 * Reads and clears e-commerce log rows, and builds a daily summary of recent e-commerce orders.
 * BuscarLogs passes only a WHERE condition to the injected repository, while the delete and the
 * summary run full SQL through bcd.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Faturamento.Pedidos;
using Mivorio.Empresarial.Entities.Log;

namespace Mivorio.Empresarial.Repositorio.Log
{
    public class LogEcommerceRepositorio : RepositorioBasico
    {
        private readonly IRepositorioBase _respositorioBase;

        public LogEcommerceRepositorio(IRepositorioBase repositorioBase) : base(repositorioBase)
        {
            _respositorioBase = repositorioBase;
        }

        public List<LogEcommerce> BuscarLogs(int codigoEmpresa, int codigoFilial, DateTime dataInicial, DateTime dataFinal)
        {
            // Both bounds are cut to the date, so any time on dataFinal is ignored and all rows
            // from that whole day match. The :s format yields a sortable ISO-style timestamp for
            // CONVERT.
            return _respositorioBase.BuscarTodosPorQueryGerador<LogEcommerce>($"CD_EMPRESA = {codigoEmpresa} AND CD_FILIAL = {codigoFilial} AND CONVERT(DATE,DT_ATUALIZACAO) BETWEEN CONVERT(DATE,'{dataInicial:s}') AND CONVERT(DATE,'{dataFinal:s}')").ToList();
        }

        public void LimparLogsErroMobile()
        {
            // Deletes only rows whose NR_ORIGEM is 1; rows of other origins stay.
            bcd.ExecutarComando("DELETE FROM TBL_EMPRESAS_ECOMMERCE_LOG_ERROS WHERE NR_ORIGEM = 1");
        }

        public List<DadosFaturamentoPedidos> RetornarDadosFaturamentoPedidosEcommerce()
        {
            StringBuilder query = new StringBuilder();
            query.AppendLine("SELECT CONVERT(DATE,DT_CADASTRO_ECOMMERCE) as Data,");
            query.AppendLine("       COUNT(TBL_PEDIDOS.CD_PEDIDO) as QuantidadePedido,");
            // Status 4 orders are counted and summed separately as cancelled, but TotalPedido
            // still includes them.
            query.AppendLine("       SUM(iif(CD_STATUS = 4,1,0)) as QuantidadePedidoCancelado,");
            query.AppendLine("	    SUM(iif(CD_STATUS = 4,TBL_PEDIDOS.VL_TOTAL,0)) as TotalPedidoCancelado,");
            query.AppendLine("	    SUM(TBL_PEDIDOS.VL_TOTAL) as TotalPedido");
            query.AppendLine("FROM TBL_PEDIDOS");
            query.AppendLine("INNER JOIN TBL_PEDIDOS_ECOMMERCE ON TBL_PEDIDOS_ECOMMERCE.CD_PEDIDO = TBL_PEDIDOS.CD_PEDIDO");
            // Today minus six days through today, compared by date, spans seven calendar days.
            // Days with no orders produce no row.
            query.AppendLine($"WHERE CONVERT(DATE,DT_CADASTRO_ECOMMERCE) BETWEEN CONVERT(DATE,'{DateTime.Now.AddDays(-6):s}') AND CONVERT(DATE,'{DateTime.Now:s}')");
            query.AppendLine("GROUP BY CONVERT(DATE,DT_CADASTRO_ECOMMERCE)");

            return bcd.BuscarTodosPorQuery<DadosFaturamentoPedidos>(query.ToString()).ToList();
        }
    }
}
