/*
 * Sets up an AutoMapper profile between MaterialNbsDto and MaterialNbs that renames the user code
 * member.
 */
using AutoMapper;
using Mivorio.Empresarial.BD.Tabelas.Estoque.Cadastros;
using Mivorio.Empresarial.Negocios.Dtos;

namespace Mivorio.Empresarial.Negocios.Mappers;

public class MaterialNbsMap : Profile
{
    public MaterialNbsMap()
    {
        // Selecionar is never filled on the entity by this map.
        CreateMap<MaterialNbsDto, MaterialNbs>()
            .ForMember(x => x.CodigoUsuario, y => y.MapFrom(z => z.CodigoUsuarioCadastro))
            .ForMember(x => x.Selecionar, y => y.Ignore())
            .ReverseMap()
            .ForMember(x => x.CodigoUsuarioCadastro, y => y.MapFrom(z => z.CodigoUsuario));
    }
}
