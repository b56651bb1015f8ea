/*
 * Maps SEL_ENTIDADES_TABELA_PRECOS through LINQ to SQL, linking a price table to an entity within
 * a company and branch; with no key declared, rows are query-only.
 */
using System.Data.Linq.Mapping;
 
namespace Mivorio.Empresarial.Entities.Estoque.TabelaPreco
{
    [Table(Name = "SEL_ENTIDADES_TABELA_PRECOS")]
    public class DadosEntidadesTabelaPreco
    {    
        [Column(Name = "CD_TABELA_PRECO")]
        public int CodigoTabelaPreco { get; set; }

        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }
    }
}
