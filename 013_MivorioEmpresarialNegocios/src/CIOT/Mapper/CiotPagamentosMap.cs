/*
 * Registers AutoMapper maps between CiotPagamentosDto and CiotPagamentos in both directions.
 * Toward the table it ignores Selecionar. Toward the DTO it ignores both user names, the credited
 * party's CNPJ/CPF and the payment-type text, so only NumeroTipoPagamento carries the type after
 * mapping.
 */
using AutoMapper;
using Mivorio.Empresarial.BD.Tabelas.CIOT;
using Mivorio.Empresarial.Negocios.CIOT.Dtos;

namespace Mivorio.Empresarial.Negocios.CIOT.Mapper
{
    public class CiotPagamentosMap : Profile
    {
        public CiotPagamentosMap()
        {
            //DTO PARA TABELAS
            CreateMap<CiotPagamentosDto, CiotPagamentos>()
                .ForMember(x => x.Selecionar, y => y.Ignore())
                .ReverseMap();


            //TABELAS PARA DTO
            CreateMap<CiotPagamentos, CiotPagamentosDto>()
                .ForMember(x => x.NomeUsuario, y => y.Ignore())
                .ForMember(x => x.NomeUsuarioAtualizou, y => y.Ignore())
                .ForMember(x => x.CnpjCpfCreditado, y => y.Ignore())
                .ForMember(x => x.DescricaoTipoPagamento, y => y.Ignore())
                .ReverseMap();
        }
    }
}
