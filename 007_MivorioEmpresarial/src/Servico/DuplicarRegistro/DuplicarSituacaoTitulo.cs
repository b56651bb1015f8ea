/*
 * Builds the SQL that selects the origin company's title situations missing from the destination,
 * so that DuplicarRegistroEmpresa can load them as SituacaoTituloDuplicar and insert them. Unlike
 * the other duplicators shown, this class is not sealed, so a derived class could override the
 * query.
 */
using Mivorio.Empresarial.Dominio.Entidades.DuplicarRegistro;
using System;
using System.Text;

namespace Mivorio.Empresarial.Servico.DuplicarRegistro
{
    public class DuplicarSituacaoTitulo : DuplicarRegistroEmpresa<SituacaoTituloDuplicar>
    {
        #region Métodos Protegidos

        protected override string ObterSqlPesquisaRegistrosDuplicar(Int32 codigoEmpresaOrigem,
                                                                    Int32 codigoEmpresaDestino,
                                                                    Int32 codigoUsuario)
        {
            StringBuilder sqlSituacaoTituloDuplicar = new StringBuilder();
            sqlSituacaoTituloDuplicar.Append("SELECT SITUACAO_TITULO_ORIGEM.CD_SITUACAO_TITULO, ");
            sqlSituacaoTituloDuplicar.Append(string.Format("      {0} AS CD_EMPRESA, ", codigoEmpresaDestino));
            // The fee cost centre, fee account, transfer current account and both history codes
            // are copied unchanged, so the new row refers to the same code numbers as the origin
            // row.
            sqlSituacaoTituloDuplicar.Append("       SITUACAO_TITULO_ORIGEM.CD_CENTRO_CUSTO_TAXA, ");
            sqlSituacaoTituloDuplicar.Append("       SITUACAO_TITULO_ORIGEM.CD_CONTA_CONTABIL_TAXA, ");
            sqlSituacaoTituloDuplicar.Append("       SITUACAO_TITULO_ORIGEM.CD_CONTA_CORRENTE_TRANSFERENCIA, ");
            sqlSituacaoTituloDuplicar.Append("       SITUACAO_TITULO_ORIGEM.CD_HISTORICO_TAXA, ");
            sqlSituacaoTituloDuplicar.Append("       SITUACAO_TITULO_ORIGEM.CD_HISTORICO_TRANSFERENCIA, ");
            // The running user fills both user columns of every copied row.
            sqlSituacaoTituloDuplicar.Append(string.Format("      {0} AS CD_USUARIO, ", codigoUsuario));
            sqlSituacaoTituloDuplicar.Append(string.Format("      {0} AS CD_USUARIOAT, ", codigoUsuario));
            sqlSituacaoTituloDuplicar.Append("       SITUACAO_TITULO_ORIGEM.DS_SITUACAO_TITULO, ");
            // Both dates come from GETDATE() at query time, so every copied row in one run gets
            // the same read-moment stamp.
            sqlSituacaoTituloDuplicar.Append("       GETDATE() AS DT_ATUALIZACAO, ");
            sqlSituacaoTituloDuplicar.Append("       GETDATE() AS DT_CADASTRO, ");
            sqlSituacaoTituloDuplicar.Append("       SITUACAO_TITULO_ORIGEM.NR_TIPO_SITUACAO, ");
            sqlSituacaoTituloDuplicar.Append("       SITUACAO_TITULO_ORIGEM.NR_TIPO_TAXA, ");
            // VL_TAXA, both type numbers and X_GERAR_TRANSFERENCIA are copied exactly as in the
            // origin.
            sqlSituacaoTituloDuplicar.Append("       SITUACAO_TITULO_ORIGEM.VL_TAXA, ");
            sqlSituacaoTituloDuplicar.Append("       SITUACAO_TITULO_ORIGEM.X_GERAR_TRANSFERENCIA ");
            sqlSituacaoTituloDuplicar.Append("  FROM TBL_FINANCEIRO_SITUACAO_TITULO SITUACAO_TITULO_ORIGEM ");
            sqlSituacaoTituloDuplicar.Append(string.Format("WHERE SITUACAO_TITULO_ORIGEM.CD_EMPRESA = {0} ", codigoEmpresaOrigem));
            // Matching on CD_SITUACAO_TITULO alone means a destination situation with that code
            // blocks the copy even when its description differs. Example: the origin has codes 1,
            // 2 and 3, and the destination has 3 with another description, so only 1 and 2 are
            // returned.
            sqlSituacaoTituloDuplicar.Append("   AND NOT EXISTS ( ");
            sqlSituacaoTituloDuplicar.Append("           SELECT SITUACAO_TITULO_DESTINO.CD_SITUACAO_TITULO ");
            sqlSituacaoTituloDuplicar.Append("             FROM TBL_FINANCEIRO_SITUACAO_TITULO SITUACAO_TITULO_DESTINO ");
            sqlSituacaoTituloDuplicar.Append(string.Format("           WHERE SITUACAO_TITULO_DESTINO.CD_EMPRESA = {0} ", codigoEmpresaDestino));
            sqlSituacaoTituloDuplicar.Append("              AND SITUACAO_TITULO_DESTINO.CD_SITUACAO_TITULO = SITUACAO_TITULO_ORIGEM.CD_SITUACAO_TITULO ");
            sqlSituacaoTituloDuplicar.Append("       ) ");

            return sqlSituacaoTituloDuplicar.ToString();
        }

        #endregion Métodos Protegidos
    }
}
