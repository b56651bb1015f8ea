/*
 * Registers AutoMapper maps between CiotContratantesDto and CiotContratantes. Toward the table,
 * Selecionar, which the DTO lacks, is ignored so the configuration check does not report it as
 * unmapped. Toward the DTO, the contractor's description, the CPF/CNPJ and both user names are
 * ignored, so this map leaves them unset.
 */
using AutoMapper;
using Mivorio.Empresarial.BD.Tabelas.CIOT;
using Mivorio.Empresarial.Negocios.CIOT.Dtos;

namespace Mivorio.Empresarial.Negocios.CIOT.Mapper
{
    public class CiotContratantesMap : Profile
    {
        public CiotContratantesMap()
        {
            //DTO PARA TABELAS
            CreateMap<CiotContratantesDto, CiotContratantes>()
                .ForMember(x => x.Selecionar, y => y.Ignore())
                .ReverseMap();


            //TABELAS PARA DTO
            CreateMap<CiotContratantes, CiotContratantesDto>()
                .ForMember(x => x.DescricaoContratante, y => y.Ignore())
                .ForMember(x => x.CpfCnpjContratante, y => y.Ignore())
                .ForMember(x => x.NomeUsuario, y => y.Ignore())
                .ForMember(x => x.NomeUsuarioAtualizou, y => y.Ignore())
                .ReverseMap();
        }
    }
}
