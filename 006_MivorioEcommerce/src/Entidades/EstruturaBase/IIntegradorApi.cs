/*
 * Groups one operations object per store area behind a single contract: categories, brands,
 * grades, products, SEO, groups, banks, orders, HTML code, clients, order history, order status,
 * shipping and payment methods. A caller picks an area through its property and calls that
 * object's methods. Every property is settable, so an implementation is assembled by assigning
 * these objects before use.
 */
using Mivorio.Ecommerce.Entidades;
using Mivorio.Ecommerce.Enumeradores;

namespace Mivorio.Ecommerce.Entidades.EstruturaBase
{
	public interface IIntegradorApi
	{
		IOperacoesCategoria OperacoesCategoria { get; set; }

		IOperacoesMarca OperacoesMarca { get; set; }

		IOperacoesGrade OperacoesGrade { get; set; }

		IOperacoesProduto OperacoesProduto { get; set; }

		IOperacoesSeo OperacoesSEO { get; set; }

		IOperacoesGrupo OperacoesGrupo { get; set; }

		IOperacoesBanco OperacoesBanco { get; set; }

		IOperacoesPedido OperacoesPedido { get; set; }

		IOperacoesCodigoHtml OperacoesCodigoHtml { get; set; }

		IOperacoesCliente OperacoesCliente { get; set; }

		IOperacoesHistoricoPedido OperacoesHistoricoPedido { get; set; }

		IOperacoesSituacaoPedido OperacoesSituacaoPedido { get; set; }

		IOperacoesFormaEnvio OperacoesFormaEnvio { get; set; }

		IOperacoesFormaPagamento OperacoesFormaPagamento { get; set; }
	}
}
