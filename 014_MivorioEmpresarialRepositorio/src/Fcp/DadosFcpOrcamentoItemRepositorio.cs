/*
 * Does the same job as the sales-note version, but for a quote (orçamento) and its items. The
 * constructor writes the four FCP values on one quote item and runs SP_TOTAL_ORCAMENTOS. It runs
 * SP_CALCULA_VOLUMES_ORCAMENTOS unless cabecalho is true, and then stores the sum of the items'
 * ValorFcpSt in the quote's ValorFcpSubstituicao. Both procedures take only @CD_ORCAMENTO; no
 * company code is passed.
 */
using LinqToDB;
using LinqToDB.Data;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas;
using System.Linq;

namespace Mivorio.Empresarial.Repositorio.Fcp
{
    public class DadosFcpOrcamentoItemRepositorio
    {
        private readonly BancoContextoBase _contexto;

        /// <summary>
        /// All writes happen during construction. Here codigoLancamento is the quote code and is
        /// matched against CodigoOrcamento on the item rows.
        /// </summary>
        public DadosFcpOrcamentoItemRepositorio(BancoContextoBase bancoContexto, int codigoLancamento, int codigoItem, decimal aliquotaFcp, decimal valorFcp, decimal aliquotaFcpSt, decimal valorFcpSt, bool cabecalho = false)
        {
            _contexto = bancoContexto;

            AlterarValoresFcpOrcamentoItem(codigoLancamento, codigoItem, aliquotaFcp, valorFcp, aliquotaFcpSt, valorFcpSt);
            ExecutarProcedure(procedure: "SP_TOTAL_ORCAMENTOS", parametros: new[] {
                new DataParameter("@CD_ORCAMENTO", codigoLancamento),
            });

            // Volume recalculation is skipped only when the caller marks the call as a header
            // update.
            if (!cabecalho)
                ExecutarProcedure("SP_CALCULA_VOLUMES_ORCAMENTOS", new[] { new DataParameter("@CD_ORCAMENTO", codigoLancamento) });

            AlterarTotaisFcpOrcamento(codigoLancamento);
        }

        private void AlterarValoresFcpOrcamentoItem(int codigoLancamento, int codigoItem, decimal aliquotaFcp, decimal valorFcp, decimal aliquotaFcpSt, decimal valorFcpSt)
        {
            // The filter is on quote code plus item code, and every matching row receives the same
            // four values.
            _contexto.OrcamentoItems
                .Where(w => w.CodigoOrcamento == codigoLancamento && w.CodigoItem == codigoItem)
                .Set(s => s.AliquotaFcp, aliquotaFcp)
                .Set(s => s.ValorFcpIcms, valorFcp)
                .Set(s => s.AliquotaFcpSt, aliquotaFcpSt)
                .Set(s => s.ValorFcpSt, valorFcpSt)
                .Update();
        }

        /// <summary>
        /// The quote header gets the freshly summed FCP ST of its items. For example, items with
        /// 0.80 and 1.20 give 2.00.
        /// </summary>
        private void AlterarTotaisFcpOrcamento(int codigoLancamento)
        {
            _contexto.Orcamentos
                .Where(w => w.Codigo == codigoLancamento)
                .Set(w => w.ValorFcpSubstituicao, BuscarTotalFcpStOrcamentoItens(codigoLancamento))
                .Update();
        }

        private decimal BuscarTotalFcpStOrcamentoItens(int codigoLancamento)
        {
            // Adds ValorFcpSt across all items of the quote, including the item just updated.
            return _contexto.OrcamentoItems
                .Where(w => w.CodigoOrcamento == codigoLancamento)
                .Select(w => w.ValorFcpSt)
                .Sum();
        }

        private void ExecutarProcedure(string procedure, DataParameter[] parametros)
        {
            _contexto.ExecuteProcedure(procedure ?? "", parametros);
        }
    }
}
