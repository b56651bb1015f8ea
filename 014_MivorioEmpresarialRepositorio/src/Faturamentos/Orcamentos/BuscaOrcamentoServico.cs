/*
 * Reads Orcamento and OrcamentoItem rows from the shared BancoContextoBase by code and hands
 * single rows to the context's Atualizar. AtualizaValoresDescontoItens zeroes the discount of
 * every item in one Orcamento.
 */
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Orcamento;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.Repositorio.Faturamentos.Orcamentos
{
    public class BuscaOrcamentoServico
    {
        private readonly BancoContextoBase _contexto;

        public BuscaOrcamentoServico(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }

        public List<OrcamentoItem> ObterOrcamentoItens(int codigoLancamento)
        {
            // The codigoLancamento argument is matched against CodigoOrcamento; with no match the
            // list is empty.
            return _contexto.OrcamentoItems.Where(itensOrcamento => itensOrcamento.CodigoOrcamento == codigoLancamento).ToList();
        }

        public BD.Tabelas.Orcamento ObterOrcamento(int codigoLancamento)
        {
            // Returns null when no Orcamento has this Codigo.
            return _contexto.Orcamentos.Where(orcamentos => orcamentos.Codigo == codigoLancamento).FirstOrDefault();
        }

        public void AtualizarItemOrcamento(OrcamentoItem Item)
        {
            _contexto.Atualizar(Item);
        }

        public void AtualizarOrcamento(BD.Tabelas.Orcamento orcamento)
        {
            _contexto.Atualizar(orcamento);
        }

        public void AtualizaValoresDescontoItens(int codigoOrcamento)
        {
            // ToList loads the items first, so Atualizar is called over a fixed list.
            foreach (OrcamentoItem item in _contexto.OrcamentoItems.Where(orcamentos => orcamentos.CodigoOrcamento == codigoOrcamento).ToList())
            {
                // Both value and percentage go to zero; with no items nothing is updated.
                item.ValorDesconto = 0.00m;
                item.PercentualDesconto = 0.00m;
                _contexto.Atualizar(item);
            }
        }
    }
}
