/*
 * Sets up an AutoMapper profile that maps MaterialNbsEstadoDto and MaterialNbsEstado both ways,
 * pairing the differently named NBS code and number members.
 */
using AutoMapper;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros;
using Mivorio.Empresarial.Negocios.Dtos;

namespace Mivorio.Empresarial.Negocios.Mappers;

public class MaterialNbsEstadoMap : Profile
{
    public MaterialNbsEstadoMap()
    {
        // In the reverse direction, the DTO's description, company, branch and state fields are
        // ignored, so this map leaves them at their defaults.
        CreateMap<MaterialNbsEstadoDto, MaterialNbsEstado>()
            .ForMember(x => x.CodigoNbs, y => y.MapFrom(z => z.CodigoMaterialNbs))
            .ForMember(x => x.NumeroNbs, y => y.MapFrom(z => z.NumeroMaterialNbs))
            .ReverseMap()
            .ForMember(x => x.CodigoMaterialNbs, y => y.MapFrom(z => z.CodigoNbs))
            .ForMember(x => x.NumeroMaterialNbs, y => y.MapFrom(z => z.NumeroNbs))
            .ForMember(x => x.DescricaoMaterialNbs, y => y.Ignore())
            .ForMember(x => x.NomeEmpresa, y => y.Ignore())
            .ForMember(x => x.NomeFilial, y => y.Ignore())
            .ForMember(x => x.CodigoEstado, y => y.Ignore())
            .ForMember(x => x.NomeEstado, y => y.Ignore());
    }
}
