/*
 * Extends product operations with stock and price reads and writes, image upload and listing, and
 * filtered listing.
 */
using Mivorio.Ecommerce.Entidades;
using Mivorio.Ecommerce.Enumeradores;
using System.Collections.Generic;

namespace Mivorio.Ecommerce.Entidades.EstruturaBase
{
	public interface IOperacoesProduto : IOperacao<Produto>
	{
		Estoque AlterarEstoque(Estoque estoqueAlterar);

		Preco AlterarPreco(Preco precoAlterar);

		ImagemProduto CadastrarImagem(ImagemProduto imagemProduto);

		List<ImagemProduto> ListarImagens(int codigoProduto);

		/// <summary>
		/// tipoFiltro takes a TipoFiltro value, while dadoFiltro is passed as a string.
		/// </summary>
		List<Produto> ListarMultiplos(TipoFiltro tipoFiltro, string dadoFiltro);

		Estoque PesquisarEstoque(int codigoProduto);

		Preco PesquisarPreco(int codigoProduto);
	}
}
