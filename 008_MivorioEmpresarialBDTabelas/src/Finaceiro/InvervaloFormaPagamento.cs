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
        /// Together with Item forms the key, since a method can have several items; it is
        /// supplied on inserts.
        /// </summary>
        [Column(Name = "CD_FORMA_PAGAMENTO", IsPrimaryKey = true, PrimaryKeyOrder = 0)]
        public int CodigoFormaPagamento { get; set; }

        [Column(Name = "CD_ITEM", IsPrimaryKey = true, PrimaryKeyOrder = 1)]
        public int Item { get; set; }

        /// <summary>
        /// Day count for the instalment given by Item.
        /// </summary>
        [Column(Name = "NR_DIAS")]
        public int Dias { get; set; }
    }
}
