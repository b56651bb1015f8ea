/*
 * StringEnumConverter reads EnumMember, so the JSON carries m or f, not 0 or 1.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Enumeradores
{
	[DataContract]
	[JsonConverter(typeof(StringEnumConverter))]
	public enum TipoSexoLojaIntegrada
	{
		[EnumMember(Value = "m")]
		Masculino,

		[EnumMember(Value = "f")]
		Feminino
	}
}
