/*
 * Works out the withheld income tax (IRRF) on an order's items and order total, and applies
 * quantity discounts to items that share a material subgroup. Other order reads and writes are
 * passed straight to two repositories. For IRRF, CalcularIrrfItens loads the order and its items,
 * checks the client's flag, and prices each item through CalcularIrrfItem. It saves every item
 * first and then the order total. The discount methods get database contexts from IoC.Kernel
 * rather than the constructor arguments.
 */
using System;
using System.Collections.Generic;
using Mivorio.Empresarial.DBO;
using System.Linq;
using Ninject;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Entities.Faturamento;
using Mivorio.Empresarial.Repositorio.Faturamentos;
using Mivorio.Empresarial.Repositorio.Faturamentos.Pedidos;
using Pedido = Mivorio.Empresarial.BD.Tabelas.Pedido;
using PedidoItemNumeroSerie = Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos.PedidoItemNumeroSerie;
using PedidoItem = Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos.PedidoItem;
using ConfiguracaoPedido = Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos.ConfiguracaoPedido;
using Mivorio.Empresarial.Negocios.Cadastros;

namespace Mivorio.Empresarial.Negocios.Faturamento
{
    public class PedidoServico
    {
        /// <summary>
        /// Built over IRepositorioBase; serves IRRF flags and percentages, tax settings, volumes,
        /// parcels and order lookups by origin.
        /// </summary>
        private readonly FaturamentoRepositorio _faturamentoRepositorio;
        /// <summary>
        /// Built over the database context; serves order rows, order items, serial numbers and
        /// order configuration.
        /// </summary>
        private readonly PedidoRepositorio _pedidoRepositorio;

        
        public PedidoServico(IRepositorioBase repositorio, BD.BancoContextoBase contexto)
        {
            _faturamentoRepositorio = new FaturamentoRepositorio(repositorio);
            _pedidoRepositorio = new PedidoRepositorio(contexto);
        }

        /// <summary>
        /// Calcula o IRRF de todos os itens do pedido
        /// </summary>
        /// <param name="codigoPedido">Código do pedido</param>
        public void CalcularIrrfItens(int codigoPedido)
        {
            // Busca os dados do pedido
            var pedido = _pedidoRepositorio.ObterPedido(codigoPedido);
            if (pedido == null)
                return;

            // Busca os itens do pedido
            var itensPedido = _pedidoRepositorio.ObterPedidoItens(codigoPedido);

            // Verifica se o cliente retém IRRF
            var clienteRetemIRRF = _faturamentoRepositorio.BuscarClienteRetemIRRF(pedido.CodigoEntidade);

            // Calcula o IRRF para cada item
            foreach (var item in itensPedido)
            {
                // Items get 0 when the client does not retain, so values saved by an earlier run
                // are overwritten.
                item.ValorIrrf = clienteRetemIRRF ? CalcularIrrfItem(pedido.CodigoEmpresa, item) : 0;

                // Each item is saved before the total is computed, so item rows and the order
                // total are written in separate calls.
                _pedidoRepositorio.AtualizarItemPedido(item);
            }

            // Atualiza o valor total do IRRF no pedido
            pedido.ValorImpostoRendaRetidoFonte = itensPedido.Sum(x => x.ValorIrrf);

            // The order total is the sum of the item values just set. An order with no items ends
            // up with a total of 0.
            _pedidoRepositorio.AtualizarPedido(pedido);
        }

        public ConfiguracaoPedido BuscarConfiguracaoPedido(int codigoEmpresa, int codigoFilial)
        {
            return _pedidoRepositorio.BuscarConfiguracoesPedidos(codigoEmpresa, codigoFilial);
        }

        public void RemoverItemPedido(string codigoLancamento, string codigoItem, string codigoMaterial)
        {
            _pedidoRepositorio.RemoverItemPedido(codigoLancamento, codigoItem, codigoMaterial);
        }

        public void RemoverItensNumeroSeriePedido(string codigoLancamento, string codigoItem, string codigoMaterial)
        {
            _pedidoRepositorio.RemoverItensNumeroSeriePedido(codigoLancamento, codigoItem, codigoMaterial);
        }
        
        public void AtualizarObservacaoItem(int codigoItem, int codigoNota, string observacao)
        {
            _pedidoRepositorio.AtualizarObservacaoItem(codigoItem, codigoNota, observacao);
        }

        public List<PedidoItemNumeroSerie> ObterTodosNumeroSeriePedidoItem(int codigoLancamento, int codigoMaterial, int codigoItem)
        {
            return _pedidoRepositorio.ObterPedidoItemNumeroSerie(codigoLancamento, codigoMaterial, codigoItem);
        }

        public Mivorio.Empresarial.Entities.Pedido BuscarPedido(int codigoLancamento)
        {
            // The as cast gives null when the loaded record is not this Pedido entity.
            return _faturamentoRepositorio.ObterLancamento(OrigemPagamento.Pedido, codigoLancamento) as Mivorio.Empresarial.Entities.Pedido;
        }

        public void AtualizarQuantidadeVolume(int codigolancamento, int codigoEmpresa, int codigoFilial, decimal quantidadeVoluma)
        {
            _faturamentoRepositorio.AtualizarQuantidadeVolume(codigolancamento, codigoEmpresa, codigoFilial, quantidadeVoluma, OrigemPagamento.Pedido);
        }

        public void RecalcularDescontoQuantidadeSubGrupoItensNota(int codigoLancamento)
        {
            // Calls the subgroup check once per item, so a subgroup with several items is
            // recalculated several times, and each call reloads the order items.
            _pedidoRepositorio.ObterPedidoItens(codigoLancamento).ToList().ForEach(x => ValidarDescontoQuantidadeSubGrupo(codigoLancamento, Convert.ToInt32(x.CodigoMaterial)));
        }

        public List<PagamentoParcela> ObterPedidoParcelasPorCodigoPedido(int codigo)
        {
            // Only parcels not yet paid are returned.
            return _faturamentoRepositorio.RetornarParcelas(OrigemPagamento.Pedido, codigo, parcelaPaga: false);
        }

        public void ValidarDescontoQuantidadeSubGrupo(int codigoLancamento, int codigoMaterial)
        {
            var materialServico = new Mivorio.Empresarial.Repositorio.Estoque.Cadastros.BuscaMaterialServico(IoC.Kernel.Get<Empresarial.BD.BancoContexto>());
            var dadosMaterial = materialServico.BuscarMaterial(Convert.ToInt64(codigoMaterial));

            // Looks up the material of every item, one lookup per item, and keeps those in the
            // same subgroup as the given material, including that material's own items.
            var itens = _pedidoRepositorio.ObterPedidoItens(codigoLancamento)
                                          .Where(x => materialServico.BuscarMaterial(Convert.ToInt64(x.CodigoMaterial)).CodigoSubGrupo == dadosMaterial.CodigoSubGrupo)
                                          .ToList();

            // Quantities are summed across the whole subgroup. For example, two items with
            // quantities 4 and 6 send 10 to the discount lookup.
            var quantidadeTotal = itens.Sum(x => x.ValorQuantidade);
            var descontoQuantidade = new MaterialSubGrupoDescontoQuantidadeServico(IoC.Kernel.Get<Empresarial.BD.BancoContexto>()).ObterPercentualDescontoPorQuantidadeSubGrupo(dadosMaterial.CodigoSubGrupo, quantidadeTotal);

            // A discount is written only when it is above 0. Otherwise the items keep whatever
            // discount they already had.
            if (descontoQuantidade > 0)
            {
                // Every matching item gets the same percentage, replacing its earlier discount.
                foreach (var item in itens)
                {
                    item.PercentualDesconto = descontoQuantidade;
                    _pedidoRepositorio.AtualizarItemPedido(item);
                }
            }
        }

        /// <summary>
        /// Checked in this order: with no natureza, or a natureza that does not retain, the result
        /// is 0. A positive natureza percentage wins over the company's fiscal-document percentage.
        /// Example: ValorTotal 1000 at 1.5 gives 1000 × 0.015 = 15.
        /// </summary>
        private decimal CalcularIrrfItem(int codigoEmpresa, PedidoItem item)
        {
            // Valida se o item possui natureza
            if (item.CodigoNatureza == null)
                return 0;

            // Verifica se a natureza do item deve reter IRRF
            if (!_faturamentoRepositorio.BuscarRetemIRRF(item.CodigoNatureza.Value))
                return 0;

            // Busca o percentual de IRRF da natureza
            var percentualIrrfNatureza = _faturamentoRepositorio.BuscarIRRF(item.CodigoNatureza.Value);

            // Valida se possui percentual de IRRF na natureza
            if (percentualIrrfNatureza > 0)
                return item.ValorTotal * (percentualIrrfNatureza / 100);

            // Busca o percentual de IRRF de documento fiscal
            var imposto = _faturamentoRepositorio.BuscarImposto(codigoEmpresa);

            // Reached only when the natureza percentage is 0 or below; the company-level
            // fiscal-document percentage then applies to the item total.
            return item.ValorTotal * (imposto.PercentualIRRFNotaFiscal / 100);
        }
    }
}
