/*
 * Maps TBL_MATERIAIS_MARCA rows, deriving from TabelaBase. Each row holds a code, description and
 * note, an active flag, two maximum discount percentages and several e-commerce fields.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
	[Table(Name = "TBL_MATERIAIS_MARCA")]
	public class MaterialMarca: TabelaBase
	{
		/// <summary>
		/// CD_MARCA is the key but not an identity, so the caller must set it before an insert, and
		/// linq2db writes it as given; an unset value goes in as 0.
		/// </summary>
		[Column(Name = "CD_MARCA", IsPrimaryKey = true)] public int Codigo { get; set; }
		[Column(Name = "DS_MARCA")] public string Descricao { get; set; }
		[Column(Name = "DS_OBS")] public string Observacao { get; set; }
		[Column(Name = "X_EXIBIR_OBSERVACAO_RENASEM")] public bool BoolExibirObservacaoRenasem { get; set; }
		[Column(Name = "X_ATIVO")] public bool BoolAtivo { get; set; }
		[Column(Name = "PR_MAXIMO_DESCONTO_AVISTA")] public decimal PrMaximoDescontoAvista { get; set; }
		[Column(Name = "PR_MAXIMO_DESCONTO_APRAZO")] public decimal PrMaximoDescontoAprazo { get; set; }
		[Column(Name = "CD_MARCA_ID_EZ_COMMERCE")] public int? CodigoMarcaIdEzCommerce { get; set; }
		[Column(Name = "CD_MARCA_ECOMMERCE")] public int? CodigoMarcaEcommerce { get; set; }
		[Column(Name = "DS_URL_IMAGEM")] public string DescricaoUrlImagem { get; set; }
		[Column(Name = "DS_URL_ECOMMERCE")] public string DescricaoUrlEcommerce { get; set; }
		[Column(Name = "DS_DESCRICAO_ECOMMERCE")] public string DescricaoDescricaoEcommerce { get; set; }
		/// <summary>
		/// This is the only nullable flag, so it can hold NULL, while X_ATIVO always writes true or
		/// false.
		/// </summary>
		[Column(Name = "X_INTEGRAR_ECOMMERCE")] public bool? BoolIntegrarEcommerce { get; set; }
	}
}
