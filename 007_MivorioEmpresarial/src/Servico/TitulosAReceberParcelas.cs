/*
 * Reads the amount of one receivable instalment, found by its launch code and instalment number.
 * The result is meant for settlement.
 */
using Mivorio.Empresarial.Dominio.Entidades;
using Mivorio.Empresarial.Repositorio;
using System;

namespace Mivorio.Empresarial.Servico
{
    public class TitulosAReceberParcelas
    {
        string conexao;
        public TitulosAReceberParcelas(string conexao)
        {
            this.conexao = conexao;
        }

        public decimal? BuscarValorParcelaBaixa(int codigoLancamento, int Numeroparcela)
        {
            decimal? vrParcela = null;
            RepositorioBase repositorioBase = new RepositorioBase();

            try
            {
                // Both keys are joined into the WHERE text. The lookup targets the single row with
                // that CD_LANCAMENTO and NR_PARCELA.
                var parcela = repositorioBase.Buscar<FinanceiroTitulosAReceberParcelas>("WHERE CD_LANCAMENTO = " + codigoLancamento + " AND NR_PARCELA = " + Numeroparcela);
                vrParcela = parcela.vlParcela;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                repositorioBase.Dispose();
            }

            // Errors are rethrown, so a returned null can only come from a null vlParcela on the
            // row found.
            return vrParcela;
        }
    }
}
