/*
 * Declares a synchronous yes/no check keyed by company and branch codes, and an unfiltered
 * asynchronous read returning ConfiguracaoPedido records in a list that callers must await.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Mivorio.Empresarial.BD.Tabelas.Faturamento.Pedidos;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Repositorio.Interfaces
{
    public interface IConfiguracaoPedidoRepositorio : IAbstractRepositorio, IAutoInjecao
    {
        bool IsProcessarImpostosApiEmpresarialServerApp(int codigoEmpresa, int codigoFilial);
        Task<List<ConfiguracaoPedido>> ObterRegistrosAsync();
    }
}
