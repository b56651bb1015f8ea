/*
 * Registers AutoMapper maps between CiotVeiculosDto and CiotVeiculos, and ReverseMap declares each
 * direction twice. Selecionar is ignored toward the table. Toward the DTO six members are ignored:
 * both user names, the description, the RNTRC text, the plate and the axle count.
 */
using AutoMapper;
using Mivorio.Empresarial.BD.Tabelas.CIOT;
using Mivorio.Empresarial.Negocios.CIOT.Dtos;

namespace Mivorio.Empresarial.Negocios.CIOT.Mapper
{
    public class CiotVeiculosMap : Profile
    {
        public CiotVeiculosMap()
        {
            //DTO PARA TABELAS
            CreateMap<CiotVeiculosDto, CiotVeiculos>()
                .ForMember(x => x.Selecionar, y => y.Ignore())
                .ReverseMap();


            //TABELAS PARA DTO
            CreateMap<CiotVeiculos, CiotVeiculosDto>()
                .ForMember(x => x.NomeUsuario, y => y.Ignore())
                .ForMember(x => x.NomeUsuarioAtualizou, y => y.Ignore())
                .ForMember(x => x.DescricaoVeiculo, y => y.Ignore())
                .ForMember(x => x.DescricaoAnttRntrcVeiculo, y => y.Ignore())
                .ForMember(x => x.DescricaoPlacaVeiculo, y => y.Ignore())
                .ForMember(x => x.NumeroEixos, y => y.Ignore())
                .ReverseMap();
        }
    }
}
