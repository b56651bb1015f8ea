/*
 * Maps TBL_FINANCEIRO_FORMAS_PAGAMENTO_BANDEIRAS through LinqToDB, and inserts must supply Codigo
 * because SkipOnInsert is not set.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Finaceiro
{
    [Table(Name = "TBL_FINANCEIRO_FORMAS_PAGAMENTO_BANDEIRAS")]
    public class FormaPagamentoBandeira
    {
        [Column(Name = "CD_BANDEIRA", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "DS_BANDEIRA")]
        public string DescricaoBandeira { get; set; }
    }
}
