/*
 * Answers two stock questions with hand-built SQL run on the shared RepositorioBaseEmpresarial
 * instance. The first is whether an origin of outgoing movements must validate stock, read from
 * that origin's configuration table. The second is which lots of a material still hold a positive
 * balance in the kardex.
 */
using System.Collections.Generic;
using System.Text;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Materiais;
using Mivorio.Empresarial.DBO;

namespace Mivorio.Empresarial.Repositorio.Materiais
{    
    public class LoteRepositorio
    {
        /// <summary>
        /// Picks the configuration table for the origin and reads its X_VALIDA_ESTOQUE flag for the
        /// given company and branch.
        /// </summary>
        public bool LancamentoValidaEstoque(LancamentoSaidaOrigem origem, int codigoEmpresa, int codigoFilial)
        {
            string tipo;

            switch (origem)
            {
                case LancamentoSaidaOrigem.Movimentacao:
                    tipo = "TBL_CONFIGURACOES_";
                    break;
                case LancamentoSaidaOrigem.Requisicao:
                    tipo = "TBL_CONFIGURACOES_REQUISICAO";
                    break;
                case LancamentoSaidaOrigem.Orcamento:
                    tipo = "TBL_CONFIGURACOES_ORCAMENTOS";
                    break;
                case LancamentoSaidaOrigem.FracionamentoProducao:
                    tipo = "TBL_CONFIGURACOES_FRACIONAMENTO_PRODUCAO";
                    break;
                case LancamentoSaidaOrigem.OrdemProducao:
                    tipo = "TBL_CONFIGURACOES_ORDEM_PRODUCAO";
                    break;
                case LancamentoSaidaOrigem.Pedido:
                    tipo = "TBL_CONFIGURACOES_PEDIDOS";
                    break;
                case LancamentoSaidaOrigem.NotaFiscal:
                    tipo = "TBL_CONFIGURACOES_";
                    break;
                // Any origin not listed returns false with no database query.
                default: return false;
            }

            var query = new StringBuilder();
            // The table name is inserted as an identifier, so it has to be formatted into the text
            // instead of passed as a value.
            query.AppendLine(string.Format("SELECT X_VALIDA_ESTOQUE FROM {0} WHERE CD_EMPRESA = {1} AND CD_FILIAL = {2}", tipo, codigoEmpresa, codigoFilial));
            return RepositorioBaseEmpresarial.ObterInstancia.BuscarPorQuery<bool>(query.ToString());
        }         

        /// <summary>
        /// Each lot's balance is its summed entries minus its summed exits. For example, entries 10
        /// and 5 with exits of 12 give 3 and the lot is returned. Exits of 15 give 0, and the
        /// HAVING clause drops that lot.
        /// </summary>
        public IEnumerable<TotalEstoqueKardexLote> ObterTotalEstoqueLotesSaldoPositivo(int codigoMaterial, int codigoEmpresa, int codigoFilial)
        {
            var query = new StringBuilder();
            query.AppendLine("SELECT TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES.CD_LOTE AS CodigoLote");
            query.AppendLine("    , TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES.CD_MATERIAL AS CodigoMaterial");
            query.AppendLine("    , TBL_LOTES.DT_ENTRADA AS DataEntrada");
            query.AppendLine("    , TBL_LOTES.DT_VENCIMENTO AS DataVencimento");
            // When either sum is null the difference is null, so ISNULL turns it into 0.
            query.AppendLine("    , ISNULL(SUM(TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES.NR_ENTRADA) - SUM(TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES.NR_SAIDA), 0) AS Quantidade");
            query.AppendLine("FROM TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES");
            // The LEFT JOIN keeps kardex rows that have no TBL_LOTES match, and their dates come
            // back null.
            query.AppendLine("LEFT OUTER JOIN TBL_LOTES");
            query.AppendLine("	ON TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES.CD_LOTE = TBL_LOTES.CD_LOTE");
            query.AppendLine(string.Format("WHERE TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES.CD_MATERIAL = {0}", codigoMaterial));
            query.AppendLine(string.Format("    AND TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES.CD_EMPRESA = {0} AND TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES.CD_FILIAL = {1}", codigoEmpresa, codigoFilial));
            // The lot dates are grouped because they appear in the select list.
            query.AppendLine("GROUP BY TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES.CD_LOTE, TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES.CD_MATERIAL, TBL_LOTES.DT_VENCIMENTO, TBL_LOTES.DT_ENTRADA");
            query.AppendLine("HAVING ISNULL(SUM(TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES.NR_ENTRADA) - SUM(TBL_MATERIAIS_KARDEX_ESTOQUE_LOTES.NR_SAIDA), 0) > 0");
            return RepositorioBaseEmpresarial.ObterInstancia.BuscarTodosPorQuery<TotalEstoqueKardexLote>(query.ToString());
        }
    }
}
