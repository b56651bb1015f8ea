/*
 * Registers AutoMapper maps between CiotDto and the Ciot table type, and ReverseMap declares each
 * direction twice. Toward the table, Selecionar, which the DTO lacks, is ignored so the
 * configuration check does not report it as unmapped. Toward the DTO, the user names, the RAIS
 * municipality codes and the three CNPJ/CPF texts are ignored, so this map leaves them unset.
 */
using AutoMapper;
using Mivorio.Empresarial.BD.Tabelas.CIOT;
using Mivorio.Empresarial.Negocios.CIOT.Dtos;

namespace Mivorio.Empresarial.Negocios.CIOT.Mapper
{
    public class CiotMap : Profile
    {
        public CiotMap()
        {
            //DTO PARA TABELAS
            CreateMap<CiotDto, Ciot>()
                .ForMember(x => x.Selecionar, y => y.Ignore())
                .ReverseMap();


            //TABELAS PARA DTO
            CreateMap<Ciot, CiotDto>()
                .ForMember(x => x.NomeUsuario, y => y.Ignore())
                .ForMember(x => x.NomeUsuarioAtualizou, y => y.Ignore())
                .ForMember(x => x.CodigoRaisMunicipioDestino, y => y.Ignore())
                .ForMember(x => x.CodigoRaisMunicipioOrigem, y => y.Ignore())
                .ForMember(x => x.DescricaoCnpjCpfContratado, y => y.Ignore())
                .ForMember(x => x.DescricaoCnpjCpfContratante, y => y.Ignore())
                .ForMember(x => x.DescricaoCnpjCpfDestinatario, y => y.Ignore())
                .ReverseMap();
        }
    }
}
