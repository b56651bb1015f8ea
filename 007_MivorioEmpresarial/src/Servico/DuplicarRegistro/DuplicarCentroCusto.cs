/*
 * Builds the SQL that selects cost centres of an origin company that the destination company
 * lacks, so that DuplicarRegistroEmpresa can read them as CentroCustoDuplicar objects and insert
 * them. Each row keeps the origin's CD_CENTRO_CUSTO and descriptive columns, but the query swaps
 * in the destination company, the running user and fresh timestamps.
 */
using Mivorio.Empresarial.Dominio.Entidades.DuplicarRegistro;
using System;
using System.Text;

namespace Mivorio.Empresarial.Servico.DuplicarRegistro
{
    public sealed class DuplicarCentroCusto : DuplicarRegistroEmpresa<CentroCustoDuplicar>
    {
        #region Métodos Protegidos

        /// <summary>
        /// Returns only the SQL text, and the base class runs it. Example: the origin has centres
        /// 10, 20 and 30 and the destination already has 20, so only rows for 10 and 30 are
        /// returned.
        /// </summary>
        protected override string ObterSqlPesquisaRegistrosDuplicar(Int32 codigoEmpresaOrigem,
                                                                    Int32 codigoEmpresaDestino,
                                                                    Int32 codigoUsuario)
        {
            StringBuilder sqlCentroCustoDuplicar = new StringBuilder();
            sqlCentroCustoDuplicar.Append("SELECT CENTRO_CUSTOS_ORIGEM.CD_CENTRO_CUSTO, ");
            // The destination code is written as a literal column, so every returned row is
            // already stamped for the destination company.
            sqlCentroCustoDuplicar.Append(string.Format("      {0}  AS CD_EMPRESA, ", codigoEmpresaDestino));
            sqlCentroCustoDuplicar.Append(string.Format("      {0} AS CD_USUARIO, ", codigoUsuario));
            sqlCentroCustoDuplicar.Append(string.Format("      {0} AS CD_USUARIOAT, ", codigoUsuario));
            sqlCentroCustoDuplicar.Append("       CENTRO_CUSTOS_ORIGEM.DS_CENTRO_CUSTO, ");
            sqlCentroCustoDuplicar.Append("       CENTRO_CUSTOS_ORIGEM.DS_CLASSIFICACAO, ");
            sqlCentroCustoDuplicar.Append("       CENTRO_CUSTOS_ORIGEM.DS_OBS, ");
            // GETDATE() is evaluated when this query runs, so both dates record the moment of
            // reading, not the later insert.
            sqlCentroCustoDuplicar.Append("       GETDATE() AS DT_CADASTRO, ");
            sqlCentroCustoDuplicar.Append("       GETDATE() AS DT_ATUALIZACAO, ");
            sqlCentroCustoDuplicar.Append("       CENTRO_CUSTOS_ORIGEM.NR_DESPESA_DRE, ");
            sqlCentroCustoDuplicar.Append("       CENTRO_CUSTOS_ORIGEM.X_ATIVO, ");
            sqlCentroCustoDuplicar.Append("       CENTRO_CUSTOS_ORIGEM.X_TIPO ");
            sqlCentroCustoDuplicar.Append("  FROM TBL_CUSTOS_CENTRO_CUSTOS CENTRO_CUSTOS_ORIGEM ");
            sqlCentroCustoDuplicar.Append(string.Format("WHERE CENTRO_CUSTOS_ORIGEM.CD_EMPRESA = {0} ", codigoEmpresaOrigem));
            // Matching on CD_CENTRO_CUSTO makes reruns skip centres already copied. When origin
            // equals destination, every row matches itself and nothing is returned.
            sqlCentroCustoDuplicar.Append("   AND NOT EXISTS ( ");
            sqlCentroCustoDuplicar.Append("           SELECT CENTRO_CUSTOS_DESTINO.CD_CENTRO_CUSTO ");
            sqlCentroCustoDuplicar.Append("             FROM TBL_CUSTOS_CENTRO_CUSTOS CENTRO_CUSTOS_DESTINO ");
            sqlCentroCustoDuplicar.Append(string.Format("           WHERE CENTRO_CUSTOS_DESTINO.CD_EMPRESA = {0} ", codigoEmpresaDestino));
            sqlCentroCustoDuplicar.Append("              AND CENTRO_CUSTOS_DESTINO.CD_CENTRO_CUSTO = CENTRO_CUSTOS_ORIGEM.CD_CENTRO_CUSTO ");
            sqlCentroCustoDuplicar.Append("       ) ");

            return sqlCentroCustoDuplicar.ToString();
        }

        #endregion Métodos Protegidos
    }
}
