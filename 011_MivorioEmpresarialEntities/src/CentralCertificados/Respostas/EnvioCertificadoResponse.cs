/*
 * Reads the upload reply: a success flag, the messages and an untyped dados payload.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Entities.CentralCertificados.Respostas
{
	public class EnvioCertificadoResponse
	{
		[JsonProperty("sucesso")]
		public bool Sucesso { get; set; }
		/// <summary>
		/// Declared as object, so Newtonsoft.Json hands back JObject or JArray values for JSON
		/// objects or arrays.
		/// </summary>
		[JsonProperty("dados")]
		public object Dados { get; set; }
		[JsonProperty("mensagens")]
		public List<string> Mensagens { get; set; } = new List<string>();
	}
}
