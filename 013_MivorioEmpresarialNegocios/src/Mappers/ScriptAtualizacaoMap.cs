/*
 * Maps ScriptAtualizacaoDto and ScriptAtualizacao both ways using matching member names, with no
 * renamed or ignored members.
 */
using AutoMapper;
using Mivorio.Empresarial.BD.Tabelas.Administracao.AtualizacaoSistema;
using Mivorio.Empresarial.Negocios.Dtos;

namespace Mivorio.Empresarial.Negocios.Mappers;

public class ScriptAtualizacaoMap: Profile
{
    public ScriptAtualizacaoMap()
        {
            CreateMap<ScriptAtualizacaoDto, ScriptAtualizacao>().ReverseMap();

        }
}
