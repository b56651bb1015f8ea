/*
 * Builds the SQL that picks origin-company chart-of-accounts rows with X_ATRIBUTO = 0 whose
 * CD_CONTA the destination company does not yet have, so that DuplicarRegistroEmpresa can load
 * them as PlanoContasDuplicar and insert them. Account code, linked account, entity, level, nature
 * and flags are copied unchanged. Company, both user columns and both dates are replaced.
 */
using Mivorio.Empresarial.Dominio.Entidades.DuplicarRegistro;
using System;
using System.Text;

namespace Mivorio.Empresarial.Servico.DuplicarRegistro
{
    public sealed class DuplicarPlanoContas : DuplicarRegistroEmpresa<PlanoContasDuplicar>
    {
        #region Métodos Protegidos

        protected override string ObterSqlPesquisaRegistrosDuplicar(Int32 codigoEmpresaOrigem,
                                                                    Int32 codigoEmpresaDestino,
                                                                    Int32 codigoUsuario)
        {
            StringBuilder sqlPlanoContasDuplicar = new StringBuilder();
            sqlPlanoContasDuplicar.Append("SELECT PLANO_CONTAS_ORIGEM.CD_CONTA, ");
            // CD_CONTA_VINCULADA is copied as is, so the new account refers to the same linked
            // code number as the origin account.
            sqlPlanoContasDuplicar.Append("       PLANO_CONTAS_ORIGEM.CD_CONTA_VINCULADA, ");
            sqlPlanoContasDuplicar.Append(string.Format("      {0} AS CD_EMPRESA, ", codigoEmpresaDestino));
            sqlPlanoContasDuplicar.Append("       PLANO_CONTAS_ORIGEM.CD_ENTIDADE, ");
            sqlPlanoContasDuplicar.Append(string.Format("      {0} AS CD_USUARIO, ", codigoUsuario));
            sqlPlanoContasDuplicar.Append(string.Format("      {0} AS CD_USUARIOAT, ", codigoUsuario));
            sqlPlanoContasDuplicar.Append("       PLANO_CONTAS_ORIGEM.DS_ABREVIACAO, ");
            sqlPlanoContasDuplicar.Append("       PLANO_CONTAS_ORIGEM.DS_CLASSIFICACAO, ");
            sqlPlanoContasDuplicar.Append("       PLANO_CONTAS_ORIGEM.DS_CONTA, ");
            // Both dates come from GETDATE() when this query executes, not when the row is
            // inserted.
            sqlPlanoContasDuplicar.Append("       GETDATE() AS DT_ATUALIZACAO, ");
            sqlPlanoContasDuplicar.Append("       GETDATE() AS DT_CADASTRO, ");
            sqlPlanoContasDuplicar.Append("       PLANO_CONTAS_ORIGEM.NR_CPFCNPJ, ");
            sqlPlanoContasDuplicar.Append("       PLANO_CONTAS_ORIGEM.NR_NATUREZA, ");
            sqlPlanoContasDuplicar.Append("       PLANO_CONTAS_ORIGEM.NR_NIVEL, ");
            sqlPlanoContasDuplicar.Append("       PLANO_CONTAS_ORIGEM.X_ATIVO, ");
            sqlPlanoContasDuplicar.Append("       PLANO_CONTAS_ORIGEM.X_ATRIBUTO, ");
            sqlPlanoContasDuplicar.Append("       PLANO_CONTAS_ORIGEM.X_TIPO ");
            sqlPlanoContasDuplicar.Append("  FROM TBL_CONTABIL_PLANO_CONTAS PLANO_CONTAS_ORIGEM ");
            sqlPlanoContasDuplicar.Append(string.Format("WHERE PLANO_CONTAS_ORIGEM.CD_EMPRESA = {0} ", codigoEmpresaOrigem));
            // Only rows with X_ATRIBUTO = 0 qualify, and an origin account with any other value is
            // never copied. The NOT EXISTS check compares CD_CONTA alone, so an existing
            // destination account blocks the copy whatever its own X_ATRIBUTO.
            sqlPlanoContasDuplicar.Append("   AND PLANO_CONTAS_ORIGEM.X_ATRIBUTO = 0 ");
            // Example: the origin holds accounts A and B with X_ATRIBUTO 0 and C with 1, and the
            // destination already has A, so only B is returned. Running this again with the same
            // data returns nothing.
            sqlPlanoContasDuplicar.Append("   AND NOT EXISTS ( ");
            sqlPlanoContasDuplicar.Append("           SELECT PLANO_CONTAS_DESTINO.CD_CONTA ");
            sqlPlanoContasDuplicar.Append("             FROM TBL_CONTABIL_PLANO_CONTAS PLANO_CONTAS_DESTINO ");
            sqlPlanoContasDuplicar.Append(string.Format("           WHERE PLANO_CONTAS_DESTINO.CD_EMPRESA = {0} ", codigoEmpresaDestino));
            sqlPlanoContasDuplicar.Append("              AND PLANO_CONTAS_DESTINO.CD_CONTA = PLANO_CONTAS_ORIGEM.CD_CONTA ");
            sqlPlanoContasDuplicar.Append("       ) ");

            return sqlPlanoContasDuplicar.ToString();
        }

        #endregion Métodos Protegidos
    }
}
