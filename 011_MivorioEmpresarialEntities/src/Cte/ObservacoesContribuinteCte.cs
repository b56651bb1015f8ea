/*
 * Maps one row of its table through LINQ to SQL Table and Column attributes: a CD_ID key, a label
 * in DS_CAMPO and its text in DS_DESCRICAO, with CodigoConhecimentoFrete held as a plain int and
 * no association declared.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Cte
{
    [Table(Name = "TBL_TRANSPORTES_CONHECIMENTO_FRETE_OBSERVACOES_CONTRIBUINTE")]
    public class ObservacoesContribuinteCte
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_CONHECIMENTO_FRETE_ID")]
        public int CodigoConhecimentoFrete { get; set; }

        [Column(Name = "DS_CAMPO")]
        public string DescricaoCampo { get; set; }

        [Column(Name = "DS_DESCRICAO")]
        public string Descricao { get; set; }
    }
}
