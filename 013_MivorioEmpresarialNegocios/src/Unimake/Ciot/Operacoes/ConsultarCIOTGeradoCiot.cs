/*
 * Queries a generated CIOT by operation id and declaration year. Executar fills the Unimake query
 * XML, runs it with a fresh CiotBase configuration and returns the service so the caller can read
 * the response.
 */
using Mivorio.Empresarial.Negocios.CIOT.Dtos;
using Unimake.Business.DFe.Servicos;
using Unimake.Business.DFe.Servicos.CIOT;

namespace Mivorio.Empresarial.Negocios.Unimake.Ciot.Operacoes
{
    public class ConsultarCIOTGeradoCiot : CiotBase
    {
        public ConsultarCIOTGeradoCiot(CiotConfiguracoesDto configuracoes)
            : base(configuracoes) { }

        public ConsultarCIOTGerado Executar(string codigoIdentificacaoOperacao, int anoDeclaracao)
        {
            var objetoConsultarCIOTGerado = new global::Unimake.Business.DFe.Xml.CIOT.ConsultarCIOTGerado
            {
                // The year is passed as a plain int, with no range check here.
                CodigoIdentificacaoOperacao = codigoIdentificacaoOperacao,
                AnoDeclaracao = anoDeclaracao
            };

            var result = new ConsultarCIOTGerado(objetoConsultarCIOTGerado, CriarConfiguracaoCIOT());
            result.Executar();

            return result;
        }
    }
}
