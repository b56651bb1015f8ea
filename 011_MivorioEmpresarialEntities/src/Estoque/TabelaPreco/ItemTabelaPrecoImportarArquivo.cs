/*
 * Holds one imported price-table line, material and unit price, on ValidacaoPropriedadeBase;
 * ItemInseridoTabelaPreco is marked with IgnorePropertyAttribute.
 */
using Mivorio.Empresarial.Utilitarios;

namespace Mivorio.Empresarial.Entities.Estoque.TabelaPreco
{
    public class ItemTabelaPrecoImportarArquivo : ValidacaoPropriedadeBase
    {        
        public int CodigoMaterial { get; set; }     
        public decimal ValorUnitario { get; set; }  
        [IgnorePropertyAttribute]
        public bool ItemInseridoTabelaPreco { get; set; }
    }
}
