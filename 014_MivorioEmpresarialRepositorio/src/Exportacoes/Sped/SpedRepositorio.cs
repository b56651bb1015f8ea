/*
 * Builds SQL text for two SPED export records and passes each string to bcd: BuscarPorQuery for
 * the single Registro 0002 result and BuscarTodosPorQuery for the Registro C870 item list. Each
 * method builds its query in its own StringBuilder, so the calls share no state and can be made in
 * any order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Exportacoes.Sped.Bloco0;
using Mivorio.Empresarial.Entities.Exportacoes.Sped.BlocoC;

namespace Mivorio.Empresarial.Repositorio.Exportacoes.Sped
{
    /// <summary>
    /// Classe que contem os métodos da exportacao do Sped
    /// </summary>
    public class SpedRepositorio : RepositorioBasico
    {
        #region Construtores

        /// <summary>
        /// Construtor Completo
        /// </summary>
        /// <param name="repositorioBase"></param>
        public SpedRepositorio(IRepositorioBase repositorioBase) : base(repositorioBase)
        {
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Obtém as informações para a tabela de Registro 0002 do SPED
        /// </summary>
        /// <returns></returns>
        public Mivorio.Empresarial.Entities.Exportacoes.Sped.Bloco0.Registro0002 ObterRegistro0002(int codigoFilial, int codigoEmpresa)
        {
            StringBuilder _query = new StringBuilder();

            _query.AppendLine("SELECT ");
            // ISNULL makes a missing classification come back as an empty string rather than null.
            _query.AppendLine("ISNULL(NR_CLASSIFICACAO_ESTABELECIMENTO, '') AS ClassificacaoEstabelebimento ");
            _query.AppendLine("FROM TBL_EMPRESAS_FILIAIS_CONFIGURACOES_SPED ");
            // Both arguments are ints, so they format only as digits and an optional minus sign;
            // for example, codigoFilial 3 and codigoEmpresa 1 give "WHERE CD_FILIAL = 3 AND
            // CD_EMPRESA = 1".
            _query.AppendLine(string.Format("WHERE CD_FILIAL = {0} AND CD_EMPRESA = {1}", codigoFilial, codigoEmpresa));

            return bcd.BuscarPorQuery<Mivorio.Empresarial.Entities.Exportacoes.Sped.Bloco0.Registro0002>(_query.ToString());
        }

        /// <summary>
        /// Obtém as informações para a tabela de Registro C870 do SPED
        /// </summary>
        /// <param name="codigoEmpresa">int</param>
        /// <param name="codigoFilial">int</param>
        /// <param name="codigoImpressora">int</param>
        /// <param name="dataPesquisa">string</param>
        /// <returns>IEnumerable<RegistroC870></returns>
        public IEnumerable<RegistroC870> ObterRegistroC870(int codigoEmpresa, int codigoFilial, int codigoImpressora, string dataPesquisa)
        {
            StringBuilder _query = new StringBuilder();

            _query.AppendLine("SELECT ");
            _query.AppendLine("   TBL_PDV_ITENS.CD_MATERIAL AS CodigoItem,");
            _query.AppendLine("   TBL_PDV_ITENS.NR_QUANTIDADE AS QuantidadeItem,");
            _query.AppendLine("   TBL_PDV_ITENS.DS_UNIDADE AS UnidadeItem,");
            _query.AppendLine("   TBL_PDV_ITENS.DS_SITTRIBUTARIA AS CodigoSituaçãoTributariaICMS,");
            // Dots are removed from the CFOP, so "5.102" becomes "5102".
            _query.AppendLine("   REPLACE(TBL_PDV_ITENS.DS_CFOP, '.','') AS CodigoFiscalOperacaoPrestacao");
            _query.AppendLine("FROM TBL_PDV_ITENS");
            _query.AppendLine("INNER JOIN TBL_PDV ON TBL_PDV_ITENS.CD_PDV = TBL_PDV.CD_PDV");
            _query.AppendLine("INNER JOIN TBL_PDV_IMPRESSORAS ON TBL_PDV.CD_IMPRESSORA = TBL_PDV_IMPRESSORAS.CD_IMPRESSORA");
            // The printer, branch and company filters all apply to TBL_PDV_IMPRESSORAS, which the
            // joins link to each item through its TBL_PDV row.
            _query.AppendLine(string.Format("WHERE TBL_PDV_IMPRESSORAS.CD_IMPRESSORA = {0}", codigoImpressora));
            _query.AppendLine(string.Format("     AND TBL_PDV_IMPRESSORAS.CD_FILIAL = {0}", codigoFilial));
            _query.AppendLine(string.Format("     AND TBL_PDV_IMPRESSORAS.CD_EMPRESA = {0}", codigoEmpresa));
            // A null date becomes an empty string, and single quotes are doubled so the value
            // stays inside the SQL literal. Converting the coupon date to DATE drops its time, so
            // every coupon from that day matches a yyyy.mm.dd value under style 102.
            _query.AppendLine("     AND (CONVERT(DATE, DT_CUPOM_FISCAL, 102) = CONVERT(DATETIME, '" + (dataPesquisa ?? string.Empty).Replace("'", "''") + "', 102))");
            // Items whose NR_CHAVE_NFE is null are left out.
            _query.AppendLine("     AND (NR_CHAVE_NFE IS NOT NULL)");

            return bcd.BuscarTodosPorQuery<Mivorio.Empresarial.Entities.Exportacoes.Sped.BlocoC.RegistroC870>(_query.ToString());
        }

        #endregion
    }
}
