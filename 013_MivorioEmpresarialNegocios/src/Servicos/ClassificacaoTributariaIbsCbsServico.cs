/*
 * Looks up one IBS/CBS tax classification record by id and returns it wrapped in a service
 * response. ObterPorId calls ObterValidarPorId, which fetches through ObterEntidadePorId and
 * records an error message through the base class when nothing comes back. Ids of zero or below
 * return null without querying the repository, so they produce the same not-found error.
 */
using Mivorio.Empresarial.BD.Tabelas.Contabilidade;
using Mivorio.Empresarial.Negocios.Servicos.Interfaces;
using Mivorio.Empresarial.Repositorio.Interfaces;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.Servicos
{
    public class ClassificacaoTributariaIbsCbsServico : AbstractServico,IClassificacaoTributariaIbsCbsServico, IAutoInjecao

    {
        private readonly IClassificacaoTributariaIbsCbsRepositorio _classificacaoTributariaIbsCbsRepositorio;


        public ClassificacaoTributariaIbsCbsServico(IClassificacaoTributariaIbsCbsRepositorio classificacaoTributariaIbsCbsRepositorio)
        {
            _classificacaoTributariaIbsCbsRepositorio = classificacaoTributariaIbsCbsRepositorio;
        }
        
        public ServicoResposta<ClassificacaoTributariaCstIbCb> ObterPorId(int idClassificacaoTributariaIbsCbs)
        {


            return Response(ObterValidarPorId(idClassificacaoTributariaIbsCbs));
        }
        
        private ClassificacaoTributariaCstIbCb ObterValidarPorId(int idClassificacaoTributariaIbsCbs)
        {
            var resultado = ObterEntidadePorId(idClassificacaoTributariaIbsCbs);

            if (resultado == null)
            {
                AdicionarErro("Não foi localizado o registro para o código informado!");
            }

            return resultado;
        }
        
        private ClassificacaoTributariaCstIbCb ObterEntidadePorId(int idClassificacaoTributariaIbsCbs)
        {
            // A non-positive id such as 0 or -3 yields null here, and the caller turns that null
            // into the not-found error.
            return idClassificacaoTributariaIbsCbs <= 0 ? null : _classificacaoTributariaIbsCbsRepositorio.ObterPorId(idClassificacaoTributariaIbsCbs);
        }
    }
}
