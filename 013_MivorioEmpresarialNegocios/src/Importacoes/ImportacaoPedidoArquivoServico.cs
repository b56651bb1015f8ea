/*
 * Loads one order by its code when constructed and, on request, fills in its gross and net weights
 * from values computed by the billing repository. The weights are written back only when the
 * company has automatic volume calculation enabled and the loaded order has no weight recorded
 * yet.
 */
using System;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Entities;
using Mivorio.Empresarial.Repositorio.Empresa;
using Mivorio.Empresarial.Repositorio.Faturamentos;

namespace Mivorio.Empresarial.Negocios.Importacoes
{
    public class ImportacaoPedidoArquivoServico
    {
        private readonly Pedido _pedido;
        private readonly FaturamentoRepositorio _repositorioFaturamento;
        private readonly IRepositorioBase _repositorioBase;

        public ImportacaoPedidoArquivoServico(IRepositorioBase repositorioBase, Int32 codigoPedido)
        {
            _repositorioBase = repositorioBase;
            _repositorioFaturamento = new FaturamentoRepositorio(_repositorioBase);
            _pedido = _repositorioFaturamento.ObterLancamento<Pedido>(codigoPedido);
        }

        public void CalcularPesosItens(Int32 codigoEmpresa)
        {
            EmpresaRepositorio empresaRepositorio = new EmpresaRepositorio(_repositorioBase);

            // The sum test skips orders that already have any weight: bruto 0 and liquido 0 gives
            // 0 and continues, while bruto 12.5 gives 12.5 and returns.
            if (!empresaRepositorio.ObterEmpresa(codigoEmpresa).CalcularVolumeAutomatico ||
                _pedido.ValorPesoBruto + _pedido.ValorPesoLiquido > 0) return;

            Pedido pedido = _repositorioFaturamento.BuscarPesoLiquidoBrutoPedido(_pedido.Codigo);

            if (pedido == null)
                return;

            // A positive value on the loaded order is kept; otherwise the value fetched from the
            // repository is used.
            pedido.ValorPesoBruto = _pedido.ValorPesoBruto > 0 ? _pedido.ValorPesoBruto : pedido.ValorPesoBruto;
            pedido.ValorPesoLiquido = _pedido.ValorPesoLiquido > 0 ? _pedido.ValorPesoLiquido : pedido.ValorPesoLiquido;
            // The code is copied onto the fetched object so that AtualizarPedido updates this same
            // order.
            pedido.Codigo = _pedido.Codigo;

            _repositorioFaturamento.AtualizarPedido(pedido);
        }
    }
}
