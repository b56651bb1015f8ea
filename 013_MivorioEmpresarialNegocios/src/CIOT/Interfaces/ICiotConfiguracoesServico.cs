/*
 * Contract for CIOT configuration records: fetch one by id or by codigoFilial, save a DTO and get
 * back a long, and delete given a ciotId.
 */
using Mivorio.Empresarial.Negocios.CIOT.Dtos;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.CIOT.Interfaces;

public interface ICiotConfiguracoesServico : IAutoInjecao
{
    ServicoResposta<CiotConfiguracoesDto> ObterPorId(long id);

    ServicoResposta<CiotConfiguracoesDto> ObterPorFilial(long codigoFilial);

    ServicoResposta<long> Gravar(CiotConfiguracoesDto dto);

    ServicoResposta Excluir(long ciotId);
}
