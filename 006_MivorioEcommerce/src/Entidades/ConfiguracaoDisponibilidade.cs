/*
 * Pairs two flags, Ativo and Disponivel; FormaPagamentoEcommerce holds one as its Configuracao.
 */
namespace Mivorio.Ecommerce.Entidades
{
	public class ConfiguracaoDisponibilidade
	{
		public bool Ativo { get; set; }

		public bool Disponivel { get; set; }
	}
}
