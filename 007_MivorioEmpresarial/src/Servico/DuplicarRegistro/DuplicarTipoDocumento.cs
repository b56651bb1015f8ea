/*
 * Builds the SQL that selects the origin company's document types not yet duplicated into the
 * destination, so that DuplicarRegistroEmpresa can load them as TipoDocumentoDuplicar and insert
 * them. Unlike the other duplicators, it does not reuse the origin's key as the new row's key.
 * Instead, the origin code goes into CD_TIPODOCUMENTO_DUPLICADO, and the NOT EXISTS check reads
 * that column, so reruns skip types already copied. The CME reference is replaced by the value the
 * joined CME row holds in CD_CME_DUPLICADA.
 */
using Mivorio.Empresarial.Dominio.Entidades.DuplicarRegistro;
using System;
using System.Text;

namespace Mivorio.Empresarial.Servico.DuplicarRegistro
{
    public sealed class DuplicarTipoDocumento : DuplicarRegistroEmpresa<TipoDocumentoDuplicar>
    {
        #region Métodos Protegidos

        protected override String ObterSqlPesquisaRegistrosDuplicar(Int32 codigoEmpresaOrigem,
                                                                    Int32 codigoEmpresaDestino,
                                                                    Int32 codigoUsuario)
        {
            StringBuilder sqlTipoDocumentoDuplicar = new StringBuilder();
            // No CD_TIPODOCUMENTO column is selected, so the new row's own code is not taken from
            // the origin. Example: origin type 7 is copied with CD_TIPODOCUMENTO_DUPLICADO = 7.
            sqlTipoDocumentoDuplicar.Append("SELECT TIPO_DOCUMENTOS_ORIGEM.CD_TIPODOCUMENTO AS CD_TIPODOCUMENTO_DUPLICADO, ");
            sqlTipoDocumentoDuplicar.Append(string.Format("      {0} AS CD_EMPRESA, ", codigoEmpresaDestino));
            sqlTipoDocumentoDuplicar.Append(string.Format("      {0} AS CD_USUARIO, ", codigoUsuario));
            sqlTipoDocumentoDuplicar.Append(string.Format("      {0} AS CD_USUARIOAT, ", codigoUsuario));
            sqlTipoDocumentoDuplicar.Append("       GETDATE() AS DT_ATUALIZACAO, ");
            sqlTipoDocumentoDuplicar.Append("       GETDATE() AS DT_CADASTRO, ");
            sqlTipoDocumentoDuplicar.Append("       TIPO_DOCUMENTOS_ORIGEM.CD_CARTEIRA, ");
            sqlTipoDocumentoDuplicar.Append("       TIPO_DOCUMENTOS_ORIGEM.CD_CME_TRANSFERENCIA, ");
            sqlTipoDocumentoDuplicar.Append("       TIPO_DOCUMENTOS_ORIGEM.CD_FORMA_PAGAMENTO, ");
            sqlTipoDocumentoDuplicar.Append("       TIPO_DOCUMENTOS_ORIGEM.CD_OPERACAO, ");
            sqlTipoDocumentoDuplicar.Append("       TIPO_DOCUMENTOS_ORIGEM.CD_OPERACAO_COM_FISCAL, ");
            sqlTipoDocumentoDuplicar.Append("       TIPO_DOCUMENTOS_ORIGEM.CD_TIPO_DEVOLUCAO, ");
            sqlTipoDocumentoDuplicar.Append("       TIPO_DOCUMENTOS_ORIGEM.DS_TIPODOCUMENTO, ");
            sqlTipoDocumentoDuplicar.Append("       TIPO_DOCUMENTOS_ORIGEM.NR_VALOR_UNITARIO, ");
            sqlTipoDocumentoDuplicar.Append("       TIPO_DOCUMENTOS_ORIGEM.X_ALTERAR_VALOR_TOTAL_ITEM, ");
            sqlTipoDocumentoDuplicar.Append("       TIPO_DOCUMENTOS_ORIGEM.X_ATIVO, ");
            sqlTipoDocumentoDuplicar.Append("       TIPO_DOCUMENTOS_ORIGEM.X_BUSCA_CST_MATERIAL, ");
            sqlTipoDocumentoDuplicar.Append("       TIPO_DOCUMENTOS_ORIGEM.X_CONTRA_NOTA_PRODUTOR, ");
            sqlTipoDocumentoDuplicar.Append("       TIPO_DOCUMENTOS_ORIGEM.X_CREDITO_CIAP, ");
            sqlTipoDocumentoDuplicar.Append("       TIPO_DOCUMENTOS_ORIGEM.X_CREDITO_ICMS, ");
            sqlTipoDocumentoDuplicar.Append("       TIPO_DOCUMENTOS_ORIGEM.X_CREDITO_IPI, ");
            sqlTipoDocumentoDuplicar.Append("       TIPO_DOCUMENTOS_ORIGEM.X_CUPOM_REFERENCIADO, ");
            sqlTipoDocumentoDuplicar.Append("       TIPO_DOCUMENTOS_ORIGEM.X_ESTOQUE_FUTURO, ");
            sqlTipoDocumentoDuplicar.Append("       TIPO_DOCUMENTOS_ORIGEM.X_GERA_DEBITO_ENTREGA, ");
            sqlTipoDocumentoDuplicar.Append("       TIPO_DOCUMENTOS_ORIGEM.X_GERA_FIN_CP, ");
            sqlTipoDocumentoDuplicar.Append("       TIPO_DOCUMENTOS_ORIGEM.X_GERA_FIN_CR, ");
            sqlTipoDocumentoDuplicar.Append("       TIPO_DOCUMENTOS_ORIGEM.X_NOTA_EXPORTACAO, ");
            sqlTipoDocumentoDuplicar.Append("       TIPO_DOCUMENTOS_ORIGEM.X_NOTA_IMPORTACAO, ");
            sqlTipoDocumentoDuplicar.Append("       TIPO_DOCUMENTOS_ORIGEM.X_SIMPLES_REMESSA, ");
            sqlTipoDocumentoDuplicar.Append("       TIPO_DOCUMENTOS_ORIGEM.X_TRANSFERENCIA, ");
            // The origin's CD_CME itself is not selected; only the joined CME row's
            // CD_CME_DUPLICADA is carried over.
            sqlTipoDocumentoDuplicar.Append("       CME.CD_CME_DUPLICADA ");
            // WITH (NOLOCK) reads without shared locks in SQL Server, so rows from uncommitted
            // transactions may be included; the NOT EXISTS subquery has no such hint.
            sqlTipoDocumentoDuplicar.Append("  FROM dbo.TBL_TIPO_DOCUMENTOS TIPO_DOCUMENTOS_ORIGEM WITH (NOLOCK) ");
            // LEFT JOIN keeps document types that have no CD_CME or no matching CME row, giving
            // them a null CD_CME_DUPLICADA. The join ignores company, so a CD_CME that matches
            // several CME rows returns the type once per match.
            sqlTipoDocumentoDuplicar.Append("  LEFT JOIN dbo.TBL_CME AS CME WITH (NOLOCK) ");
            sqlTipoDocumentoDuplicar.Append("    ON TIPO_DOCUMENTOS_ORIGEM.CD_CME = CME.CD_CME ");
            sqlTipoDocumentoDuplicar.Append(string.Format("WHERE TIPO_DOCUMENTOS_ORIGEM.CD_EMPRESA = {0} ", codigoEmpresaOrigem));
            sqlTipoDocumentoDuplicar.Append("   AND NOT EXISTS ( ");
            sqlTipoDocumentoDuplicar.Append("           SELECT TIPO_DOCUMENTOS_DESTINO.CD_TIPODOCUMENTO ");
            sqlTipoDocumentoDuplicar.Append("             FROM dbo.TBL_TIPO_DOCUMENTOS TIPO_DOCUMENTOS_DESTINO ");
            sqlTipoDocumentoDuplicar.Append(string.Format("           WHERE TIPO_DOCUMENTOS_DESTINO.CD_EMPRESA = {0} ", codigoEmpresaDestino));
            // A destination row whose CD_TIPODOCUMENTO_DUPLICADO is null or another value does not
            // block the copy, even if it has the same description.
            sqlTipoDocumentoDuplicar.Append("              AND TIPO_DOCUMENTOS_DESTINO.CD_TIPODOCUMENTO_DUPLICADO = TIPO_DOCUMENTOS_ORIGEM.CD_TIPODOCUMENTO ");
            sqlTipoDocumentoDuplicar.Append("       ) ");

            return sqlTipoDocumentoDuplicar.ToString();
        }

        #endregion Métodos Protegidos
    }
}
