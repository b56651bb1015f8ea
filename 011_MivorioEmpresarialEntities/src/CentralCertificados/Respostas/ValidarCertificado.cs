/*
 * Reads the certificate validation reply, whose dados carry the expiry date, the inscricaoFederal
 * string and the serial.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Mivorio.Empresarial.Entities.CentralCertificados.Respostas
{
	public class ValidarCertificadoDados
	{
		/// <summary>
		/// The JSON key dataDeVencimento feeds DataVencimento; because the property is not
		/// nullable, an absent key leaves DateTime.MinValue.
		/// </summary>
		[JsonProperty("dataDeVencimento")]
		public DateTime DataVencimento { get; set; }
		[JsonProperty("inscricaoFederal")]
		public string InscricaoFederal { get; set; }
		[JsonProperty("serial")]
		public string Serial { get; set; }
	}

	public class ValidarCertificadoResponse
	{
		[JsonProperty("dados")]
		public ValidarCertificadoDados Dados { get; set; }
		[JsonProperty("sucesso")]
		public bool Sucesso { get; set; }
		[JsonProperty("mensagens")]
		public List<string> Mensagens { get; set; } = new List<string>();
	}
}
