/*
 * Asks the Unimake CIOT service for a transport operation id for the interested party's CPF/CNPJ,
 * using the base class configuration, and returns the service object that holds the reply.
 */
using Mivorio.Empresarial.Negocios.CIOT.Dtos;
using Unimake.Business.DFe.Servicos.CIOT;

namespace Mivorio.Empresarial.Negocios.Unimake.Ciot.Operacoes
{
    public class GerarIdOperacaoTransporteCiot : CiotBase
    {
        public GerarIdOperacaoTransporteCiot(CiotConfiguracoesDto configuracoes)
            : base(configuracoes) { }

        /// <summary>
        /// Asks for the operation ID synchronously; the ID is read from the returned object.
        /// </summary>
        public GerarIdOperacaoTransporte Executar(string cpfCnpjInteressado)
        {
            // global:: reaches the root Unimake namespace, which the enclosing Negocios.Unimake
            // namespace would otherwise shadow.
            var objetoGerarIdOperacaoTransporte = new global::Unimake.Business.DFe.Xml.CIOT.GerarIdOperacaoTransporte
            {
                CpfCnpjInteressado = cpfCnpjInteressado
            };

            var result = new GerarIdOperacaoTransporte(objetoGerarIdOperacaoTransporte, CriarConfiguracaoCIOT());
            result.Executar();

            return result;
        }
    }
}
