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
            // A configuration row must exist for this company and branch; otherwise FirstOrDefault
            // yields null and reading the flag throws.
            var result = Tabela.FirstOrDefault(x => x.CodigoEmpresa == codigoEmpresa && x.CodigoFilial == codigoFilial).IsProcessarImpostosPedidosApiEmpresarialServerApp;

            return result;
        }

        public Task<List<ConfiguracaoPedido>> ObterRegistrosAsync()
        {
            var result = Tabela.ToListAsync();

            return result;
        }
    }
}
