/*
 * Error codes, numbered 0 to 23 in declaration order, with four aliases at the end.
 */
namespace Mivorio.Ecommerce
{
	public enum Erro
	{
		NaoDocumentado,
		FaltaChavesDaApi,
		CategoriaFilhoSemPaiIntegrado,
		ProdutoNaoIntegrado,
		FormaPagamentoNaoVinculada,
		NotaFiscalNaoIntegrada,
		RastreioNaoIntegrado,
		CancelamentoNaoIntegrado,
		EntregaNaoIntegrada,
		ErroInternoApiOuDadosErrados,
		FormaPagamentoInexistente,
		PedidoNaoIntegrado,
		NaoEncontrado,
		OutraExcecao,
		Interno,
		Nenhum,
		ErroNaoClassificado,
		FalhaInesperada,
		Sistema,
		SistemaMivorio,
		Ecommerce,
		NoBodyParaControllerDefinido,
		ParametrosIncorretos,
		PedidoComConfiguracaoErro,
		/// <summary>
		/// Each alias shares the value of an earlier member, so AtualizarRastreamento equals
		/// RastreioNaoIntegrado, and ToString on such a value may return either name.
		/// </summary>
		AtualizarRastreamento = RastreioNaoIntegrado,
		AtualizarCancelamento = CancelamentoNaoIntegrado,
		AtualizarEntrega = EntregaNaoIntegrada,
		InserirNotaFiscal = NotaFiscalNaoIntegrada
	}
}
