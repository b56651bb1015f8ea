/*
 * Contract for CIOT contratante DTOs: fetch one by id, list those under a ciotId, save one and get
 * back a long, and delete given a ciotId.
 */
using Mivorio.Empresarial.Negocios.CIOT.Dtos;
using Mivorio.Empresarial.Utilitarios.Recursos;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Negocios.CIOT.Interfaces;

public interface ICiotContratantesServico : IAutoInjecao
{
    ServicoResposta<CiotContratantesDto> ObterPorId(long id);

    ServicoResposta<List<CiotContratantesDto>> ObterContratantes(long ciotId);

    ServicoResposta<long> Gravar(CiotContratantesDto dto);

    ServicoResposta Excluir(long ciotId);
}
