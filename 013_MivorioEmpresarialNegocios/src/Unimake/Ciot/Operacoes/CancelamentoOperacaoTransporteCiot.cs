/*
 * Builds a CIOT transport-operation cancellation from an operation id and a reason. It sends the
 * request with a configuration from CiotBase and returns the Unimake service object, whose
 * response the caller reads.
 */
using Mivorio.Empresarial.Negocios.CIOT.Dtos;
using Unimake.Business.DFe.Servicos;
using Unimake.Business.DFe.Servicos.CIOT;

namespace Mivorio.Empresarial.Negocios.Unimake.Ciot.Operacoes
{
    public class CancelamentoOperacaoTransporteCiot : CiotBase
    {
        public CancelamentoOperacaoTransporteCiot(CiotConfiguracoesDto configuracoes)
            : base(configuracoes) { }

        public CancelamentoOperacaoTransporte Executar(string codigoIdentificacaoOperacao, string motivoCancelamento)
        {
            var objetoCancelamentoOperacao = new global::Unimake.Business.DFe.Xml.CIOT.CancelamentoOperacaoTransporte
            {
                CodigoIdentificacaoOperacao = codigoIdentificacaoOperacao,
                MotivoCancelamento = motivoCancelamento
            };

            // A new configuration is made on each call, so the environment is taken from the
            // stored settings every time.
            var result = new CancelamentoOperacaoTransporte(objetoCancelamentoOperacao, CriarConfiguracaoCIOT());
            result.Executar();

            return result;
        }
    }
}
