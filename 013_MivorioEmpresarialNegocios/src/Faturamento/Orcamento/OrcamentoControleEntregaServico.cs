/*
 * Records partial deliveries against budget items and tracks what remains to deliver.
 * InserirItemControleEstoque prepares the item's delivery row through
 * AjustarOrcamentoItensControleEntrega. It stores the row only if the new quantity fits within the
 * item total, and flags the item for temporary generation when deliveries reach that total
 * exactly. AlterarQuantidadeDiferenca stores the remaining quantity for a budget's temporary
 * items. All reads and writes go through one search service built in the constructor from the IoC
 * kernel's BancoContexto.
 */
using System.Collections.Generic;
using Ninject;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Orcamento;
using Mivorio.Empresarial.Repositorio.Faturamentos;

namespace Mivorio.Empresarial.Negocios.Faturamento.Orcamento
{
    public class OrcamentoControleEntregaServico
    {
        private readonly BuscarOrcamentoItensControleEntregaServico _buscarOrcamentoItensControleEntregaServico;
        public OrcamentoControleEntregaServico()
        {
            this._buscarOrcamentoItensControleEntregaServico = new BuscarOrcamentoItensControleEntregaServico(IoC.Kernel.Get<BancoContexto>());
        }

        /// <summary>
        /// Example: item total 10 with 6 already delivered. Delivering 4 inserts a row and sets the
        /// flag true; delivering 5 inserts nothing and sets it false; delivering 0 never inserts.
        /// </summary>
        public void InserirItemControleEstoque(int codigoIdItem, decimal quantidade, int usuario)
        {
            var orcamentoItensControleEntrega = AjustarOrcamentoItensControleEntrega(codigoIdItem, usuario);
            // The row's Quantidade holds the item total and must be read here, before it is
            // overwritten with the delivered amount.
            var quantidadeItem = orcamentoItensControleEntrega.Quantidade;
            var somaQuantidadeEntregaItem = this._buscarOrcamentoItensControleEntregaServico.SomarQuantidadeEntregueItem(codigoIdItem);
            decimal somaDecimal1 = somaQuantidadeEntregaItem + quantidade;

            if (quantidadeItem >= somaDecimal1 && quantidade > 0)
            {
                orcamentoItensControleEntrega.Quantidade = quantidade;
                this._buscarOrcamentoItensControleEntregaServico.InserirItemControleEstoque(orcamentoItensControleEntrega);
            }
            // Uses the same sum whether or not a row was inserted, so the flag is set on every
            // call.
            if (quantidadeItem == somaQuantidadeEntregaItem + quantidade)
            {
                this._buscarOrcamentoItensControleEntregaServico.AlterarCampoGerarTemporariaControleEntrega(codigoIdItem, true);
            }
            else
            {
                this._buscarOrcamentoItensControleEntregaServico.AlterarCampoGerarTemporariaControleEntrega(codigoIdItem, false);
            }
        }

        /// <summary>
        /// Marks the loaded row as delivered by the given user and numbers it one past the budget's
        /// highest item code, which is 1 when none exists. It changes only the returned object and
        /// saves nothing.
        /// </summary>
        public OrcamentoItensControleEntrega AjustarOrcamentoItensControleEntrega(int codigoIdItem, int usuario)
        {
            var buscarItemControleEntrega =
                this._buscarOrcamentoItensControleEntregaServico.BuscarItemControleEntrega(codigoIdItem);
            buscarItemControleEntrega.UsuarioEntregou = usuario;
            buscarItemControleEntrega.Entregue = true;
            buscarItemControleEntrega.CodigoItem = this._buscarOrcamentoItensControleEntregaServico.BuscarMaiorCodigoItem(buscarItemControleEntrega.CodigoOrcamento).GetValueOrDefault() + 1;
            return buscarItemControleEntrega;
        }

        public decimal ObterSomaQuantidadeEntregaItem(int codigoIdItem)
        {
            return
                this._buscarOrcamentoItensControleEntregaServico.SomarQuantidadeEntregueItem(codigoIdItem);
        }

        public void AlterarQuantidadeDiferenca(int codigoOrcamento)
        {
            var itensTemporariosControleEntrega =
                this._buscarOrcamentoItensControleEntregaServico.BuscarItensTemporariosControleEntrega(codigoOrcamento);
            itensTemporariosControleEntrega.ForEach((x =>
            {
                var somaQuantidadeEntregaItem =
                    this._buscarOrcamentoItensControleEntregaServico.SomarQuantidadeEntregueItem(x
                        .CodigoIdentificacaoItem);
                // Example: item quantity 10 with 7 delivered gives a difference of 3.
                var diferenca = (x.Quantidade - somaQuantidadeEntregaItem);

                // Items with nothing delivered are skipped, and the store is written only when the
                // stored difference changes.
                if (somaQuantidadeEntregaItem > 0 && diferenca != x.QuantidadeDiferenca)
                {
                    this._buscarOrcamentoItensControleEntregaServico.AlterarQuantidadeDiferenca(x.CodigoIdentificacaoItem, diferenca);
                }
            }));
        }
    }
}
