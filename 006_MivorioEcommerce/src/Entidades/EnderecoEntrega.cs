/*
 * Extends Endereco with document numbers, RazaoSocial and a TipoPessoa of Fisica or Juridica for
 * the delivery address.
 */
using Mivorio.Ecommerce.Enumeradores;

namespace Mivorio.Ecommerce.Entidades
{
	public class EnderecoEntrega : Endereco
	{
		public string NumeroCNPJ { get; set; }

		public string NumeroCPF { get; set; }

		public string NumeroInscricaoEstadual { get; set; }

		public string RazaoSocial { get; set; }

		public string RG { get; set; }

		public TipoPessoa TipoPessoa { get; set; }
	}
}
