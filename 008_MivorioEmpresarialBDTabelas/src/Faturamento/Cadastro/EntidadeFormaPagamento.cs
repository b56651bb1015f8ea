/*
 * Maps TBL_ENTIDADES_FORMA_PAGAMENTO_AUTORIZADAS, where each row ties an entity code to a
 * payment-form code and item, with a required bool and an optional linked payment-form code.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento.Cadastro
{
    [Table("TBL_ENTIDADES_FORMA_PAGAMENTO_AUTORIZADAS")]
    public class EntidadeFormaPagamento : TabelaBase
    {
        #region Propriedades

        /// <summary>
        /// CD_ID has no SkipOnInsert, so the caller must set Codigo before inserting; left unset,
        /// it goes in as 0.
        /// </summary>
        [Column("CD_ID", IsPrimaryKey = true), NotNull]
        public int Codigo { get; set; }

        [Column("CD_ENTIDADE"), NotNull]
        public int CodigoEntidade { get; set; }

        [Column("CD_FORMA_PAGAMENTO"), NotNull]
        public int CodigoFormaPagamento { get; set; }

        [Column("CD_ITEM"), NotNull]
        public int CodigoItem { get; set; }

        [Column("X_VENDEDOR"), NotNull]
        public bool Vendedor { get; set; }

        [Column("CD_FORMA_PAGAMENTO_VINCULADA")]
        public int? CodigoFormaPagamentoVinculada { get; set; }
        #endregion
    }
}
