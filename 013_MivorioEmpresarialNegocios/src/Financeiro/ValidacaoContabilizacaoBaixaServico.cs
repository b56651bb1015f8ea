/*
 * Reads, for one posting, whether its accounting table is flagged to post only the settlement. The
 * constructor does all the lookups: it picks the source document by origin, reads that document's
 * accounting table code and loads the table into a field. Validar then only reads the flag, so
 * each instance reflects the data as it was when it was constructed.
 */
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities.Contabilidade;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Entities.Faturamento.NotaCompra;
using Mivorio.Empresarial.Entities.Faturamento.NotaFiscal;
using Mivorio.Empresarial.Entities.Faturamento.OutrasNotas;
using Mivorio.Empresarial.Entities.Financeiro;
using Mivorio.Empresarial.Repositorio.Faturamentos;

namespace Mivorio.Empresarial.Negocios.Financeiro
{
    /// <summary>
    /// Classe auxiliar para validar se na Tabela Contábil está marcado o flag que contabiliza apenas a baixa.
    /// </summary>
    public class ValidacaoContabilizacaoBaixaServico
    {
        private TabelaContabil _tabelaContabil;

        public ValidacaoContabilizacaoBaixaServico(IRepositorioBase repositorioBase, OrigemPagamento origem, int codigoLancamento)
        {
            BuscarTabelaCotabil(repositorioBase, origem, codigoLancamento);
        }

        private void BuscarTabelaCotabil(IRepositorioBase repositorioBase, OrigemPagamento origem, int codigoLancamento)
        {
            FaturamentoRepositorio repositorioFaturamento = new(repositorioBase);

            int? codigoTabela = BuscaCodigoTabela(origem, codigoLancamento, repositorioFaturamento);

            // A null code, from a missing document or one with no table, becomes 0, and the table
            // is still requested with key 0.
            _tabelaContabil = repositorioFaturamento.ObterEntidade<TabelaContabil>(codigoTabela!.GetValueOrDefault());
        }

        private int? BuscaCodigoTabela(OrigemPagamento origem, int codigoLancamento, FaturamentoRepositorio repositorioFaturamento)
        {
            switch (origem)
            {
                // Each branch returns null when the document is not found, through the
                // null-conditional access.
                case OrigemPagamento.NotaFiscal:
                    {
                        NotaFiscal? nf = repositorioFaturamento.ObterEntidade<NotaFiscal>(codigoLancamento);
                        return nf?.CodigoTabelaContabil;
                    }
                case OrigemPagamento.OutrasNotas:
                    {
                        OutrasNotas? outrasNotas = repositorioFaturamento.ObterEntidade<OutrasNotas>(codigoLancamento);
                        return outrasNotas?.CodigoTabelaContabil;
                    }
                case OrigemPagamento.LancamentoDiario:
                    {
                        ContaCorrenteLancamentoDiario? contaCorrenteLanc = repositorioFaturamento.ObterEntidade<ContaCorrenteLancamentoDiario>(codigoLancamento);
                        return contaCorrenteLanc?.CodigoTabelaContabil;
                    }

                // NotaCompra and any origin not listed above are both resolved as a purchase note.
                case OrigemPagamento.NotaCompra:
                default:
                    {
                        NotaCompra? notaCompra = repositorioFaturamento.ObterEntidade<NotaCompra>(codigoLancamento);
                        return notaCompra?.CodigoTabelaContabil;
                    }
            }
        }

        public bool Validar()
        {
            // When no table was loaded the field is null, which yields false, the same result as
            // an unchecked flag.
            return _tabelaContabil?.ContabilizarApenasBaixa ?? false;
        }
    }
}
