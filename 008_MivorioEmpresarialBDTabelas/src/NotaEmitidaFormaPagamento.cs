/*
 * Maps TBL_NOTAS_EMITIDAS_FORMAS_PAGAMENTO rows for LinqToDB, where each row is one payment entry
 * tied to a posting through CD_LANCAMENTO.
 */
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_NOTAS_EMITIDAS_FORMAS_PAGAMENTO")]
    public class NotaEmitidaFormaPagamento : TabelaBase
    {
        /// <summary>
        /// CD_PAGAMENTO is a key that is not skipped on insert, so the caller must set Codigo
        /// before inserting. A repeated value is rejected by the database's key constraint.
        /// </summary>
        [Column(Name = "CD_PAGAMENTO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }

        /// <summary>
        /// The column is typed as the enum, so LinqToDB converts between the stored value and
        /// Enumeradores.TipoPagamento on every read and write.
        /// </summary>
        [Column(Name = "NR_TIPO_PAGAMENTO")]
        public Enumeradores.TipoPagamento TipoPagamento { get; set; }

        [Column(Name = "CD_FORMA_PAGAMENTO")]
        public int CodigoFormaPagamento { get; set; }

        [Column(Name = "CD_CARTEIRA")]
        public int? CodigoCarteira { get; set; }

        [Column(Name = "DS_INTERVALO_VENCIMENTO")]
        public string IntervaloVencimento { get; set; }

        [Column(Name = "VL_VALOR")]
        public decimal Valor { get; set; }

        [Column(Name = "DS_ID_TRANSACAO_PAGAMENTO")]
        public string IdTransacaoPagamento { get; set; }

    }
}
