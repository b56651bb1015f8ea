using Mivorio.Empresarial.Negocios.CIOT.Dtos;
using Unimake.Business.DFe.Servicos.CIOT;

namespace Mivorio.Empresarial.Negocios.Unimake.Ciot.Operacoes
{
    public class DeclaracaoOperacaoTransporteCiot : CiotBase
    {
        public DeclaracaoOperacaoTransporteCiot(CiotConfiguracoesDto configuracoes)
            : base(configuracoes) { }

        /// <summary>
        /// Sends the declaration built by the mapper synchronously; the reply is read from the returned object.
        /// </summary>
        public DeclaracaoOperacaoTransporte Executar(global::Unimake.Business.DFe.Xml.CIOT.DeclaracaoOperacaoTransporte objetoDeclaracaoOperacaoTransporte)
        {
            var result = new DeclaracaoOperacaoTransporte(objetoDeclaracaoOperacaoTransporte, CriarConfiguracaoCIOT());
            result.Executar();

            return result;
        }
    }
}
