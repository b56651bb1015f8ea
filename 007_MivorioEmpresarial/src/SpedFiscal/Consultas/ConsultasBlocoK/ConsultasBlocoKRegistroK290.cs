/*
 * Builds and runs the production-order query behind K290 records. ObterBlocoK290 turns a
 * caller-supplied filter into a SELECT over TBL_ORDEM_PRODUCAO and maps the rows to RegistroK290
 * through the shared RepositorioBaseEmpresarial.ObterInstancia. Company, branch and dates are
 * stored by the constructor, but the SQL built here takes all of its row restriction from the
 * filter argument.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoK;
using Mivorio.Empresarial.DBO;

namespace Mivorio.Empresarial.SpedFiscal.Consultas.ConsultasBlocoK
{
    public class ConsultasBlocoKRegistroK290
    {
        private int CodigoEmpresa;
        private int CodigoFilial;
        private DateTime DataInicio;
        private readonly DateTime DataFinal;

        public ConsultasBlocoKRegistroK290(int codigoEmpresa, int codigoFilial, DateTime dataInicio, DateTime dataFinal)
        {
            this.CodigoEmpresa = codigoEmpresa;
            this.CodigoFilial = codigoFilial;
            this.DataInicio = dataInicio;
            this.DataFinal = dataFinal;
        }

        public IEnumerable<RegistroK290> ObterBlocoK290(string filtro)
        {
            return RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<RegistroK290>(this.ObterSQLBlocoK290(filtro));
        }

        private string ObterSQLBlocoK290(string filtro)
        {
            var SQL = new StringBuilder();

            SQL.AppendLine("SELECT  ");
            // The aliases set the column names the result rows carry: entry code, order code,
            // entry date and finish date.
            SQL.AppendLine("	TBL_ORDEM_PRODUCAO.CD_ENTRADA AS CodigoEntrada,");
            SQL.AppendLine("	TBL_ORDEM_PRODUCAO.CD_PEDIDO AS CodigoPedido,");
            SQL.AppendLine("	TBL_ORDEM_PRODUCAO.DT_ENTRADA AS DataEntrada,");
            SQL.AppendLine("	TBL_ORDEM_PRODUCAO.DT_FINALIZACAO AS DataFinalizacao");
            SQL.AppendLine("FROM TBL_ORDEM_PRODUCAO");
            // filtro is inserted after WHERE as given, so it must be a complete SQL predicate. For
            // example, "CD_EMPRESA = 1" yields "WHERE CD_EMPRESA = 1".
            SQL.AppendLine(string.Format("WHERE {0}", filtro));
            
            return SQL.ToString();
        }
    }
}
