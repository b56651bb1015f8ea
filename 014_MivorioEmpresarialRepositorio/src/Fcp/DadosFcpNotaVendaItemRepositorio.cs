/*
 * Writes the FCP values of one outgoing-note item and then refreshes that note's totals. The
 * constructor does all of the work. It first updates the item row, then runs
 * SP_TOTAL_NOTAS_FATURAMENTO, then runs the volume procedure unless this is a header call. Finally
 * it stores the sum of ValorFcpSt over all of the note's items in the note's ValorFcpSubstituicao.
 * The sum is read after the item update, so it already includes the new value.
 */
using LinqToDB;
using LinqToDB.Data;
using Mivorio.Empresarial.BD;
using System.Linq;
using Mivorio.Empresarial.BD.Tabelas;

namespace Mivorio.Empresarial.Repositorio.Fcp
{
    public class DadosFcpNotaVendaItemRepositorio
    {
        private readonly BancoContextoBase _contexto;

        /// <summary>
        /// Building an instance performs the database writes immediately. codigoEmpresa is used
        /// only by the volume procedure, so it has no effect when cabecalho is true.
        /// </summary>
        public DadosFcpNotaVendaItemRepositorio(BancoContextoBase bancoContexto, int codigoLancamento, int codigoItem, int codigoEmpresa, decimal aliquotaFcp, decimal valorFcp, decimal aliquotaFcpSt, decimal valorFcpSt, bool cabecalho = false)
        {
            _contexto = bancoContexto;

            AlterarValoresFcpNotaVendaItem(codigoLancamento, codigoItem, aliquotaFcp, valorFcp, aliquotaFcpSt, valorFcpSt);
            ExecutarProcedure(procedure: "SP_TOTAL_NOTAS_FATURAMENTO", parametros: new[] {
                new DataParameter("@CD_LANCAMENTO", codigoLancamento),
            });

            // With the default cabecalho = false the volume recalculation runs. Passing true skips
            // it, and only the totals procedure and the FCP ST total are refreshed.
            if (!cabecalho)
            {
                ExecutarProcedure("SP_CALCULA_VOLUMES_NOTAS_FATURAMENTO", new[] {
                    new DataParameter("@CD_LANCAMENTO", codigoLancamento),
                    new DataParameter("@CD_EMPRESA", codigoEmpresa)
                });
            }

            AlterarTotaisFcpNotaVenda(codigoLancamento);
        }

        private void AlterarValoresFcpNotaVendaItem(int codigoLancamento, int codigoItem, decimal aliquotaFcp, decimal valorFcp, decimal aliquotaFcpSt, decimal valorFcpSt)
        {
            // Sets the four FCP columns on every row that matches both the launch code and the
            // item code. The affected-row count is not read, so when no row matches, nothing
            // changes and no error is raised here.
            _contexto.NotasSaidaItem
                .Where(w => w.CodigoLancamento == codigoLancamento && w.CodigoItem == codigoItem)
                .Set(w => w.AliquotaFcp, aliquotaFcp)
                .Set(w => w.ValorFcpIcms, valorFcp)
                .Set(w => w.AliquotaFcpSt, aliquotaFcpSt)
                .Set(w => w.ValorFcpSt, valorFcpSt)
                .Update();
        }
        /// <summary>
        /// The total comes from BuscarTotalFcpStNotaVendaItens. For example, items with ValorFcpSt
        /// 1.50 and 2.25 leave ValorFcpSubstituicao at 3.75.
        /// </summary>
        private void AlterarTotaisFcpNotaVenda(int codigoLancamento)
        {
            _contexto.NotasSaida
                .Where(w => w.Codigo == codigoLancamento)
                .Set(w => w.ValorFcpSubstituicao, BuscarTotalFcpStNotaVendaItens(codigoLancamento))
                .Update();
        }

        private decimal BuscarTotalFcpStNotaVendaItens(int codigoLancamento)
        {
            return _contexto.NotasSaidaItem
                .Where(w => w.CodigoLancamento == codigoLancamento)
                .Select(w => w.ValorFcpSt)
                .Sum();
        }

        private void ExecutarProcedure(string procedure, DataParameter[] parametros)
        {
            // A null procedure name is replaced by an empty string before the call.
            _contexto.ExecuteProcedure(procedure ?? "", parametros);
        }
    }
}
