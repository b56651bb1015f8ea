/*
 * AutoMapper profile that expands one flat integration record into a Receituario with its
 * Endereco, Georreferenciamento and Diagnosticos children. The Receituario map hands the whole
 * source record to the Endereco and Georreferenciamento members, so AutoMapper fills them through
 * the other maps registered here. Diagnosticos receives a one-element list, so each record yields
 * exactly one diagnostic entry. Missing nullable codes become 0 or an empty string, and nullable
 * numbers become strings only when they hold a value.
 */
using AutoMapper;
using nMivorio.Tools;
using nMivorio.Utils;
using Mivorio.Empresarial.Dominio.Entidades.Cidasc;
using Mivorio.Empresarial.Repositorio.Classes;
using Mivorio.Empresarial.Utilitarios.Enums.Integracoes;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Negocios.Integracoes.Siga.Mappers
{
	public class ReceituarioIntegracaoMap : Profile
	{
		/// <summary>
		/// Registers all four maps; the Receituario map relies on the three child maps to convert
		/// the same source record into its nested members.
		/// </summary>
		public ReceituarioIntegracaoMap()
		{
			CriarMapeamentoReceituario();
			CriarMapeamentoEndereco();
			CriarMapeamentoGeorreferenciamento();
			CriarMapeamentoDiagnosticos();
		}

		private void CriarMapeamentoReceituario()
		{
			// Null Registro and CodigoMaterial become 0, and a null NumeroArt becomes "". ArtTrt
			// is cast straight to the enum, so its numeric value must match a defined member to
			// carry a name. CodigoCliente is ignored, so it keeps whatever value the destination
			// already has. CodigoCulturaSiga is copied unchanged here but converted again in the
			// diagnostic map.
			CreateMap<ObterReceituarioIntegracao, Receituario>()
				.ForMember(x => x.Registro, y => { y.MapFrom(z => z.NumeroRegistroCidasc ?? 0); })
				.ForMember(x => x.CreaSC, y => { y.MapFrom(z => z.CreaResponsavelTecnico); })
				.ForMember(x => x.CpfResponsavelTecnicoFormatado, y => { y.MapFrom(z => z.DocumentoResponsavelTecnico); })
				.ForMember(x => x.ResponsavelTecnico, y => { y.MapFrom(z => z.NomeResponsavelTecnico); })
				.ForMember(x => x.TipoDocumentoResponsabilidadeTecnica, y => { y.MapFrom(z => (ETipoDocumentoResponsabilidadeTecnica)z.ArtTrt); })
				.ForMember(x => x.DocumentoResponsabilidadeTecnica, y => { y.MapFrom(z => z.NumeroArt ?? ""); })
				.ForMember(x => x.CodigoMaterial, y => { y.MapFrom(z => z.CodigoMaterial ?? 0); })
				.ForMember(x => x.Propriedade, y => { y.MapFrom(z => z.PropriedadeCidasc); })
				.ForMember(x => x.CodigoMunicipioIbgeProdutor, y => { y.MapFrom(z => z.CodigoMunicipioIbge.ToString()); })
				.ForMember(x => x.LatitudeProdutor, y => { y.MapFrom(z => z.LatitudeProdutor); })
				.ForMember(x => x.LongitudeProdutor, y => { y.MapFrom(z => z.LongitudeProdutor); })
				.ForMember(x => x.CodigoNomeComumEspecieVegetal, y => { y.MapFrom(z => z.CodigoCulturaSiga); })
				.ForMember(x => x.OrigemLancamento, y => { y.MapFrom(z => z.Origem.GetEnumDescription()); })
				.ForMember(x => x.Endereco, y => { y.MapFrom(z => z); })
				.ForMember(x => x.Georreferenciamento, y => { y.MapFrom(z => z); })
				.ForMember(x => x.Diagnosticos, y => { y.MapFrom(z => new List<ObterReceituarioIntegracao> { z }); })
				.ForMember(x => x.CodigoCliente, y => y.Ignore());
		}

		private void CriarMapeamentoEndereco()
		{	
			// Localidade and TipoLogradouro fall back to 0 when their codes are missing.
			// NumeroLogradouro is tested with HasValue because an empty nullable's ToString gives
			// "" rather than null. For example, 125 becomes "125" and a missing number stays null.
			CreateMap<ObterReceituarioIntegracao, Endereco>()
				.ForMember(x => x.Localidade, y => { y.MapFrom(z => z.CodigoLocalidadeCidasc ?? 0); })
				.ForMember(x => x.TipoLogradouro, y => { y.MapFrom(z => z.CodigoTipoLogradouroCidasc ?? 0); })
				.ForMember(x => x.NumeroLogradouro, y => { y.MapFrom(z => z.NumeroEnderecoProdutor.HasValue ? z.NumeroEnderecoProdutor.ToString() : null); })
				.ForMember(x => x.ComplementoLogradouro, y => { y.MapFrom(z => z.ComplementoEnderecoProdutor); })
				.ForMember(x => x.CepLogradouro, y => { y.MapFrom(z => z.CepProdutor); })
				.ForMember(x => x.Logradouro, y => { y.MapFrom(z => z.LogradouroProdutor); })
				.ForMember(x => x.Bairro, y => { y.MapFrom(z => z.BairroProdutor); })
				.ForMember(x => x.Latitude, y => { y.MapFrom(z => z.LatitudeProdutor); })
				.ForMember(x => x.Longitude, y => { y.MapFrom(z => z.LongitudeProdutor); });
		}

		private void CriarMapeamentoGeorreferenciamento()
		{	
			// Each coordinate is turned into a string only when present, which keeps absent
			// readings as null rather than "". For example, a LatitudeProdutor of -27.5 becomes
			// "-27.5".
			CreateMap<ObterReceituarioIntegracao, Georreferenciamento>()
				.ForMember(x => x.Latitude, y => { y.MapFrom(z => z.LatitudeProdutor.HasValue ? z.LatitudeProdutor.ToString() : null); })
				.ForMember(x => x.Longitude, y => { y.MapFrom(z => z.LongitudeProdutor.HasValue ? z.LongitudeProdutor.ToString() : null); })
				.ForMember(x => x.Altitude, y => { y.MapFrom(z => z.AltitudeProdutor.HasValue ? z.AltitudeProdutor.ToString() : null); })
				.ForMember(x => x.CodigoLeituraGps, y => { y.MapFrom(z => z.CodigoLeituraGpsProdutor.HasValue ? z.CodigoLeituraGpsProdutor.ToString() : null); });
		}

		private void CriarMapeamentoDiagnosticos()
		{
			// Quantidade falls back to 0 and is then cast from double to decimal, so 2.5 becomes
			// 2.5m. Equipamento fills both Precaucao and Epi. CodigoCultura is null unless ToInt
			// yields a positive number, so "12" maps to 12 while "0" maps to null.
			CreateMap<ObterReceituarioIntegracao, Diagnosticos>()
				.ForMember(x => x.Agrotoxico, y => { y.MapFrom(z => z.CodigoAgrotoxicoCidasc ?? 0); })
				.ForMember(x => x.NumeroRegistroMapaIbama, y => { y.MapFrom(z => z.NumeroRegistroMapaIbama.ToLongNew()); })
				.ForMember(x => x.Praga, y => { y.MapFrom(z => z.CodigoDiagnosticoSiga); })
				.ForMember(x => x.UnidadeMedidaAdquirida, y => { y.MapFrom(z => z.CodigoUnidadeAgrotoxico ?? 0); })
				.ForMember(x => x.UnidadeMedidaArea, y => { y.MapFrom(z => z.CodigoAreaTratarSiga); })
				.ForMember(x => x.UnidadeMedidaDosagem, y => { y.MapFrom(z => z.CodigoDosagem ?? 0); })
				.ForMember(x => x.QuantidadeAdquirida, y => { y.MapFrom(z => (decimal)(z.Quantidade ?? 0d)); })
				.ForMember(x => x.NumeroQuantidadeConsumida, y => { y.MapFrom(z => z.NumeroQuantidadeConsumida); })
				.ForMember(x => x.Area, y => { y.MapFrom(z => z.AreaTratar); })
				.ForMember(x => x.Dosagem, y => { y.MapFrom(z => z.NumeroDosagemProduto); })
				.ForMember(x => x.Intervalo, y => { y.MapFrom(z => z.Carencia); })
				.ForMember(x => x.ModalidadeEpoca, y => { y.MapFrom(z => z.EpocaAplicar); })
				.ForMember(x => x.Precaucao, y => { y.MapFrom(z => z.Equipamento); })
				.ForMember(x => x.Epi, y => { y.MapFrom(z => z.Equipamento); })
				.ForMember(x => x.Orientacao, y => { y.MapFrom(z => z.OrientacoesManejo); })
				.ForMember(x => x.Outros, y => { y.MapFrom(z => z.Observacoes); })
				.ForMember(x => x.CodigoCultura, y => { y.MapFrom(z => z.CodigoCulturaSiga.ToInt() > 0 ? (int?)z.CodigoCulturaSiga.ToInt() : null); });
		}
	}
}
