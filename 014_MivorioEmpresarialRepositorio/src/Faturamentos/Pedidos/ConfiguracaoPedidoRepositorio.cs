namespace Mivorio.Empresarial.Repositorio.Faturamentos.Pedidos
{
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;
    using System.Threading.Tasks;
    using Interfaces;
    using BD;
    using BD.Tabelas.Faturamento.Pedidos;

    public class ConfiguracaoPedidoRepositorio : AbstractRepositorio<ConfiguracaoPedido>, IConfiguracaoPedidoRepositorio
    {
        public ConfiguracaoPedidoRepositorio(BancoContexto contexto) 
            : base(contexto)
        {
        }

        public bool IsProcessarImpostosApiEmpresarialServerApp(int codigoEmpresa, int codigoFilial)
        {
            // A configuration row may not exist for this company and branch; in that case
            // the flag is treated as false.
            return Tabela.Where(x => x.CodigoEmpresa == codigoEmpresa && x.CodigoFilial == codigoFilial).Select(x => x.IsProcessarImpostosPedidosApiEmpresarialServerApp).FirstOrDefault();
        }

        public Task<List<ConfiguracaoPedido>> ObterRegistrosAsync()
        {
            return Tabela.ToListAsync();
        }
    }
}
