/*
 * Contract for CIOT lifecycle calls, each keyed by codigoCiot: generate an operation id string,
 * transmit the declaration, cancel with a justification text, close and rectify.
 */
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.CIOT.Interfaces;

public interface ICiotTransmissaoServico : IAutoInjecao
{
    ServicoResposta<string> GerarIdOperacao(long codigoCiot);

    ServicoResposta TransmitirDeclaracao(long codigoCiot);

    ServicoResposta Cancelar(long codigoCiot, string justificativa);

    ServicoResposta Encerrar(long codigoCiot);

    ServicoResposta Retificar(long codigoCiot);
}
