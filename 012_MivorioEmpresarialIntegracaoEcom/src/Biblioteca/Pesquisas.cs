/*
 * Builds SQL text for lookups scoped to one company and branch, which are fixed at construction
 * along with the repository; the company and branch codes are written into the text as plain
 * integers.
 */
using Mivorio.Empresarial.DBO;
using System;
using System.Text;

namespace Mivorio.Empresarial.IntegracaoEcommerce.Biblioteca
{
    public class Pesquisas
    {
        private readonly IRepositorioBase _repositorioBase;
        private readonly Int32 _codigoEmpresa;
        private readonly Int32 _codigoFilial;

        public Pesquisas(IRepositorioBase repositorioBase, Int32 codigoEmpresa, Int32 codigoFilial)
        {
            _repositorioBase = repositorioBase;
            _codigoEmpresa = codigoEmpresa;
            _codigoFilial = codigoFilial;
        }

        /// <summary>
        /// Returns each key text and its key type from the e-commerce key table, kept only when its
        /// configuration row belongs to the stored company and branch; with no such configuration
        /// the query returns no rows.
        /// </summary>
        private String RetornarSqlPesquisaChavesApiFilial()
        {
            StringBuilder retorno = new StringBuilder();

            retorno.AppendLine("SELECT DS_CHAVE AS Chave,");
            retorno.AppendLine("       NR_TIPO_CHAVE AS Tipo");
            retorno.AppendLine("FROM TBL_EMPRESA_CONFIGURACAO_ECOMMERCE_CHAVE");
            retorno.AppendLine("INNER JOIN TBL_EMPRESA_CONFIGURACAO_ECOMMERCE ON TBL_EMPRESA_CONFIGURACAO_ECOMMERCE.CD_CONFIGURACAO_ECOMMERCE = TBL_EMPRESA_CONFIGURACAO_ECOMMERCE_CHAVE.CD_CONFIGURACAO_ECOMMERCE AND");
            retorno.AppendLine($"                                                 TBL_EMPRESA_CONFIGURACAO_ECOMMERCE.CD_EMPRESA = {_codigoEmpresa} AND");
            retorno.AppendLine($"                                                 TBL_EMPRESA_CONFIGURACAO_ECOMMERCE.CD_FILIAL = {_codigoFilial} ");

            return retorno.ToString();
        }
    }
}
