/*
 * Maps each row of TBL_NOTAS_FATURAMENTO_PARCELAS to an object through LinqToDB attributes: a
 * parcel number, due date, value and currency value, tied to payment and entry codes. CD_ID is the
 * primary key, and CodigoCarteira is the only nullable integer, so a NULL there reads as null.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_NOTAS_FATURAMENTO_PARCELAS")]
    public class NotaFiscalParcela : TabelaBase
    {
        #region PARA USO NO BANCO DE DADOS
        [Column("CD_ID" , IsPrimaryKey = true)]
        public Int32 Codigo { get; set; }

        [Column("CD_PAGAMENTO")]
        public Int32 CodigoPagamento { get; set; }

        [Column("CD_LANCAMENTO")]
        public Int32 CodigoLancamento { get; set; }

        [Column("NR_PARCELA")]
        public Int32 NumeroParcela { get; set; }

        [Column("DT_VENCIMENTO")]
        public DateTime DataVencimento { get; set; }

        [Column("VL_PARCELA")]
        public Decimal ValorParcela { get; set; }

        [Column("VL_PARCELA_MOEDA")]
        public Decimal ValorMoeda { get; set; }

        [Column("CD_CARTEIRA")]
        public Int32? CodigoCarteira { get; set; }

        [Column("DS_ID_TRANSACAO_PAGAMENTO_PARCELA")]
        public String IdTransacaoPagamento { get; set; }
        #endregion

    }
}
