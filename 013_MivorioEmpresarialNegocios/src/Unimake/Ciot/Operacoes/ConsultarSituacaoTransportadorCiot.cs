/*
 * Builds the carrier status query from the interested party's CPF/CNPJ, the carrier's CPF/CNPJ and
 * its RNTRC, runs it through the Unimake CIOT service with the base class configuration, and
 * returns the service object holding the reply.
 */
using Mivorio.Empresarial.Negocios.CIOT.Dtos;
using Unimake.Business.DFe.Servicos.CIOT;

namespace Mivorio.Empresarial.Negocios.Unimake.Ciot.Operacoes
{
    public class ConsultarSituacaoTransportadorCiot : CiotBase
    {
        public ConsultarSituacaoTransportadorCiot(CiotConfiguracoesDto configuracoes)
            : base(configuracoes) { }

        /// <summary>
        /// Queries the carrier's registration status synchronously; the reply is read from the returned object.
        /// </summary>
        public ConsultarSituacaoTransportador Executar(string cpfCnpjInteressado, string cpfCnpjTransportador, string rntrcTransportador)
        {
            // global:: reaches the root Unimake namespace, which the enclosing Negocios.Unimake
            // namespace would otherwise shadow; it also tells the XML type apart from the
            // same-named service class.
            var objetoConsultarSituacaoTransportador = new global::Unimake.Business.DFe.Xml.CIOT.ConsultarSituacaoTransportador
            {
                CpfCnpjInteressado = cpfCnpjInteressado,
                CpfCnpjTransportador = cpfCnpjTransportador,
                RNTRCTransportador = rntrcTransportador
            };

            var result = new ConsultarSituacaoTransportador(objetoConsultarSituacaoTransportador, CriarConfiguracaoCIOT());
            result.Executar();

            return result;
        }
    }
}
