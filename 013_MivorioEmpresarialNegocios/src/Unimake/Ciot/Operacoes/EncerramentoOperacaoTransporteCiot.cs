using Mivorio.Empresarial.Negocios.CIOT.Dtos;
using Unimake.Business.DFe.Servicos.CIOT;

namespace Mivorio.Empresarial.Negocios.Unimake.Ciot.Operacoes
{
    public class EncerramentoOperacaoTransporteCiot : CiotBase
    {
        public EncerramentoOperacaoTransporteCiot(CiotConfiguracoesDto configuracoes)
            : base(configuracoes) { }

        /// <summary>
        /// Sends the closing built by the mapper synchronously; the reply is read from the returned object.
        /// </summary>
        public EncerramentoOperacaoTransporte Executar(global::Unimake.Business.DFe.Xml.CIOT.EncerramentoOperacaoTransporte objetoEncerramentoOperacaoTransporte)
        {
            var result = new EncerramentoOperacaoTransporte(objetoEncerramentoOperacaoTransporte, CriarConfiguracaoCIOT());
            result.Executar();

            return result;
        }
    }
}
