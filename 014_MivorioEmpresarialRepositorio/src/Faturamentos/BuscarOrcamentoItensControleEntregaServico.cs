/*
 * Reads and writes delivery-control records for quote items through the LinqToDB context kept in
 * the single shared field. Inserts log each delivery, and queries total the delivered quantity of
 * an item or find the highest delivered item code in a quote. A second table,
 * DadosOrcamentoItensControleEntrega, holds per-item working rows that other methods update or
 * list by identification code or quote. No method depends on another having run first.
 */
using LinqToDB;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Orcamento;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivorio.Empresarial.Repositorio.Faturamentos
{
    public class BuscarOrcamentoItensControleEntregaServico
    {
        private readonly BancoContextoBase _contexto;

        public BuscarOrcamentoItensControleEntregaServico(BancoContextoBase contexto)
        {
            _contexto = contexto;
        }

        public void InserirItemControleEstoque(OrcamentoItensControleEntrega orcamentoItensControleEntrega)
        {
            // Builds one INSERT from only the listed columns, so any other column gets its
            // database default; DataEntrega ignores the argument's value and takes the local
            // DateTime.Now at the moment of the call.
            _contexto.OrcamentoItensControleEntrega
                .Value(x => x.CodigoOrcamento, orcamentoItensControleEntrega.CodigoOrcamento)
                .Value(x => x.CodigoItem, orcamentoItensControleEntrega.CodigoItem)
                .Value(x => x.CodigoIdentificacaoItem, orcamentoItensControleEntrega.CodigoIdentificacaoItem)
                .Value(x => x.CodigoMaterial, orcamentoItensControleEntrega.CodigoMaterial)
                .Value(x => x.CodigoUsuario, orcamentoItensControleEntrega.CodigoUsuario)
                .Value(x => x.DescricaoMaterial, orcamentoItensControleEntrega.DescricaoMaterial)
                .Value(x => x.DescricaoUnidade, orcamentoItensControleEntrega.DescricaoUnidade)
                .Value(x => x.Quantidade, orcamentoItensControleEntrega.Quantidade)
                .Value(x => x.ValorUnitario, orcamentoItensControleEntrega.ValorUnitario)
                .Value(x => x.ValorTotal, orcamentoItensControleEntrega.ValorTotal)
                .Value(x => x.Entregue, orcamentoItensControleEntrega.Entregue)
                .Value(x => x.DataEntrega, System.DateTime.Now)
                .Value(x => x.UsuarioEntregou, orcamentoItensControleEntrega.UsuarioEntregou)
                .Insert();
        }
        public OrcamentoItensControleEntrega BuscarItemControleEntrega(int codigoIdItem)
        {
            // Gives null when no row matches; with several matches the row returned is not fixed,
            // since the query has no ordering.
            return _contexto.OrcamentoItensControleEntrega.Where(item => item.CodigoIdentificacaoItem == codigoIdItem).FirstOrDefault();
        }
        public decimal SomarQuantidadeEntregueItem(int codigoIdItem)
        {
            // Only rows marked Entregue count, e.g. delivered rows of 2 and 3 plus an undelivered
            // 5 give 5.
            return _contexto.OrcamentoItensControleEntrega.Where(item => item.CodigoIdentificacaoItem == codigoIdItem && item.Entregue == true).Select(item => item.Quantidade).Sum();
        }

        public int? BuscarMaiorCodigoItem(int codigoOrcamento)
        {
            // Casting to int? makes Max yield null, rather than fail, when the quote has no
            // delivered rows.
            return _contexto.OrcamentoItensControleEntrega.Where(item => item.CodigoOrcamento == codigoOrcamento && item.Entregue == true).Select(item => item.CodigoItem).Max(x => (int?)x);
        }
        public void AlterarCampoGerarTemporariaControleEntrega(int codigoIdItem, bool gerar)
        {
            // Runs as one UPDATE on every matching row without loading them; when nothing matches,
            // nothing changes.
            _contexto.DadosOrcamentoItensControleEntrega.Where(x => x.CodigoIdentificacaoItem == codigoIdItem)
                .Set(x => x.Gerar, gerar)
                .Update();
        }
        public void AlterarQuantidadeDiferenca(int codigoIdItem, decimal diferenca)
        {
            // Overwrites QuantidadeDiferenca on every matching row in one UPDATE statement.
            _contexto.DadosOrcamentoItensControleEntrega.Where(x => x.CodigoIdentificacaoItem == codigoIdItem)
              .Set(x => x.QuantidadeDiferenca, diferenca)
              .Update();
        }
        public List<DadosOrcamentoItensControleEntrega> BuscarItensTemporariosControleEntrega(int codigoOrcamento)
        {
            // Returns an empty list when the quote has no rows.
            return _contexto.DadosOrcamentoItensControleEntrega.Where(items => items.CodigoOrcamento == codigoOrcamento).ToList();
        }
    }
}
