using Mivorio.Empresarial.Negocios.CIOT.Dtos;
using Unimake.Business.DFe.Servicos.CIOT;

namespace Mivorio.Empresarial.Negocios.Unimake.Ciot.Operacoes
{
    public class RetificacaoOperacaoTransporteCiot : CiotBase
    {
        public RetificacaoOperacaoTransporteCiot(CiotConfiguracoesDto configuracoes)
            : base(configuracoes) { }

        /// <summary>
        /// Sends the correction built by the mapper synchronously; the reply is read from the returned object.
        /// </summary>
        public RetificacaoOperacaoTransporte Executar(global::Unimake.Business.DFe.Xml.CIOT.RetificacaoOperacaoTransporte objetoRetificacaoOperacaoTransporte)
        {
            var result = new RetificacaoOperacaoTransporte(objetoRetificacaoOperacaoTransporte, CriarConfiguracaoCIOT());
            result.Executar();

            return result;
        }
    }
}
