/*
 * Computes register B420 totals per service code and ISS rate from four sources: billing notes,
 * purchase entry notes, other issued notes and PDV sales. ConsultarTotalizadoresNotasRegistroB420
 * runs four separate queries through RepositorioBaseEmpresarial.ObterInstancia, each built from
 * the caller's filter. It joins the results and groups them in memory by COD_SERV and ALIQ_ISS,
 * summing the four amount columns. The billing and PDV queries already aggregate in SQL with GROUP
 * BY. The entry and other-notes queries return one row per item, and only the in-memory grouping
 * sums them.
 */
#region Bibliotecas
using Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoB;
using System.Collections.Generic;
using System.Linq;
#endregion

namespace Mivorio.Empresarial.SpedFiscal.Consultas
{
    public class ConsultasBlocoBRegistroB420
    {
        public ConsultasBlocoBRegistroB420() { }

        /// <summary>
        /// filtro must be a non-null SQL condition using bare CD_EMPRESA, CD_FILIAL and DT_EMISSAO.
        /// Each builder rewrites its own parameter copy, so the caller's string is not changed.
        /// </summary>
        public IEnumerable<RegistroB420> ConsultarTotalizadoresNotasRegistroB420(string filtro)
        {
            List<RegistroB420> listaRegistroB420 = new List<RegistroB420>();

            // Each call is a separate database query, and the results stay apart until the merge
            // below.
            IEnumerable<RegistroB420> totalizadoresListaNFSFaturamento = Mivorio.Empresarial.DBO.RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<RegistroB420>(BuscarTotalizadoresNotasFaturamentoRegistroB420(filtro));
            IEnumerable<RegistroB420> totalizadoresListaNFSEntrada = Mivorio.Empresarial.DBO.RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<RegistroB420>(BuscarTotalizadoresNotasEntradaRegistroB420(filtro));
            IEnumerable<RegistroB420> totalizadoresOutrasNotas = Mivorio.Empresarial.DBO.RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<RegistroB420>(BuscarTotalizadoresOutrasNotasRegistroB420(filtro));
            IEnumerable<RegistroB420> totalizadoresPDV = Mivorio.Empresarial.DBO.RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<RegistroB420>(BuscarTotalizadoresPDVRegistroB420(filtro));

            // Results are appended in source order: billing, entry, other notes, PDV. GroupBy
            // yields groups in the order their keys first occur, so this order decides the output
            // order.
            if (totalizadoresListaNFSFaturamento.Count() > 0)
            {
                listaRegistroB420.AddRange(totalizadoresListaNFSFaturamento);
            }
            if (totalizadoresListaNFSEntrada.Count() > 0)
            {
                listaRegistroB420.AddRange(totalizadoresListaNFSEntrada);
            }
            if (totalizadoresOutrasNotas.Count() > 0)
            {
                listaRegistroB420.AddRange(totalizadoresOutrasNotas);
            }
            if (totalizadoresPDV.Count() > 0)
            {
                listaRegistroB420.AddRange(totalizadoresPDV);
            }

            // Rows from different sources with the same code and rate merge into one. For example,
            // billing (COD_SERV A, ALIQ_ISS 5, VL_CONT 100) plus PDV (A, 5, VL_CONT 50) gives one
            // row with VL_CONT 150. Entry and other-note rows carry ALIQ_ISS 0, so they merge with
            // each other but not with a rate-5 row.
            return listaRegistroB420.GroupBy(r => new { r.COD_SERV, r.ALIQ_ISS }).
                                     Select(grp => new { grp.Key.COD_SERV, grp.Key.ALIQ_ISS, VL_BC_ISS = grp.Sum(p => p.VL_BC_ISS), VL_CONT = grp.Sum(p => p.VL_CONT), VL_ISNT_ISS = grp.Sum(p => p.VL_ISNT_ISS), VL_ISS = grp.Sum(p => p.VL_ISS) }).
                                     Select(x => new RegistroB420
                                     {
                                         COD_SERV = x.COD_SERV,
                                         ALIQ_ISS = x.ALIQ_ISS,
                                         VL_BC_ISS = x.VL_BC_ISS,
                                         VL_CONT = x.VL_CONT,
                                         VL_ISNT_ISS = x.VL_ISNT_ISS,
                                         VL_ISS = x.VL_ISS,
                                     });
        }

        private string BuscarTotalizadoresNotasFaturamentoRegistroB420(string filtro)
        {
            System.Text.StringBuilder sql = new System.Text.StringBuilder();

            filtro = filtro.Replace("CD_EMPRESA", "TBL_NOTAS_FATURAMENTO.CD_EMPRESA").
                Replace("CD_FILIAL", "TBL_NOTAS_FATURAMENTO.CD_FILIAL");

            sql.AppendLine("SELECT   ");
            // SUM over ISNULL counts null amounts as 0. When no item matches the filter, GROUP BY
            // returns no row rather than a row of zeros.
            sql.AppendLine("\tSUM(ISNULL(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_TOTAL, 0)) AS VL_CONT,  ");
            sql.AppendLine("\tSUM(ISNULL(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_BASE_ISS, 0)) AS VL_BC_ISS,  ");
            // The rate is not summed, because it is a GROUP BY key; each row holds one rate per
            // service code.
            sql.AppendLine("\tISNULL(TBL_NOTAS_FATURAMENTO_SERVICOS.AL_ISS, 0) AS ALIQ_ISS,  ");
            sql.AppendLine("\tSUM(ISNULL(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_ISS, 0)) AS VL_ISS,  ");
            // The non-taxed total adds the three reduction sums, for example 30 + 10 + 0 = 40 for
            // a group.
            sql.AppendLine("\tSUM(ISNULL(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_ALIMENTACAO, 0)) + " +
                                                    "  ");
            sql.AppendLine("\tSUM(ISNULL(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_SUBCONTRATADO, 0)) + " +
                                                    "  ");
            sql.AppendLine("\tSUM(ISNULL(TBL_NOTAS_FATURAMENTO_SERVICOS.VL_REDUCAO_TRANSPORTE, 0))  AS VL_ISNT_ISS," +
                                                    "  ");
            sql.AppendLine("\tTBL_SERVICOS_LISTA_SERVICOS.DS_CODIGO_LISTA\tAS COD_SERV   ");

            sql.AppendLine("\tFROM   ");
            sql.AppendLine("TBL_NOTAS_FATURAMENTO_SERVICOS INNER JOIN  ");
            sql.AppendLine("\tTBL_NOTAS_FATURAMENTO ON   ");
            sql.AppendLine("TBL_NOTAS_FATURAMENTO.CD_LANCAMENTO = TBL_NOTAS_FATURAMENTO_SERVICOS.CD_LANCAMENTO " +
                                            "INNER JOIN  ");
            sql.AppendLine("\tTBL_MATERIAIS ON  ");
            sql.AppendLine("TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_FATURAMENTO_SERVICOS.CD_SERVICO INNER JOIN  ");
            sql.AppendLine("\tTBL_SERVICOS_LISTA_SERVICOS ON  ");
            sql.AppendLine("TBL_SERVICOS_LISTA_SERVICOS.CD_LISTA = TBL_MATERIAIS.CD_LISTA_SERVICO  ");

            // There is no X_SERVICO = 1 condition here, unlike the other three builders.
            sql.AppendLine(string.Format("  WHERE {0}  ", filtro));
            // Grouping by raw AL_ISS puts a null rate and a 0 rate in separate SQL groups, both
            // shown as ALIQ_ISS 0. The in-memory grouping later merges them.
            sql.AppendLine("  GROUP BY  ");
            sql.AppendLine("TBL_SERVICOS_LISTA_SERVICOS.DS_CODIGO_LISTA, ");
            sql.AppendLine("TBL_NOTAS_FATURAMENTO_SERVICOS.AL_ISS ");


            return sql.ToString();
        }

        private string BuscarTotalizadoresNotasEntradaRegistroB420(string filtro)
        {
            System.Text.StringBuilder sql = new System.Text.StringBuilder();

            filtro = filtro.Replace("CD_EMPRESA", "TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_EMPRESA").
                Replace("CD_FILIAL", "TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_FILIAL");

            // Without SUM or GROUP BY, this returns one row per entry item, and the totals form
            // only in the in-memory grouping.
            sql.AppendLine("SELECT  ");
            sql.AppendLine("\tISNULL(TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.VL_TOTAL, 0) AS VL_CONT, ");
            // Only VL_CONT is filled. ALIQ_ISS 0 places these rows in the rate-0 group for their
            // service code.
            sql.AppendLine("\t0 AS VL_BC_ISS, ");
            sql.AppendLine("\t0 AS ALIQ_ISS, ");
            sql.AppendLine("\t0 AS VL_ISS, ");
            sql.AppendLine("\t0 AS VL_ISNT_ISS, ");
            sql.AppendLine("\tTBL_SERVICOS_LISTA_SERVICOS.DS_CODIGO_LISTA AS COD_SERV ");

            sql.AppendLine("\tFROM ");
            sql.AppendLine("TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS INNER JOIN ");
            sql.AppendLine("\tTBL_COMPRAS_NOTAFISCAL_ENTRADA ON ");
            sql.AppendLine("TBL_COMPRAS_NOTAFISCAL_ENTRADA.CD_ENTRADA = " +
                                            "TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_ENTRADA INNER JOIN ");
            sql.AppendLine("\tTBL_MATERIAIS ON ");
            sql.AppendLine("TBL_MATERIAIS.CD_MATERIAL = TBL_COMPRAS_NOTAFISCAL_ENTRADA_ITENS.CD_MATERIAL INNER JOIN ");
            sql.AppendLine("\tTBL_SERVICOS_LISTA_SERVICOS ON  ");
            sql.AppendLine("TBL_SERVICOS_LISTA_SERVICOS.CD_LISTA = TBL_MATERIAIS.CD_LISTA_SERVICO  ");
            // The filter is ANDed with X_SERVICO = 1, so only materials flagged as services count.
            sql.AppendLine(string.Format(" WHERE {0} AND TBL_MATERIAIS.X_SERVICO = 1 ", filtro));

            return sql.ToString();
        }

        private string BuscarTotalizadoresOutrasNotasRegistroB420(string filtro)
        {
            System.Text.StringBuilder sql = new System.Text.StringBuilder();

            filtro = filtro.Replace("CD_EMPRESA", "TBL_NOTAS_EMITIDAS.CD_EMPRESA").
                Replace("CD_FILIAL", "TBL_NOTAS_EMITIDAS.CD_FILIAL");

            // Like the entry query, this returns one row per issued-note item with only VL_CONT
            // filled, summed later in memory.
            sql.AppendLine("SELECT   ");
            sql.AppendLine("\tISNULL(TBL_NOTAS_EMITIDAS_ITENS.VL_TOTAL, 0) AS VL_CONT,  ");
            sql.AppendLine("\t0 AS VL_BC_ISS,  ");
            sql.AppendLine("\t0 AS ALIQ_ISS,  ");
            sql.AppendLine("\t0 AS VL_ISS,  ");
            sql.AppendLine("\t0 AS VL_ISNT_ISS,  ");
            sql.AppendLine("\tTBL_SERVICOS_LISTA_SERVICOS.DS_CODIGO_LISTA\tAS COD_SERV  ");
            sql.AppendLine("\tFROM   ");
            sql.AppendLine("TBL_NOTAS_EMITIDAS_ITENS INNER JOIN  ");
            sql.AppendLine("\tTBL_NOTAS_EMITIDAS ON   ");
            sql.AppendLine("TBL_NOTAS_EMITIDAS.CD_NOTA = TBL_NOTAS_EMITIDAS_ITENS.CD_NOTA INNER JOIN  ");
            sql.AppendLine("\tTBL_MATERIAIS ON  ");
            sql.AppendLine("TBL_MATERIAIS.CD_MATERIAL = TBL_NOTAS_EMITIDAS_ITENS.CD_MATERIAL INNER JOIN  ");
            sql.AppendLine("\tTBL_SERVICOS_LISTA_SERVICOS ON  ");
            sql.AppendLine("TBL_SERVICOS_LISTA_SERVICOS.CD_LISTA = TBL_MATERIAIS.CD_LISTA_SERVICO  ");
            sql.AppendLine(string.Format(" WHERE {0} AND TBL_MATERIAIS.X_SERVICO = 1  ", filtro));

            return sql.ToString();
        }

        private string BuscarTotalizadoresPDVRegistroB420(string filtro)
        {
            System.Text.StringBuilder sql = new System.Text.StringBuilder();

            // Besides qualifying company and branch, this redirects a DT_EMISSAO condition to
            // TBL_PDV.DT_CUPOM_FISCAL.
            filtro = filtro.Replace("CD_EMPRESA", "TBL_PDV.CD_EMPRESA").
                    Replace("CD_FILIAL", "TBL_PDV.CD_FILIAL").
                    Replace("DT_EMISSAO", "TBL_PDV.DT_CUPOM_FISCAL");

            sql.AppendLine("SELECT   ");
            sql.AppendLine("\tSUM(ISNULL(TBL_PDV_ITENS.VL_TOTAL, 0)) AS VL_CONT, ");
            sql.AppendLine("\tSUM(ISNULL(TBL_PDV_ITENS.VL_BASE_ISS, 0)) AS VL_BC_ISS, ");
            sql.AppendLine("   ISNULL(TBL_PDV_ITENS.AL_ISS, 0) AS ALIQ_ISS, ");
            sql.AppendLine("\tSUM(ISNULL(TBL_PDV_ITENS.VL_ISS, 0)) AS VL_ISS, ");
            // PDV sales contribute no non-taxed amount, so VL_ISNT_ISS is 0 in every PDV group.
            sql.AppendLine("\t0 AS VL_ISNT_ISS, ");
            sql.AppendLine("\tTBL_SERVICOS_LISTA_SERVICOS.DS_CODIGO_LISTA AS COD_SERV ");

            sql.AppendLine("\tFROM   ");
            sql.AppendLine("\tTBL_PDV_ITENS INNER JOIN  ");
            sql.AppendLine("\tTBL_PDV ON   ");
            sql.AppendLine("TBL_PDV.CD_PDV = TBL_PDV_ITENS.CD_PDV INNER JOIN  ");
            sql.AppendLine("\tTBL_MATERIAIS ON  ");
            sql.AppendLine("TBL_MATERIAIS.CD_MATERIAL = TBL_PDV_ITENS.CD_MATERIAL INNER JOIN  ");
            sql.AppendLine("\tTBL_SERVICOS_LISTA_SERVICOS ON  ");
            sql.AppendLine("TBL_SERVICOS_LISTA_SERVICOS.CD_LISTA = TBL_MATERIAIS.CD_LISTA_SERVICO  ");
            sql.AppendLine(string.Format("WHERE {0} AND TBL_MATERIAIS.X_SERVICO = 1  ", filtro));
            // Grouped like the billing query, by service code and item rate, so the in-memory step
            // can merge PDV and billing groups that share both keys.
            sql.AppendLine("  GROUP BY  ");
            sql.AppendLine("TBL_SERVICOS_LISTA_SERVICOS.DS_CODIGO_LISTA, ");
            sql.AppendLine("TBL_PDV_ITENS.AL_ISS ");

            return sql.ToString();
        }
    }
}
