using LinqToDB.Mapping;
using System;

namespace Mivorio.Empresarial.BD.Tabelas
{
    /// <summary>
    /// The primary key is the entry code together with the instalment number, since an invoice can have several instalments.
    /// </summary>
    [Table(Name = "TBL_COMPRAS_NOTAFISCAL_ENTRADA_PARCELAS")]
    public class NotaCompraParcela : TabelaBase
    {
        [Column(Name = "CD_ENTRADA", IsPrimaryKey = true, PrimaryKeyOrder = 0)]
        public Int32 Codigo { get; set; }

        [Column(Name = "NR_PARCELA", IsPrimaryKey = true, PrimaryKeyOrder = 1)]
        public Int32 NumeroParcela { get; set; }

        [Column(Name = "DT_VENCIMENTO")]
        public DateTime DataVencimento { get; set; }

        [Column(Name = "VL_PARCELA")]
        public Decimal ValorParcela { get; set; }
        /// <summary>
        /// CD_ID Identificador da Parcela no ERP.
        /// </summary>
        [Column(Name = "CD_ID", IsIdentity = true)]
        public Int32 CodigoId { get; set; }

        [Column(Name = "VL_PARCELA_MOEDA")]
        public Decimal ValorParcelaMoeda { get; set; }

        /// <summary>
        /// Nullable, so an instalment whose slip was never accepted has no date here.
        /// </summary>
        [Column(Name = "DT_ACEITE_BOLETO")]
        public DateTime? DataAceiteBoleto { get; set; }

        [Column(Name = "DS_CODIGO_BARRA")]
        public String DescricaoCodigoBarra { get; set; }

        [Column(Name = "DS_LINHA_DIGITAVEL")]
        public String DescricaoLinhaDigitavel { get; set; }
    }
}
