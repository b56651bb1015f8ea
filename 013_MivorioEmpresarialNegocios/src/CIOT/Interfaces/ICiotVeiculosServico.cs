/*
 * Contract for CIOT vehicle DTOs: fetch one by id, list those under a ciotId, save one and get
 * back a long, and delete given a ciotId.
 */
using Mivorio.Empresarial.Negocios.CIOT.Dtos;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Negocios.CIOT.Interfaces;

public interface ICiotVeiculosServico : IAutoInjecao
{
    ServicoResposta<CiotVeiculosDto> ObterPorId(long id);

    ServicoResposta<List<CiotVeiculosDto>> ObterVeiculos(long ciotId);

    ServicoResposta<long> Gravar(CiotVeiculosDto dto);

    ServicoResposta Excluir(long ciotId);
}
