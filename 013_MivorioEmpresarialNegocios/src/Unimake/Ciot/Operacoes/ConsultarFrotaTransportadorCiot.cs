/*
 * Asks which of a carrier's vehicles are fit for an operation, on behalf of an interested party.
 * Executar copies both CPF/CNPJ values, the carrier's RNTRC and the plate list into the Unimake
 * request. It runs the request with a fresh CiotBase configuration and returns the service for the
 * caller to read.
 */
using System.Collections.Generic;
using Mivorio.Empresarial.Negocios.CIOT.Dtos;
using Unimake.Business.DFe.Servicos;
using Unimake.Business.DFe.Servicos.CIOT;

namespace Mivorio.Empresarial.Negocios.Unimake.Ciot.Operacoes
{
    public class ConsultarFrotaTransportadorCiot : CiotBase
    {
        public ConsultarFrotaTransportadorCiot(CiotConfiguracoesDto configuracoes)
            : base(configuracoes) { }

        public ConsultarFrotaTransportador Executar(string cpfCnpjInteressado, string cpfCnpjTransportador, string rntrcTransportador, List<string> placas)
        {
            var objetoConsultarFrotaTransportador = new global::Unimake.Business.DFe.Xml.CIOT.ConsultarFrotaTransportador
            {
                // All four values, including the plate list, are handed over as given, with no
                // checks in this method.
                CpfCnpjInteressado = cpfCnpjInteressado,
                CpfCnpjTransportador = cpfCnpjTransportador,
                RNTRCTransportador = rntrcTransportador,
                Placas = placas
            };

            var result = new ConsultarFrotaTransportador(objetoConsultarFrotaTransportador, CriarConfiguracaoCIOT());
            result.Executar();

            return result;
        }
    }
}
