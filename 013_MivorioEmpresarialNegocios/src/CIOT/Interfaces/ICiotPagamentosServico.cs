/*
 * Contract for CIOT payment DTOs: fetch one by id, list those under a ciotId, save one and get
 * back a long, and delete given a ciotId.
 */
using Mivorio.Empresarial.Negocios.CIOT.Dtos;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Negocios.CIOT.Interfaces;

public interface ICiotPagamentosServico : IAutoInjecao
{
    ServicoResposta<CiotPagamentosDto> ObterPorId(long id);

    ServicoResposta<List<CiotPagamentosDto>> ObterPagamentos(long ciotId);

    ServicoResposta<long> Gravar(CiotPagamentosDto dto);

    ServicoResposta Excluir(long ciotId);
}
