/*
 * Contract for the main CIOT record: fetch by ciotId, save a CiotDto, copy an existing record and
 * delete it; saving and copying each return a long.
 */
using Mivorio.Empresarial.Negocios.CIOT.Dtos;
using Mivorio.Empresarial.Utilitarios.Recursos;

namespace Mivorio.Empresarial.Negocios.CIOT.Interfaces;

public interface ICiotServico : IAutoInjecao
{
    ServicoResposta<CiotDto> ObterPorId(long ciotId);

    ServicoResposta<long> Gravar(CiotDto dto);

    ServicoResposta<long> CopiarRegistro(long ciotId);

    ServicoResposta Excluir(long ciotId);
}
