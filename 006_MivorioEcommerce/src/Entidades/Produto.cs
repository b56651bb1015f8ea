/*
 * Product record with identity codes, brand, category and grade links, descriptions, images,
 * dimensions and state flags. TipoProduto together with CodigoPai and CodigosFilhos relates a
 * product to others of the Pai and Filho kinds. None of the list properties has an initializer, so
 * each is null on a new instance until assigned.
 */
using System;
using System.Collections.Generic;

namespace Mivorio.Ecommerce.Entidades
{
	public class Produto
	{
		/// <summary>
		/// Altura, Largura and Profundidade are int, while Peso is decimal?, so the dimensions hold
		/// whole numbers only.
		/// </summary>
		public int Altura { get; set; }

		public string Apelido { get; set; }

		public bool Ativo { get; set; }

		public bool Bloqueado { get; set; }

		public string Caminho { get; set; }

		public long? Codigo { get; set; }

		/// <summary>
		/// Código de Bbarras do produto
		/// </summary>
		public string CodigoBarras { get; set; }

		/// <summary>
		/// Código do produto
		/// </summary>
		public long? CodigoExterno { get; set; }

		/// <summary>
		/// An int? code, while CodigoExternoMarca is kept as a string.
		/// </summary>
		public int? CodigoMarca { get; set; }

		public List<int> CodigoGrades { get; set; }

		public string CodigoExternoMarca { get; set; }

		public int? CodigoMPN { get; set; }

		public int? CodigoPai { get; set; }

		public int? CodigoSEO { get; set; }

		public List<int> CodigosCategorias { get; set; }

		public List<int> CodigosFilhos { get; set; }

		public DateTime DataCriacao { get; set; }

		public DateTime DataModificacao { get; set; }

		public string DescricaoCompleta { get; set; }

		public bool Destaque { get; set; }

		/// <summary>
		/// A single string, held apart from the Imagens list.
		/// </summary>
		public string ImagemPrincipal { get; set; }

		public List<string> Imagens { get; set; }

		public int Largura { get; set; }

		public string LocalizacaoEstoque { get; set; }

		public string Nome { get; set; }

		public int? NumeroNCM { get; set; }

		public decimal? Peso { get; set; }

		public int Profundidade { get; set; }

		public bool Removido { get; set; }

		public Enumeradores.TipoProduto TipoProduto { get; set; }

		public string Url { get; set; }

		public string UrlYoutube { get; set; }

		public bool Usado { get; set; }

		public List<string> VariacaoProduto { get; set; }
	}
}
