using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Finaceiro
{
    /// <summary>
    /// Day intervals for a payment method's instalments, one row per item.
    /// </summary>
    [Table(Name = "TBL_FINANCEIRO_FORMAS_PAGAMENTO_DIAS")]
    public class InvervaloFormaPagamento
    {
        /// <summary>
        /// Only this column is marked as key although a method can have several items; IsIdentity
        /// also keeps it out of inserts.
        /// </summary>
        [Column(Name = "CD_FORMA_PAGAMENTO", IsPrimaryKey = true, IsIdentity = true)]
        public int CodigoFormaPagamento { get; set; }

        [Column(Name = "CD_ITEM")]
        public int Item { get; set; }

        /// <summary>
        /// Day count for the instalment given by Item.
        /// </summary>
        [Column(Name = "NR_DIAS")]
        public int Dias { get; set; }
    }
}
