/*
 * Reads the login reply: a success flag, the messages, and dados holding the token.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Entities.CentralCertificados.Respostas
{
	public class LoginResponse
	{
		[JsonProperty("sucesso")]
		public bool Sucesso { get; set; }
		[JsonProperty("dados")]
		public LoginDados Dados { get; set; }
		[JsonProperty("mensagens")]
		public List<string> Mensagens { get; set; } = new List<string>();
	}

	public class LoginDados
	{
		[JsonProperty("acessToken")]
		public string AcessToken { get; set; }
		/// <summary>
		/// A date, not a duration; if the key is absent it stays DateTime.MinValue.
		/// </summary>
		[JsonProperty("expiresIn")]
		public DateTime ExpiresIn { get; set; }
	}
}
