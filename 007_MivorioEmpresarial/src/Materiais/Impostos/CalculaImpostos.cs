/*
 * Computes the FCP value for one invoice item and writes it back to the item table, along with
 * public lookups of an entity's state, classification and IE indicator. The public entry point
 * calls RetornarValorFCPIcmsMaterial. That method checks the material flag and the item's tax
 * situation, picks a rate through BuscarAliquotaFCP and ObterPercentualFCP, stores the rounded
 * rate in AL_FCP and multiplies the rate by the item's ICMS base. Every query goes through one
 * RepositorioBase created in the constructor. The caller passes in the table and key column names,
 * so the code works on any item table that has the columns it reads and writes.
 */
using System;
using System.Text;
using Mivorio.Empresarial.Repositorio;

namespace Mivorio.Empresarial.Materiais.Impostos
{
    public class CalculaImpostos
    {
        /// <summary>
        /// Shared by every query in the class; each instance creates its own in the constructor.
        /// </summary>
        private RepositorioBase _repositorioBase;
        public CalculaImpostos()
        {
            _repositorioBase = new RepositorioBase();
        }

        /// <summary>
        /// Marked obsolete, so callers get a compiler warning that names FcpServico.CalcularFcp.
        /// </summary>
        [Obsolete("Usar o método Mivorio.Empresarial.Negocios.Fcp.FcpServico.CalcularFcp")]
        public void AtualizarValorFCPIcmsProduto(int codigoMaterial, int codigoLancamento, int codigoItem, int codigoFilial, string nomeTabela, string campoIdentificador, int codigoCliente)
        {
            try
            {
                // When FCP applies, computing the value also writes AL_FCP on the same row, so
                // after this call both columns are set. When it does not apply, the value is zero
                // and AL_FCP is left as it was.
                var valorFCP = RetornarValorFCPIcmsMaterial(codigoLancamento, codigoMaterial,  codigoItem, codigoFilial, nomeTabela, campoIdentificador, codigoCliente);
                // ToString follows the current culture, so a decimal comma is swapped for a dot to
                // form a SQL literal; for example, 12,5 becomes 12.5.
                _repositorioBase.Query(string.Format("UPDATE {0} SET VL_FCP_ICMS = {1} WHERE {2}.{3} = {4} AND CD_ITEM = {5}", nomeTabela, valorFCP.ToString().Replace(",", "."), nomeTabela, campoIdentificador, codigoLancamento, codigoItem));
            }
            catch (Exception ex)
            {
                // Any failure, including one from the nested calls, is rethrown as a plain
                // Exception that carries only this message.
                throw new Exception("Falha ao atualizar valor de FCP no item da nota. - Método: AtualizarValorFCPIcmsProduto");
            }
        }

        private decimal RetornarValorFCPIcmsMaterial(int codigoLancamento, int codigoMaterial,int codigoItem, int codigoFilial, string nomeTabela, string campoIdentificador, int codigoCliente)
        {
            try
            {
                var valorFCPicms = decimal.Zero;

                // The X_CALCULA_FCP flag on the material is the first gate; because &&
                // short-circuits, the tax-situation query below runs only when the flag is true.
                var calculaFCP = _repositorioBase.BuscarPorQuery<bool>(string.Format("SELECT X_CALCULA_FCP FROM TBL_MATERIAIS WHERE CD_MATERIAL = {0}", codigoMaterial));

                if (calculaFCP && ValidarNaturezaFCPIcms(codigoLancamento, codigoMaterial,  codigoItem, nomeTabela,
                        campoIdentificador))
                {
                    // Zero when the states differ and the client fails the classification or IE
                    // check, which makes the final value zero as well.
                    var aliquotaFCP = BuscarAliquotaFCP(codigoMaterial, codigoFilial, codigoCliente);

                    var valorBaseIcms = _repositorioBase.BuscarPorQuery<decimal>(
                        string.Format(
                            "SELECT VL_BASE_ICMS FROM {0} WHERE {1}.{2} = {3} AND CD_MATERIAL = {4} AND CD_ITEM = {5} ",
                            nomeTabela, nomeTabela, campoIdentificador, codigoLancamento, codigoMaterial, codigoItem));


                    // The stored rate is rounded to two places, while the value computed below
                    // uses the unrounded rate.
                    _repositorioBase.ExecutarComando(string.Format(
                        "UPDATE {0} SET AL_FCP = {1} WHERE {2}.{3} = {4} AND CD_MATERIAL = {5} AND CD_ITEM = {6}",
                        nomeTabela, Math.Round(aliquotaFCP, 2).ToString().Replace(",", "."), nomeTabela,
                        campoIdentificador, codigoLancamento, codigoMaterial, codigoItem));

                    // The rate is a percentage: a base of 1000 with a rate of 2 gives 1000 * 2 /
                    // 100 = 20.
                    valorFCPicms = (valorBaseIcms * aliquotaFCP) / 100;
                }

                return valorFCPicms;
            }
            catch (Exception ex)
            {
                throw new Exception("Falha ao calcular o valor de FCP do item. - Método: RetornarValorFCPIcmsMaterial");
            }
        }

        private decimal BuscarAliquotaFCP(int codigoMaterial, int codigoFilial, int codigoCliente)
        {
            var estadoFilial = ObterEstadoFilialFcp(codigoFilial);

            var estadoCliente = ObterEstadoClienteFcp(codigoCliente);

            // Same-state sales go straight to the rate lookup. Across states, the client must have
            // classification 1 and IE indicator 3, or the rate is zero.
            if (estadoCliente != estadoFilial)
            {
                var classificacaoCliente = ObterClassificacaoEntidade(codigoCliente);

                if (classificacaoCliente != 1)
                    return decimal.Zero;

                var indicadorIeCliente = ObterIndicadorIE(codigoCliente);

                if (indicadorIeCliente != 3)
                    return decimal.Zero;
            }

            // The rate is looked up by the client's state, not the branch's.
            return ObterPercentualFCP(codigoMaterial, estadoCliente);
        }

        private decimal ObterPercentualFCP(int codigoMaterial, int codigoEstadoCliente)
        {
            // A material-specific rate for the client's state is used when it is greater than
            // zero. If it is zero, the state's default PR_FCP from TBL_ENDERECO_ESTADOS is used.
            var aliquotasUfMaterial = _repositorioBase.BuscarPorQuery<decimal>(string.Format("SELECT PR_FCP_MATERIAL FROM TBL_MATERIAIS_ALIQUOTA_UF_DIFAL_FCP WHERE CD_MATERIAL = {0} AND CD_UF = {1}", codigoMaterial, codigoEstadoCliente));

            return aliquotasUfMaterial > 0
                ? aliquotasUfMaterial
                : _repositorioBase.BuscarPorQuery<decimal>(string.Format("SELECT PR_FCP FROM TBL_ENDERECO_ESTADOS WHERE CD_ESTADO = {0}", codigoEstadoCliente));
        }

        /// <summary>
        /// Resolves the state through the entity's city; BuscarAliquotaFCP calls it with the client
        /// code.
        /// </summary>
        public int ObterEstadoClienteFcp(int codigoCliente)
        {
            var queryBuscarCidadeEntidade = new StringBuilder();
            queryBuscarCidadeEntidade.AppendLine("SELECT CD_ESTADO");
            queryBuscarCidadeEntidade.AppendLine("FROM TBL_ENTIDADES JOIN TBL_ENDERECO_CIDADES ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            queryBuscarCidadeEntidade.AppendLine(string.Format("WHERE CD_ENTIDADE = {0}", codigoCliente));

            return _repositorioBase.BuscarPorQuery<int>(queryBuscarCidadeEntidade.ToString());
        }

        /// <summary>
        /// Uses the same city-to-state path, reached from the branch through
        /// TBL_EMPRESAS_FILIAIS.CD_ENTIDADE.
        /// </summary>
        public int ObterEstadoFilialFcp(int codigoFilial)
        {
            var queryBuscarCidadeEmpresaFilial = new StringBuilder();
            queryBuscarCidadeEmpresaFilial.AppendLine("SELECT CD_ESTADO");
            queryBuscarCidadeEmpresaFilial.AppendLine("FROM TBL_ENTIDADES JOIN TBL_ENDERECO_CIDADES ON TBL_ENDERECO_CIDADES.CD_CIDADE = TBL_ENTIDADES.CD_CIDADE");
            queryBuscarCidadeEmpresaFilial.AppendLine("INNER JOIN TBL_EMPRESAS_FILIAIS ON TBL_EMPRESAS_FILIAIS.CD_ENTIDADE = TBL_ENTIDADES.CD_ENTIDADE");
            queryBuscarCidadeEmpresaFilial.AppendLine(string.Format("WHERE TBL_EMPRESAS_FILIAIS.CD_FILIAL = {0}", codigoFilial));

            return _repositorioBase.BuscarPorQuery<int>(queryBuscarCidadeEmpresaFilial.ToString());
        }

        /// <summary>
        /// Reads the classification type number through TBL_ENTIDADES_CLASSIFICACAO;
        /// BuscarAliquotaFCP compares it with 1.
        /// </summary>
        public int ObterClassificacaoEntidade(int codigoCliente)
        {
            var queryClassfificacao = new StringBuilder();
            queryClassfificacao.AppendLine(string.Format("SELECT Class.NR_TIPO_CLASSFICACAO FROM TBL_ENTIDADES iNNER JOIN TBL_ENTIDADES_CLASSIFICACAO Class ON " +
                "TBL_ENTIDADES.CD_CLASSIFICACAO = Class.CD_CLASSIFICACAO " +
                "WHERE TBL_ENTIDADES.CD_ENTIDADE = {0}", codigoCliente));

            return _repositorioBase.BuscarPorQuery<int>(queryClassfificacao.ToString());
        }

        /// <summary>
        /// BuscarAliquotaFCP compares this indicator with 3.
        /// </summary>
        public int ObterIndicadorIE(int codigoCliente)
        {
            var queryIeIndicador = new StringBuilder();
            queryIeIndicador.AppendLine(string.Format("SELECT NR_INDICADOR_INSC_ESTADUAL FROM TBL_ENTIDADES WHERE CD_ENTIDADE = {0}", codigoCliente));

            return _repositorioBase.BuscarPorQuery<int>(queryIeIndicador.ToString());
        }

        private bool ValidarNaturezaFCPIcms(int codigoLancamento, int codigoMaterial,int codigoItem, string nomeTabela, string campoIdentificador)
        {
            try
            {
                var queryCalculaFCP = new StringBuilder();
                // Builds a T-SQL IF EXISTS batch that selects 1 when the item's CME has a tax
                // situation in the listed set and 0 otherwise, so BuscarPorQuery<bool> always
                // receives one value.
                queryCalculaFCP.AppendLine("IF EXISTS(");
                queryCalculaFCP.AppendLine(string.Format("SELECT 1 FROM {0} INNER JOIN ", nomeTabela));
                queryCalculaFCP.AppendLine(string.Format("    TBL_CME ON TBL_CME.CD_CME = {0}.CD_CME ", nomeTabela));
                queryCalculaFCP.AppendLine("WHERE ");
                // The situation text is cast to INT, so '00' matches 0. A non-numeric value makes
                // the cast fail on the server, and the catch below reports it.
                queryCalculaFCP.AppendLine("    CAST(TBL_CME.DS_SITTRIBUTARIA AS INT) IN (00, 10, 20, 51, 70, 90) AND ");
                queryCalculaFCP.AppendLine(string.Format("   ({0}.{1} = {2} AND {3}.CD_MATERIAL = {4} AND {5}.CD_ITEM = {6}) ", nomeTabela, campoIdentificador, codigoLancamento, nomeTabela, codigoMaterial, nomeTabela, codigoItem));
                queryCalculaFCP.AppendLine(") BEGIN");
                queryCalculaFCP.AppendLine("\tSELECT 1");
                queryCalculaFCP.AppendLine("END");
                queryCalculaFCP.AppendLine("ELSE");
                queryCalculaFCP.AppendLine("BEGIN");
                queryCalculaFCP.AppendLine("\tSELECT 0");
                queryCalculaFCP.AppendLine("END");


                return _repositorioBase.BuscarPorQuery<bool>(queryCalculaFCP.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception("Falha ao validar a Natureza para o calculo de FCP. - Método: ValidarNaturezaFCPIcms");
            }
        }

        public bool PertenceAoGrupoNcmNbsRioGrandeSul(int codigoMaterial, int codigoEstadoCliente)
        {
            // Returns false for any state code other than 23 without querying the database.
            if (codigoEstadoCliente !=23)
                return false;
            var listaNcm = new System.Collections.Generic.List<string>
            {
                "2203",
                "2204",
                "2205",
                "2206",
                "2207",
                "2208",
                "2401",
                "2402",
                "2403",
                "3301",
                "3302",
                "3303",
                "3304",
                "3305",
                "3306",
                "3307",
                "60119000"
            };   
            
            var ncm = _repositorioBase.BuscarPorQuery<string>(string.Format("SELECT CD_NCM FROM TBL_MATERIAIS WHERE CD_MATERIAL = {0}", codigoMaterial));

            // Checks whether the material's NCM starts with any listed prefix; for example, a code
            // beginning with 2204 matches the 2204 entry, and the eight-digit 60119000 entry
            // matches only codes that begin with all eight digits.
            foreach (var item in listaNcm)
            {
                if (ncm.StartsWith(item))
                    return true;
            }

            return false;
        }
    }
}
