/*
 * Product type in the store's JSON: Pai as atributo, Filho as atributo_opcao and Normal as normal,
 * via StringEnumConverter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Enumeradores
{
	[DataContract]
	[JsonConverter(typeof(StringEnumConverter))]
	public enum TipoProdutoLojaIntegrada
	{
		[EnumMember(Value = "atributo")]
		Pai,

		[EnumMember(Value = "atributo_opcao")]
		Filho,

		[EnumMember(Value = "normal")]
		Normal
	}
}
