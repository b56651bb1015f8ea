/*
 * Resolves which warehouse code to use for a material at a given company and branch by trying four
 * sources in turn and returning the first positive code. The order is the material's own branch
 * default, then its subgroup's branch default, then the warehouse of the given salesperson, then
 * the branch's own default. Each level builds a SQL string and runs it through the shared
 * RepositorioBaseEmpresarial instance. A material that is not found, or no positive code at any
 * level, yields 0.
 */
using Mivorio.Empresarial.DBO;
using System;
using System.Text;

namespace Mivorio.Empresarial.Repositorio.Materiais
{
    public class AlmoxarifadoRepositorio
    {
        #region Métodos Públicos

        /// <summary>
        /// Retorna o código do almoxarifado padrão do material
        /// </summary>
        /// <param name="codigoMaterial">Código do material</param>
        /// <param name="codigoVendedor">Código do vendedor</param>
        /// <param name="codigoEmpresa">Código da empresa</param>
        /// <param name="codigoFilial">Código da filial</param>
        /// <returns>Código do almoxarifado</returns>
        public int OterAlmoxarifadoPadraoMaterial(int codigoMaterial, int codigoVendedor, int codigoEmpresa, int codigoFilial)
        {
            StringBuilder sqlBuilder = new StringBuilder();
            sqlBuilder.AppendLine("SELECT TBL_MATERIAIS.CD_MATERIAL AS CodigoMaterial");
            sqlBuilder.AppendLine("	 , TBL_MATERIAIS.CD_SUBGRUPO AS CodigoSubgrupo");
            sqlBuilder.AppendLine("	 , TBL_ALMOXARIFADOS_PADRAO_FILIAL_MATERIAL.CD_ALMOXARIFADO AS CodigoAlmoxarifado");
            sqlBuilder.AppendLine("FROM TBL_MATERIAIS WITH (NOLOCK)");
            // The join is LEFT so the material row and its subgroup still come back when the
            // branch has no material-level default; the company and branch filters sit in ON
            // rather than WHERE for the same reason.
            sqlBuilder.AppendLine("LEFT JOIN TBL_ALMOXARIFADOS_PADRAO_FILIAL_MATERIAL WITH (NOLOCK)");
            sqlBuilder.AppendLine("	ON TBL_ALMOXARIFADOS_PADRAO_FILIAL_MATERIAL.CD_MATERIAL = TBL_MATERIAIS.CD_MATERIAL");
            sqlBuilder.AppendLine(String.Format("    AND TBL_ALMOXARIFADOS_PADRAO_FILIAL_MATERIAL.CD_EMPRESA = {0}", codigoEmpresa));
            sqlBuilder.AppendLine(String.Format("    AND TBL_ALMOXARIFADOS_PADRAO_FILIAL_MATERIAL.CD_FILIAL = {0}", codigoFilial));
            sqlBuilder.AppendLine(String.Format("WHERE TBL_MATERIAIS.CD_MATERIAL = {0}", codigoMaterial));

            // The result is dynamic, so its members are read by the column aliases chosen above.
            dynamic almoxarifado = RepositorioBaseEmpresarial.ObterInstancia.BuscarPorQuery<dynamic>(sqlBuilder.ToString());

            if (almoxarifado == null)
            {
                // A missing material stops the search here, so no later level, including the
                // branch default, is tried.
                return 0;
            }

            // A positive code here takes priority over every later level.
            if (almoxarifado.CodigoAlmoxarifado > 0)
            {
                return almoxarifado.CodigoAlmoxarifado;
            }

            sqlBuilder.Clear();
            sqlBuilder.AppendLine("SELECT CD_ALMOXARIFADO AS CodigoAlmoxarifado");
            sqlBuilder.AppendLine("FROM TBL_ALMOXARIFADOS_PADRAO_FILIAL_SUBGRUPO");
            // A material with no subgroup is looked up as subgroup 0.
            sqlBuilder.AppendLine(String.Format("WHERE CD_SUBGRUPO = {0}", almoxarifado.CodigoSubgrupo ?? 0));
            sqlBuilder.AppendLine(String.Format("    AND CD_EMPRESA = {0}", codigoEmpresa));
            sqlBuilder.AppendLine(String.Format("    AND CD_FILIAL = {0}", codigoFilial));

            almoxarifado = RepositorioBaseEmpresarial.ObterInstancia.BuscarPorQuery<dynamic>(sqlBuilder.ToString());

            // The subgroup default applies only when the material has no branch default of its
            // own.
            if (almoxarifado != null && (almoxarifado != null && almoxarifado.CodigoAlmoxarifado > 0))
            {
                return almoxarifado.CodigoAlmoxarifado;
            }

            sqlBuilder.Clear();
            sqlBuilder.AppendLine("SELECT DS_ENTIDADE AS Nome, PR_COMISSAO AS PercentualComissao, CD_ALMOXARIFADO AS CodigoAlmoxarifado, DS_ALMOXARIFADO AS DescricaoAlmoxarifado");
            sqlBuilder.AppendLine("FROM DBO.SEL_VENDEDORES_PESQUISA_SIMPLIFICADA");
            sqlBuilder.AppendLine(String.Format("WHERE CD_ENTIDADE = {0}", codigoVendedor));
            // Only rows with X_VENDEDOR equal to 1 are considered.
            sqlBuilder.AppendLine("    AND X_VENDEDOR = 1");
            // Matches the branch inside the semicolon-separated access list, or any salesperson
            // with no list; the list is wrapped in semicolons so only a whole entry matches.
            sqlBuilder.AppendLine(String.Format("    AND (DS_FILIAIS_ACESSO IS NULL OR DS_FILIAIS_ACESSO = '{0}'", codigoFilial));
            sqlBuilder.AppendLine("         OR (';' + REPLACE(DS_FILIAIS_ACESSO, ' ', '') + ';')");
            sqlBuilder.AppendLine(String.Format("  LIKE '%;{0};%')", codigoFilial));
            // The salesperson's own branch list must likewise be null, empty, or contain the
            // branch as a whole entry.
            sqlBuilder.AppendLine("    AND (DS_FILIAL_ENTIDADE IS NULL OR DS_FILIAL_ENTIDADE LIKE ''");
            sqlBuilder.AppendLine("         OR (';' + REPLACE(DS_FILIAL_ENTIDADE, ' ', '') + ';')");
            sqlBuilder.AppendLine(String.Format("  LIKE '%;{0};%')", codigoFilial));

            // The salesperson's warehouse is used only when neither the material nor its subgroup
            // gave a positive code.
            dynamic vendedor = RepositorioBaseEmpresarial.ObterInstancia.BuscarPorQuery<dynamic>(sqlBuilder.ToString());

            if (vendedor != null && vendedor.CodigoAlmoxarifado > 0)
            {
                return vendedor.CodigoAlmoxarifado;
            }

            sqlBuilder.Clear();
            // The last fallback is the branch's own default warehouse, read from its
            // company-branch row.
            sqlBuilder.AppendLine(String.Format("SELECT CD_ALMOXARIFADO_PADRAO AS codigoAlmoxarifadoPadraoFilial FROM TBL_EMPRESAS_FILIAIS WHERE CD_FILIAL = {0} AND CD_EMPRESA = {1}", codigoFilial, codigoEmpresa));

            Int32? codigoAlmoxarifadoPadraoFilial = RepositorioBaseEmpresarial.ObterInstancia.BuscarPorQuery<Int32?>(sqlBuilder.ToString());

            // The lifted comparison makes a null value fail the test, so null, 0 or -1 all return
            // 0, while 7 returns 7.
            return codigoAlmoxarifadoPadraoFilial > 0 ? (int)codigoAlmoxarifadoPadraoFilial : 0;
        }

        #endregion
    }
}
