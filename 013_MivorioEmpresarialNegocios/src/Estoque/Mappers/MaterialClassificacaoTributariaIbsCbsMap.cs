/*
 * Defines an AutoMapper profile that maps a material's IBS/CBS tax classification between its DTO
 * and its table entity, in both directions. The DTO's Id-prefixed keys map onto the entity's
 * Codigo-prefixed columns, and the reverse map sends them back.
 */
using AutoMapper;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros;
using Mivorio.Empresarial.Negocios.Dtos;

namespace Mivorio.Empresarial.Negocios.Estoque.Mappers
{
    public class MaterialClassificacaoTributariaIbsCbsMap : Profile
    {
        public MaterialClassificacaoTributariaIbsCbsMap()
        {
            CreateMap<MaterialClassificacaoTributariaIbsCbsDto, MaterialClassificacaoTributariaIbsCbs>()
                .ForMember(x => x.Codigo, y => y.MapFrom(z => z.Id))
                .ForMember(x => x.CodigoClassificacaoTributariaIbsCbs, y => y.MapFrom(z => z.IdClassificacaoTributariaIbsCbs))
                .ForMember(x => x.CodigoMaterial, y => y.MapFrom(z => z.IdMaterial))
                .ReverseMap()
                .ForMember(x => x.Id, y => y.MapFrom(z => z.Codigo))
                .ForMember(x => x.IdClassificacaoTributariaIbsCbs, y => y.MapFrom(z => z.CodigoClassificacaoTributariaIbsCbs))
                .ForMember(x => x.IdMaterial, y => y.MapFrom(z => z.CodigoMaterial))
                .ForMember(x => x.DescricaoClassificacaoTributariaIbsCbs, y => y.Ignore())
                .ForMember(x => x.CodigoCstClassificacaoTributariaIbsCbs, y => y.Ignore())
                .ForMember(x => x.CodigoClassificacaoTributariaIbsCbs, y => y.Ignore())
                .ForMember(x => x.DescricaoMaterial, y => y.Ignore())
                .ForMember(x => x.NumeroNcm, y => y.Ignore());
        }        
    }
}
