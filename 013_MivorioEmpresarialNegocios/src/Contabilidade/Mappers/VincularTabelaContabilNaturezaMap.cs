/*
 * AutoMapper profile with two maps. Cme rows become NaturezaVinculoDto, with code, description and
 * St copied and every other member left at its default. TabelaContabil rows become
 * TabelaContabilVinculoDto, with the code and description copied across differing member names.
 */
using AutoMapper;
using Mivorio.Empresarial.BD.Tabelas.Contabilidade;
using Mivorio.Empresarial.Entities.Contabilidade;
using Mivorio.Empresarial.Negocios.Contabilidade.Dtos;
using Cme = Mivorio.Empresarial.BD.Tabelas.Contabilidade.Cme;

namespace Mivorio.Empresarial.Negocios.Contabilidade.Mappers
{
    public class VincularTabelaContabilNaturezaMap : Profile
    {
        public VincularTabelaContabilNaturezaMap()
        {
            // Source and destination names differ, so each copied member is wired by hand with
            // MapFrom.
            CreateMap<Cme, NaturezaVinculoDto>()
                .ForMember(x => x.CodigoNatureza, y =>
                {
                    y.MapFrom(z => z.CodigoCme);
                })
                .ForMember(x => x.DescricaoNatureza, y =>
                {
                    y.MapFrom(z => z.DescricaoCme);
                })
                .ForMember(x => x.St, y =>
                {
                    // St is filled from DescricaoSittributaria, the description field, not from a
                    // code.
                    y.MapFrom(z => z.DescricaoSittributaria);
                })
                .ForMember(x => x.Operacao, y =>
                {
                    // This and the following members are ignored explicitly, so AutoMapper
                    // configuration validation does not report them as unmapped; they keep their
                    // default values after mapping.
                    y.Ignore();
                })
                .ForMember(x => x.CfopDufContrib, y =>
                {
                    y.Ignore();
                })
                .ForMember(x => x.CfopFufContrib, y =>
                {
                    y.Ignore();
                })
                .ForMember(x => x.IcmsContribuinte, y =>
                {
                    y.Ignore();
                })
                .ForMember(x => x.CfopDufNaoContrib, y =>
                {
                    y.Ignore();
                })
                .ForMember(x => x.CfopFufNaoContrib, y =>
                {
                    y.Ignore();
                })
                .ForMember(x => x.CodigoTabelaVinculada, y =>
                {
                    y.Ignore();
                })
                .ForMember(x => x.IsAlterado, y =>
                {
                    y.Ignore();
                });

            // Codigo and Descricao do not match the DTO's member names by convention, so both are
            // mapped explicitly.
            CreateMap<TabelaContabil, TabelaContabilVinculoDto>()
                .ForMember(x => x.CodigoTabelaContabil, y =>
                {
                    y.MapFrom(z => z.Codigo);
                })
                .ForMember(x => x.DescricaoTabelaContabil, y =>
                {
                    y.MapFrom(z => z.Descricao);
                });
        }
    }
}
