/*
 * Queries a carrier's pending items by CPF or CNPJ. Executar builds the Unimake request, runs it
 * with a fresh CiotBase configuration and returns the service object holding the response.
 */
using Mivorio.Empresarial.Negocios.CIOT.Dtos;
using Unimake.Business.DFe.Servicos;
using Unimake.Business.DFe.Servicos.CIOT;

namespace Mivorio.Empresarial.Negocios.Unimake.Ciot.Operacoes
{
    public class ConsultarExcecaoCiot : CiotBase
    {
        public ConsultarExcecaoCiot(CiotConfiguracoesDto configuracoes)
            : base(configuracoes) { }

        public ConsultarExcecao Executar(string cpfCnpjTransportador)
        {
            var objetoConsultarExcecao = new global::Unimake.Business.DFe.Xml.CIOT.ConsultarExcecao
            {
                // The document number is passed as given, without formatting or checks.
                CpfCnpjTransportador = cpfCnpjTransportador
            };

            var result = new ConsultarExcecao(objetoConsultarExcecao, CriarConfiguracaoCIOT());
            result.Executar();

            return result;
        }
    }
}
