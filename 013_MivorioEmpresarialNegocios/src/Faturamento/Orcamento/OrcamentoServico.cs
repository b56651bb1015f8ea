/*
 * Business rules for budgets: IRRF withholding on items and subgroup quantity discounts.
 * CalcularIrrfItens works out each item's IRRF through CalcularIrrfItem, saves each item, then
 * stores the total on the budget. The discount methods pool the quantities of items in the same
 * material subgroup and write the resulting percentage and value to each of those items. Lookups
 * go through a budget search service over the given context, a faturamento repository, and
 * material services built from the IoC kernel.
 */
using System;
using System.Linq;
using Ninject;
using Mivorio.Empresarial.BD;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Orcamento;
using Mivorio.Empresarial.Entities.Impostos;
using Mivorio.Empresarial.Negocios.Cadastros;
using Mivorio.Empresarial.Repositorio.Estoque.Cadastros;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.Faturamentos.Orcamentos;

namespace Mivorio.Empresarial.Negocios.Faturamento.Orcamento
{
    public class OrcamentoServico
    {
        private readonly BuscaOrcamentoServico _orcamentoServico;
        private readonly FaturamentoRepositorio _faturamentoRepositorio;

        public OrcamentoServico(BancoContextoBase contexto)
        {
            _orcamentoServico = new BuscaOrcamentoServico(contexto);
            _faturamentoRepositorio = new FaturamentoRepositorio();
        }

        public void CalcularIrrfItens(int codigoOrcamento)
        {            
            var orcamento = _orcamentoServico.ObterOrcamento(codigoOrcamento);

            // An unknown budget code ends without any change.
            if (orcamento == null)
                return;

            var itens = _orcamentoServico.ObterOrcamentoItens(codigoOrcamento);

            var retemIrrf = _faturamentoRepositorio.BuscarClienteRetemIRRF(orcamento.CodigoEntidade);

            foreach (var item in itens)
            {
                // A client that does not withhold, or a cancelled item, gets zero, which
                // overwrites any earlier value.
                item.ValorIrrf = retemIrrf && !item.BoolCancelado
                    ? CalcularIrrfItem(orcamento.CodigoEmpresa, item)
                    : decimal.Zero;

                _orcamentoServico.AtualizarItemOrcamento(item);
            }

            // Summed after every item is saved, so the budget total matches the stored items.
            orcamento.ValorIrrf = itens.Sum(x => x.ValorIrrf);

            _orcamentoServico.AtualizarOrcamento(orcamento);
        }

        /// <summary>
        /// Rules in order: no CME code gives zero, and a CME that does not withhold gives zero.
        /// Otherwise the CME's own percentage is used when positive, and the company's
        /// PercentualIRRFNotaFiscal when it is not. Example: ValorTotal 1000 at 1.5 percent gives
        /// 15.
        /// </summary>
        private decimal CalcularIrrfItem(int codigoEmpresa, OrcamentoItem item)
        {
            if (!item.CodigoCme.HasValue)            
                return decimal.Zero;
            
            if (!_faturamentoRepositorio.BuscarRetemIRRF(item.CodigoCme.Value))
                return decimal.Zero;

            var percentualIrrf = _faturamentoRepositorio.BuscarIRRF(item.CodigoCme.Value);
            if (percentualIrrf > decimal.Zero)            
                return item.ValorTotal * (percentualIrrf / 100);

            Imposto impostos = _faturamentoRepositorio.BuscarImposto(codigoEmpresa);            
            return item.ValorTotal * (impostos.PercentualIRRFNotaFiscal / 100);            
        }

        /// <summary>
        /// The material code is expected to exist, since its subgroup is read directly. Budget
        /// items in that subgroup pool their quantities to find one discount percentage.
        /// </summary>
        public void ValidarDescontoQuantidadeSubGrupo(int codigoLancamento, int codigoMaterial)
        {
            BuscaMaterialServico materialServico = new BuscaMaterialServico(IoC.Kernel.Get<BancoContexto>());

            var dadosMaterial = materialServico.BuscarMaterial(Convert.ToInt64(codigoMaterial));

            var listaItens = _orcamentoServico.ObterOrcamentoItens(codigoLancamento)
                .Where(x => materialServico.BuscarMaterial(Convert.ToInt64(x.CodigoMaterial)).CodigoSubGrupo == dadosMaterial.CodigoSubGrupo)
                .ToList();

            var quantidadeItem = listaItens.Sum(x => x.Quantidade);

            var PercentualDescontoSubGrupoQuantidade = new MaterialSubGrupoDescontoQuantidadeServico(IoC.Kernel.Get<BancoContexto>())
                .ObterPercentualDescontoPorQuantidadeSubGrupo(dadosMaterial.CodigoSubGrupo, quantidadeItem);



            // A zero percentage leaves the items' existing discounts in place.
            if (PercentualDescontoSubGrupoQuantidade > 0)
            {
                foreach (var item in listaItens)
                {
                    item.PercentualDesconto = PercentualDescontoSubGrupoQuantidade;
                    // Example: ValorTotal 400 at 10 percent gives ValorDesconto 40.
                    item.ValorDesconto = (item.ValorTotal * item.PercentualDesconto) / 100;
                    _orcamentoServico.AtualizarItemOrcamento(item);
                }
            }

        }

        /// <summary>
        /// Validates once per item, so a subgroup is recalculated once for each of its items, each
        /// pass writing the same values.
        /// </summary>
        public void RecalcularDescontoQuantidadeSubGrupoItensNota(int codigoLancamento)
        {
            var listaItens = _orcamentoServico.ObterOrcamentoItens(codigoLancamento);

            listaItens.ToList().ForEach(x =>
            {
                ValidarDescontoQuantidadeSubGrupo(codigoLancamento, Convert.ToInt32(x.CodigoMaterial));
            });
        }
    }
}
