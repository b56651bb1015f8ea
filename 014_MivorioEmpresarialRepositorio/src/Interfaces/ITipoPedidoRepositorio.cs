/*
 * Declares TipoPedido lookups by integer code, by name string or by an integer idTipoPedidoMercos,
 * plus the parameterless list read ObterTiposPedidoMercos.
 */
using System.Collections.Generic;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio.Interfaces
{
    public interface ITipoPedidoRepositorio : IAbstractRepositorio, IAutoInjecao
    {
        TipoPedido ObterTipoPedidoPorCodigo(int codigo);
        TipoPedido ObterTipoPedidoPorNome(string nome);
        TipoPedido ObterTipoPedidoPorIdMercos(int idTipoPedidoMercos);
        List<TipoPedido> ObterTiposPedidoMercos();
    }
}
