/*
 * Image type in the store's JSON: StringEnumConverter writes the EnumMember value, image/jpeg or
 * image/png, not a number.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Enumeradores
{
	[DataContract]
	[JsonConverter(typeof(StringEnumConverter))]
	public enum TipoImagemLojaIntegrada
	{
		[EnumMember(Value = "image/jpeg")]
		JPEG,

		[EnumMember(Value = "image/png")]
		PNG
	}
}
