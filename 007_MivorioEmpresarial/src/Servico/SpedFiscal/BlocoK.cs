/*
 * Gathers the SPED block K records of one company and branch for a period. K280 corrections are
 * read here with a parameterized query, narrowed to one inventory date when one is given. The
 * other records go through the block's query classes. K290, K292 and K300 share one
 * production-order filter built from the same company, branch and dates. K301 and K302 take an
 * entry code instead of the period.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoK;
using Mivorio.Empresarial.SpedFiscal.Consultas.ConsultasBlocoK;

namespace Mivorio.Empresarial.Servico.SpedFiscal
{
    /// <summary>
    /// Registros do bloco K da empresa e filial no período: as ordens de produção (K290 a K292) e as
    /// de industrialização por terceiros (K300 a K302) pelas consultas do bloco, e as correções de
    /// apontamento (K280) da tabela TBL_SPED_BLOCO_K280.
    /// </summary>
    public class BlocoK
    {
        /// <summary>
        /// The K280 query and the production-order filter read these values; in both, the period
        /// bounds are inclusive (BETWEEN).
        /// </summary>
        private readonly int CodigoEmpresa;
        private readonly int CodigoFilial;
        private readonly DateTime DataInicio;
        private readonly DateTime DataFinal;
        /// <summary>
        /// Optional. When it is set, K280 is limited to corrections whose stock date equals it; no
        /// other record uses it.
        /// </summary>
        private readonly DateTime? DataInventario;

        public BlocoK(int codigoEmpresa, int codigoFilial, DateTime dataInicio, DateTime dataFinal, DateTime? dataInventario)
        {
            this.CodigoEmpresa = codigoEmpresa;
            this.CodigoFilial = codigoFilial;
            this.DataInicio = dataInicio;
            this.DataFinal = dataFinal;
            this.DataInventario = dataInventario;
        }

        /// <summary>
        /// Filtro das ordens de produção da empresa e filial com entrada no período, na forma que a
        /// consulta do K300 troca para TBL_ORDEM_PRODUCAO_TERCEIROS.
        /// </summary>
        private string ObterFiltroOrdemProducao()
        {
            // The query classes receive this filter as a string, so the values are written into
            // the text. The dates keep only the day, formatted yyyy-MM-dd.
            return string.Format("TBL_ORDEM_PRODUCAO.CD_EMPRESA = {0} AND TBL_ORDEM_PRODUCAO.CD_FILIAL = {1}" +
                                 " AND (TBL_ORDEM_PRODUCAO.DT_ENTRADA BETWEEN CONVERT(DATETIME, '{2}', 102) AND CONVERT(DATETIME, '{3}', 102))",
                                 CodigoEmpresa, CodigoFilial, DataInicio.ToString("yyyy-MM-dd"), DataFinal.ToString("yyyy-MM-dd"));
        }

        public IEnumerable<RegistroK280> ObterBlocoK280()
        {
            var sql = new StringBuilder();
            sql.AppendLine("SELECT K280.CD_CORRECAO AS CodigoCorrecao,");
            sql.AppendLine("    K280.CD_EMPRESA AS CodigoEmpresa,");
            sql.AppendLine("    K280.CD_FILIAL AS CodigoFilial,");
            sql.AppendLine("    K280.CD_USUARIO AS CodigoUsuario,");
            sql.AppendLine("    K280.CD_USUARIOAT AS CodigoUsuarioAt,");
            sql.AppendLine("    K280.DT_CADASTRO AS DataCadastro,");
            sql.AppendLine("    K280.DT_ATUALIZACAO AS DataAtualizacao,");
            sql.AppendLine("    K280.DT_ESTOQUE AS DataEstoque,");
            sql.AppendLine("    K280.CD_MATERIAL AS CodigoMaterial,");
            sql.AppendLine("    K280.QT_CORRECAO_POSITIVA AS QuantidadeCorrecaoPositiva,");
            sql.AppendLine("    K280.QT_CORRECAO_NEGATIVA AS QuantidadeCorrecaoNegativa,");
            sql.AppendLine("    K280.CD_TIPO_ESTOQUE AS TipoEstoque,");
            sql.AppendLine("    K280.CD_PROPRIETARIO AS CodigoProprietario,");
            sql.AppendLine("    K280.DT_LANCAMENTO AS DataLancamento,");
            sql.AppendLine("    TBL_MATERIAIS.CD_IDENTIFICACAO AS CodigoIdentificacao");
            sql.AppendLine("FROM TBL_SPED_BLOCO_K280 K280");
            // The inner join drops any correction whose material has no TBL_MATERIAIS row; the
            // join also supplies the identification code.
            sql.AppendLine("INNER JOIN TBL_MATERIAIS ON TBL_MATERIAIS.CD_MATERIAL = K280.CD_MATERIAL");
            sql.AppendLine("WHERE K280.CD_EMPRESA = @CodigoEmpresa AND K280.CD_FILIAL = @CodigoFilial");
            sql.AppendLine("    AND K280.DT_LANCAMENTO BETWEEN @DataInicio AND @DataFinal");
            // The condition is added only when a date exists. A null DataInventario is still
            // passed in the parameter object, and the query text then doesn't use it.
            if (DataInventario.HasValue)
            {
                sql.AppendLine("    AND K280.DT_ESTOQUE = @DataInventario");
            }

            // Runs on the shared repository instance instead of a new RepositorioBase. The
            // anonymous object's property names match the @ parameters.
            return RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<RegistroK280>(sql.ToString(),
                new { CodigoEmpresa, CodigoFilial, DataInicio, DataFinal, DataInventario });
        }

        public IEnumerable<RegistroK290> ObterBlocoK290()
        {
            // K290 and K292 get the period both through their constructor and through the filter;
            // K291 gets it only through its constructor.
            return new ConsultasBlocoKRegistroK290(CodigoEmpresa, CodigoFilial, DataInicio, DataFinal).ObterBlocoK290(ObterFiltroOrdemProducao());
        }

        public IEnumerable<RegistroK291> ObterBlocoK291()
        {
            return new ConsultasBlocoKRegistroK291(CodigoEmpresa, CodigoFilial, DataInicio, DataFinal).ObterBlocoK291();
        }

        public IEnumerable<RegistroK292> ObterBlocoK292()
        {
            return new ConsultasBlocoKRegistroK292(CodigoEmpresa, CodigoFilial, DataInicio, DataFinal).ObterBlocoK292(ObterFiltroOrdemProducao());
        }

        public IEnumerable<RegistroK300> ObterBlocoK300()
        {
            return new ConsultasBlocoKRegistroK300().ConsultarRegistrosOrdemProducaoTerceirosRegistroK300(ObterFiltroOrdemProducao());
        }

        public IEnumerable<RegistroK301> ObterBlocoK301(int codigoEntrada)
        {
            // Selects by the entry code alone; the company, branch and period held here are not
            // passed.
            return new ConsultasBlocoKRegistroK301().ConsultarProdutosProduzidosOrdemProducaoTerceiroRegistroK301(codigoEntrada);
        }

        public IEnumerable<RegistroK302> ObterBlocoK302(int codigoEntrada)
        {
            return new ConsultasBlocoKRegistroK302().ConsultarProdutosConsumidosOrdemProducaoTerceiroRegistroK302(codigoEntrada);
        }
    }
}
