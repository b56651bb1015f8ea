/*
 * Serialized to JSON as PF or PJ through StringEnumConverter and the EnumMember values, not as 0
 * or 1.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace Mivorio.Ecommerce.Integradores.LojaIntegrada.Enumeradores
{
	[DataContract]
	[JsonConverter(typeof(StringEnumConverter))]
	public enum TipoPessoaLojaIntegrada
	{
		[EnumMember(Value = "PF")]
		Fisica,

		[EnumMember(Value = "PJ")]
		Juridica
	}
}
