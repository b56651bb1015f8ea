/*
 * Plain stock row holding cnpj and razaoSocial, a long product code with its description and unit
 * text, and a decimal stock quantity.
 */
namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.ExportacaoDados
{
    public class EstoqueDow
    {
        public string cnpj { get; set; }
        public string razaoSocial { get; set; }
        public long codigoProduto { get; set; }
        public string descricaoProduto { get; set; }
        public string descricaoUnidadeMedida { get; set; }
        public decimal quantidadeEstoque { get; set; }
    }
}
