using System.Threading.Tasks;
using System.Collections.Generic;
using Mivorio.Empresarial.DBO;
using Mivorio.Empresarial.Repositorio.Faturamentos;


namespace Mivorio.Empresarial.IntegracaoEcommerce.IntegracaoAutomatizada
{
    /// <summary>
    /// Holds one integration per branch configuration and runs them all on a background task.
    /// </summary>
    public class GerenciadorIntegracaoAutomatizadaEcommerce
    {
        private Task _processo;

        private List<IntegracaoAutomatizadaFilial> _integracoes;

        public GerenciadorIntegracaoAutomatizadaEcommerce(IRepositorioBase repositorioBase, int codigoUsuario, string sessao)
        {
            BuscarIntegracoes(repositorioBase, codigoUsuario, sessao);
        }

        /// <summary>
        /// The branch list is read once here; configurations added later are not picked up by this
        /// instance.
        /// </summary>
        private void BuscarIntegracoes(IRepositorioBase repositorioBase, int codigoUsuario, string sessao)
        {
            _integracoes = new List<IntegracaoAutomatizadaFilial>();

            FaturamentoRepositorio faturamentoRepositorio = new FaturamentoRepositorio(repositorioBase);

            faturamentoRepositorio.ObterConfiguracoesPedidoEcommerce().ForEach(x => _integracoes.Add(new IntegracaoAutomatizadaFilial(repositorioBase, x, codigoUsuario, sessao)));
        }

        public void Executar()
        {
            // Starts a new run only when none is running, so repeated calls never overlap. A task
            // still waiting to start is not completed, so it is kept.
            if(_processo == null || _processo.IsCompleted)
            {
                _processo = new Task(() => 
                   {
                       // Branches run one after another; an exception in one branch is traced
                       // and the branches after it still run.
                       _integracoes.ForEach(x =>
                       {
                           try
                           {
                               x.ExcutarIntegracoes();
                           }
                           catch (System.Exception ex)
                           {
                               System.Diagnostics.Trace.TraceError(ex.ToString());
                           }
                       });
                   });

                _processo.Start();
            }
            

        }

    }
}
