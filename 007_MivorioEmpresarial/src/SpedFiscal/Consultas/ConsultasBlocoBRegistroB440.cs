/*
 * Builds per-participant retained ISS totals from four SQL queries: billing invoices, purchase
 * entries, other issued notes and point-of-sale coupons. All four go through the shared
 * repository, and their rows are regrouped in memory by participant code and operation indicator.
 * Each private builder gets the same caller-supplied WHERE fragment and rewrites the bare
 * CD_EMPRESA and CD_FILIAL names into columns of its own header table before splicing the fragment
 * in. In the shown SQL, only the billing-invoice query can produce a nonzero ISS base or retained
 * ISS. The other three contribute only the contract value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoB;

namespace Mivorio.Empresarial.SpedFiscal.Consultas
{
    public class ConsultasBlocoBRegistroB440
    {
        #region [ REGISTRO B440 ]

        /// <summary>
        /// The filter goes verbatim after WHERE in every query, so it must be a complete SQL
        /// boolean expression without the WHERE keyword. Since its column names are rewritten by
        /// plain text replacement, it should name them unqualified.
        /// </summary>
        public IEnumerable<RegistroB440> ConsultarTotalizadoresRetidosNotasRegistroB440(string filtro)
        {
            List<RegistroB440> lista = new List<RegistroB440>();

            // The four queries run one after another and each one fully completes before the merge
            // below starts.
            IEnumerable<RegistroB440> _listaRegistroB440Notas = RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<RegistroB440>(BuscarTotalizadoresRetidosNotasFaturamentoRegistroB440(filtro));
            IEnumerable<RegistroB440> _listaRegistroB440Entradas = RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<RegistroB440>(BuscarTotalizadoresRetidosNotasEntradaRegistroB440(filtro));
            IEnumerable<RegistroB440> _listaRegistroB440Outros = RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<RegistroB440>(BuscarTotalizadoresRetidosOutrasNotasRegistroB440(filtro));
            IEnumerable<RegistroB440> _listaRegistroB440Cupons = RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<RegistroB440>(BuscarTotalizadoresRetidosPDVRegistroB440(filtro));

            // AddRange on an empty sequence adds nothing, so these checks only skip the call and
            // do not change the result.
            if (_listaRegistroB440Notas.Count() > 0)
            {
                lista.AddRange(_listaRegistroB440Notas);
            }

            if (_listaRegistroB440Entradas.Count() > 0)
            {
                lista.AddRange(_listaRegistroB440Entradas);
            }

            if (_listaRegistroB440Outros.Count() > 0)
            {
                lista.AddRange(_listaRegistroB440Outros);
            }

            if (_listaRegistroB440Cupons.Count() > 0)
            {
                lista.AddRange(_listaRegistroB440Cupons);
            }

            // Grouping merges rows for the same participant and direction from all four sources.
            // For example, client 7 with IND_OPER 1 might have an invoice row (VL_CONT_RT 100,
            // VL_ISS_RT 5) and a coupon row (VL_CONT_RT 40, VL_ISS_RT 0); these become one record
            // with 140 and 5. The entry and other-note queries return one row per item, so their
            // totals are formed only here. The result is a deferred LINQ query over the in-memory
            // list, so each enumeration regroups it without querying the database again.
            return lista
                .GroupBy(r => new { r.COD_PART, r.IND_OPER })
                .Select(grp => new
                {
                    grp.Key.COD_PART,
                    grp.Key.IND_OPER,
                    _VL_BC_ISS_RT = grp.Sum(p => p.VL_BC_ISS_RT),
                    _VL_CONT_RT = grp.Sum(p => p.VL_CONT_RT),
                    _VL_ISS_RT = grp.Sum(p => p.VL_ISS_RT)
                })
                .Select(x => new RegistroB440
                {
                    COD_PART = x.COD_PART,
                    IND_OPER = x.IND_OPER,
                    VL_BC_ISS_RT = x._VL_BC_ISS_RT,
                    VL_CONT_RT = x._VL_CONT_RT,
                    VL_ISS_RT = x._VL_ISS_RT
                });
        }

        #region [ REGISTRO B440 - NOTAS FATURAMENTO ]

        private string BuscarTotalizadoresRetidosNotasFaturamentoRegistroB440(string filtro)
        {
            StringBuilder str = new StringBuilder();

            // Ties the filter's company and branch conditions to the invoice header table joined
            // below.
            filtro = filtro.Replace("CD_EMPRESA", "TBL_NOTAS_FATURAMENTO.CD_EMPRESA").Replace("CD_FILIAL", "TBL_NOTAS_FATURAMENTO.CD_FILIAL");

            str.AppendLine("SELECT    ");
            // Every row from billing invoices is reported with operation indicator 1.
            str.AppendLine("	1 AS IND_OPER,  ");
            str.AppendLine("	TBL_NOTAS_FATURAMENTO.CD_CLIENTE AS COD_PART, ");
            str.AppendLine("	SUM(ISNULL(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_TOTAL, 0)) AS VL_CONT_RT,   ");
            // The ISS base is reported only when the group's retained ISS is nonzero. For example,
            // a base of 1000 with retained ISS 0 yields 0, while retained ISS 20 yields 1000.
            str.AppendLine("	IIF(SUM(ISNULL(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_ISS_RETIDO, 0)) = 0, 0, SUM(ISNULL(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_BASE_ISS,0))) AS VL_BC_ISS_RT,  ");
            str.AppendLine("	SUM(ISNULL(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_ISS_RETIDO, 0)) AS VL_ISS_RT  ");
            str.AppendLine("	FROM    ");
            str.AppendLine("TBL_NOTAS_FATURAMENTO_SERVICOS INNER JOIN   ");
            str.AppendLine("	TBL_NOTAS_FATURAMENTO ON    ");
            str.AppendLine(" TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO_SERVICOS.CD_LANCAMENTO ");
            str.AppendLine(string.Format("WHERE  {0}   ", filtro));
            // IND_OPER is constant in this query, so grouping by client alone gives one row per
            // client.
            str.AppendLine("  GROUP BY   ");
            str.AppendLine("TBL_NOTAS_FATURAMENTO.CD_CLIENTE ");

            return str.ToString();
        }

        #endregion [ REGISTRO B440 - NOTAS FATURAMENTO ]

        #region [ REGISTRO B440 - NOTAS ENTRADA ]

        private string BuscarTotalizadoresRetidosNotasEntradaRegistroB440(string filtro)
        {
            StringBuilder str = new StringBuilder();

            filtro = filtro.Replace("CD_EMPRESA", "TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_EMPRESA").Replace("CD_FILIAL", "TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_FILIAL");

            str.AppendLine("SELECT   ");
            // Purchase entries are always reported with indicator 0 and with zero ISS base and
            // retained ISS.
            str.AppendLine("	0 AS IND_OPER, ");
            str.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_FORNECEDOR AS COD_PART, ");
            // There is no GROUP BY here, so each matching item becomes its own row, carrying that
            // item's total.
            str.AppendLine("	ISNULL(TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.VL_TOTAL, 0) AS VL_CONT_RT,  ");
            str.AppendLine("	0 AS VL_BC_ISS_RT, ");
            str.AppendLine("	0 AS VL_ISS_RT ");
            str.AppendLine("	FROM  ");
            str.AppendLine("TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS INNER JOIN  ");
            str.AppendLine("	TBL_COMPRAS_NOTAFISCAL_ENTRADA ON  ");
            str.AppendLine("TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA = TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA INNER JOIN  ");
            str.AppendLine("	TBL_MATERIAIS ON  ");
            str.AppendLine("TBL_MATERIAIS.CD_MATERIAL = TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_MATERIAL ");
            // Only items whose material is flagged X_SERVICO = 1 are counted; the same restriction
            // appears in the other-notes and coupon queries.
            str.AppendLine(string.Format(" WHERE {0} AND TBL_MATERIAIS.X_SERVICO = 1  ", filtro));

            return str.ToString();
        }

        #endregion [ REGISTRO B440 - NOTAS ENTRADA ]

        #region [ REGISTRO B440 - OUTRAS NOTAS ]

        private string BuscarTotalizadoresRetidosOutrasNotasRegistroB440(string filtro)
        {
            StringBuilder str = new StringBuilder();

            filtro = filtro.Replace("CD_EMPRESA", "TBL_NOTAS_EMITIDAS.CD_EMPRESA").Replace("CD_FILIAL", "TBL_NOTAS_EMITIDAS.CD_FILIAL");

            str.AppendLine("SELECT    ");
            // The indicator comes from the document type: CD_OPERACAO 1 gives 0, and any other
            // value gives 1. A NULL also gives 1, because the comparison is then not true and IIF
            // takes its second branch.
            str.AppendLine("	IIF(TBL_TIPO_DOCUMENTOS.CD_OPERACAO = 1, 0, 1) AS IND_OPER, ");
            // The participant comes from the note's entity rather than from a client or supplier
            // column.
            str.AppendLine("	TBL_NOTAS_EMITIDAS.CD_ENTIDADE AS COD_PART, ");
            str.AppendLine("	ISNULL(TBL_NOTAS_EMITIDAS_ITENS.VL_TOTAL, 0) AS VL_CONT_RT,   ");
            str.AppendLine("	0 AS VL_BC_ISS_RT,   ");
            str.AppendLine("	0 AS VL_ISS_RT  ");
            str.AppendLine("	FROM    ");
            str.AppendLine("TBL_NOTAS_EMITIDAS_ITENS INNER JOIN   ");
            str.AppendLine("	TBL_NOTAS_EMITIDAS ON    ");
            str.AppendLine("TBL_NOTAS_EMITIDAS.CD_NOTA = TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA INNER JOIN   ");
            str.AppendLine("	TBL_MATERIAIS ON   ");
            str.AppendLine("TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL INNER JOIN ");
            str.AppendLine("	TBL_TIPO_DOCUMENTOS ON ");
            str.AppendLine("TBL_TIPO_DOCUMENTOS.CD_TIPODOCUMENTO = TBL_NOTAS_EMITIDAS.CD_TIPODOCUMENTO  ");
            str.AppendLine(string.Format(" WHERE {0} AND TBL_MATERIAIS.X_SERVICO = 1   ", filtro));

            return str.ToString();
        }

        #endregion [ REGISTRO B440 - OUTRAS NOTAS ]

        #region [ REGISTRO B440 - CUPONS ]

        private string BuscarTotalizadoresRetidosPDVRegistroB440(string filtro)
        {
            StringBuilder str = new StringBuilder();

            // Only this builder also rewrites DT_EMISSAO, mapping a date condition in the filter
            // onto the coupon date column. The other builders leave DT_EMISSAO as it is.
            filtro = filtro.Replace("CD_EMPRESA", "TBL_PDV.CD_EMPRESA").Replace("CD_FILIAL", "TBL_PDV.CD_FILIAL").Replace("DT_EMISSAO", "TBL_PDV.DT_CUPOM_FISCAL");

            str.AppendLine("SELECT    ");
            str.AppendLine("	1 AS IND_OPER, ");
            str.AppendLine("	TBL_PDV.CD_CLIENTE AS COD_PART, ");
            // Coupon values are summed per client with indicator 1, so after the in-memory merge
            // they add to the same participant's invoice totals.
            str.AppendLine("	SUM(ISNULL(TBL_PDV_ITENS.VL_TOTAL, 0)) AS VL_CONT_RT,  ");
            str.AppendLine("	0 AS VL_BC_ISS_RT,     ");
            str.AppendLine("	0 AS VL_ISS_RT	 ");
            str.AppendLine("	FROM    ");
            str.AppendLine("	TBL_PDV_ITENS INNER JOIN   ");
            str.AppendLine("	TBL_PDV ON    ");
            str.AppendLine("TBL_PDV.CD_PDV = TBL_PDV_ITENS.CD_PDV INNER JOIN   ");
            str.AppendLine("	TBL_MATERIAIS ON   ");
            str.AppendLine("TBL_MATERIAIS.CD_MATERIAL = TBL_PDV_ITENS.CD_MATERIAL ");
            str.AppendLine(string.Format("WHERE {0} AND TBL_MATERIAIS.X_SERVICO = 1   ", filtro));
            str.AppendLine("  GROUP BY  ");
            str.AppendLine(" TBL_PDV.CD_CLIENTE ");

            return str.ToString();
        }

        #endregion [ REGISTRO B440 - CUPONS ]

        #endregion [ REGISTRO B440 ]
    }
}
