/*
 * Registers AutoMapper maps between CiotConfiguracoesDto and CiotConfiguracoes. Each CreateMap
 * also calls ReverseMap, so each direction is declared twice, and the members ignored differ
 * between the two declarations.
 */
using AutoMapper;
using Mivorio.Empresarial.BD.Tabelas.CIOT;
using Mivorio.Empresarial.Negocios.CIOT.Dtos;

namespace Mivorio.Empresarial.Negocios.CIOT.Mapper
{
    public class CiotConfiguracoesMap : Profile
    {
        public CiotConfiguracoesMap()
        {
            //DTO PARA TABELAS
            CreateMap<CiotConfiguracoesDto, CiotConfiguracoes>()
                .ForMember(x => x.Selecionar, y => y.Ignore())
                .ReverseMap();


            //TABELAS PARA DTO
            CreateMap<CiotConfiguracoes, CiotConfiguracoesDto>()
                .ForMember(x => x.NomeUsuario, y => y.Ignore())
                .ForMember(x => x.NomeUsuarioAtualizou, y => y.Ignore())
                .ReverseMap();
        }
    }
}
