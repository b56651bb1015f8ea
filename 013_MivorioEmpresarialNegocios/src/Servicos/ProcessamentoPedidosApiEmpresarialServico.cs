/*
 * Serves the tax-calculation workflow for enterprise API orders. Callers can read an order's tax
 * status and its most recent logged error, list the calculation records, and record batch results.
 * AtualizarPedidosAsync is the write side: it takes lists of succeeded and failed order codes and
 * re-reads the same records that ObterPedidosCalculoImpostoAsync lists. It then saves a final
 * status on each record whose code appears in either list. In the read methods, an order code of
 * zero or below skips the repository.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Mivorio.Empresarial.BD.Tabelas;
using Mivorio.Empresarial.Entities.Enumeradores;
using Mivorio.Empresarial.Negocios.Dtos;
using Mivorio.Empresarial.Negocios.Servicos.Interfaces;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.Servicos
{
    public class ProcessamentoPedidosApiEmpresarialServico : AbstractServico, IProcessamentoPedidosApiEmpresarialServico, IAutoInjecao
    {
        private readonly INovoPedidoRepositorio _novoPedidoRepositorio;
        private readonly ILogHistoricoErroRepositorio _logHistoricoErroRepositorio;

        public ProcessamentoPedidosApiEmpresarialServico(INovoPedidoRepositorio novoPedidoRepositorio, ILogHistoricoErroRepositorio logHistoricoErroRepositorio)
        {
            _novoPedidoRepositorio = novoPedidoRepositorio;
            _logHistoricoErroRepositorio = logHistoricoErroRepositorio;
        }

        public ServicoResposta<EStatusCalculoImpostoPedidoApiEmpresarial> ObterStatusProcessamentoImpostos(int codigoPedido)
        {
            // Codes of zero or below skip the repository and report Pendente.
            var retorno = codigoPedido > 0
                ? _novoPedidoRepositorio.ObterStatusProcessamentoImpostosApiEmpresarial(codigoPedido)
                : EStatusCalculoImpostoPedidoApiEmpresarial.Pendente;

            return Response(retorno);
        }

        public ServicoResposta<string> ObterMensagemErroProcessamento(int codigoPedido)
        {
            // Looks up the latest error log entry filtered by the fixed source text and the order
            // code as text, and returns its description. An empty string is returned when no entry
            // is found or the code is not positive.
            var mensagemErro = codigoPedido > 0
                ? _logHistoricoErroRepositorio.ObterUltimoLogFiltroContido("Server App - Impostos Pedido API Empresarial", codigoPedido.ToString())?.DescricaoErro ?? ""
                : "";

            return Response(mensagemErro);
        }

        public async Task<ServicoResposta<List<ObterPedidosCalculoImpostoRetornoDto>>> ObterPedidosCalculoImpostoAsync()
        {
            var registrosCalculoImposto = await _novoPedidoRepositorio.ObterRegistrosCalculoImpostoApiEmpresarialAsync();
            // Copies four identifiers from each record into a DTO. An empty record list yields an
            // empty result list.
            var listaRetorno = registrosCalculoImposto.ConvertAll(x => new ObterPedidosCalculoImpostoRetornoDto
            {
                CodigoPedido = x.Codigo,
                CodigoEmpresa = x.CodigoEmpresa,
                CodigoFilial = x.CodigoFilial,
                CodigoEntidade = x.CodigoEntidade
            });

            return Response(listaRetorno);
        }

        public async Task AtualizarPedidosAsync(List<int> listaCodigosPedidosSucesso, List<int> listaCodigosPedidosFalha)
        {
            // A null list is treated as empty, and duplicates and non-positive codes are dropped,
            // so [3, 3, 0, -1, 5] becomes [3, 5].
            var listaCodigosPedidosCalculados = (listaCodigosPedidosSucesso ?? new List<int>()).Distinct().Where(x => x > 0).ToList();
            var listaCodigosPedidosErro = (listaCodigosPedidosFalha ?? new List<int>()).Distinct().Where(x => x > 0).ToList();
            var listaTodosCodigosPedidosProcessados = listaCodigosPedidosCalculados.Union(listaCodigosPedidosErro).ToList();

            // If both cleaned lists are empty, the method returns before reading any records.
            if (!listaTodosCodigosPedidosProcessados.Any())
                return;

            var registrosCalculoImposto = await _novoPedidoRepositorio.ObterRegistrosCalculoImpostoApiEmpresarialAsync();
            // Only codes present among the returned records are updated. Codes not found there are
            // skipped without any error.
            var listaAtualizarPedidos = registrosCalculoImposto
                .Where(x => listaTodosCodigosPedidosProcessados.Contains(x.Codigo))
                .ToList();

            listaAtualizarPedidos.ForEach(pedido =>
            {
                var houveSucesso = listaCodigosPedidosCalculados.Contains(pedido.Codigo);
                var houveFalha = listaCodigosPedidosErro.Contains(pedido.Codigo);

                if (!houveSucesso && !houveFalha)
                    return;

                // Success takes precedence, so a code found in both lists, such as 7, ends as
                // Finalizado rather than FinalizadoComFalha.
                pedido.StatusCalculoImpostoApiEmpresarial = houveSucesso
                    ? EStatusCalculoImpostoPedidoApiEmpresarial.Finalizado
                    : EStatusCalculoImpostoPedidoApiEmpresarial.FinalizadoComFalha;

                // Each order is saved individually as soon as its status is set, not as one batch
                // after the loop.
                _novoPedidoRepositorio.InserirAtualizar(pedido);
            });
        }
    }
}
