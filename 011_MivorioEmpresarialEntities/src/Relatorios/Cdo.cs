/*
 * Describes a stock report in three blocks plus an adjusted balance, and maps a stored
 * opening-balance row with LINQ to SQL attributes. The three block classes and DadosEstoqueCdo
 * carry no attributes and no logic. Each SaldoEstoque and SaldoEstoqueAjustado therefore holds
 * only what the filling code assigns, and nothing here sums entries and exits. SaldoAnteriorCdo is
 * the only type tied to a table.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Relatorios
{
    public class DadosEstoqueCdo
    {
        /// <summary>
        /// The block references start null, so readers must check them unless the filling code sets
        /// all three.
        /// </summary>
        public DadosBloco1EstoqueCdo DadosBloco1 { get; set; }
        public DadosBloco2EstoqueCdo DadosBloco2 { get; set; }
        public DadosBloco3EstoqueCdo DadosBloco3 { get; set; }
        public decimal SaldoEstoqueAjustado { get; set; }
    }

    public class DadosBloco1EstoqueCdo 
    {
        public decimal SaldoEntradasMes { get; set; }
        public decimal SaldoEntradasImportados { get; set; }
        public decimal SaldoAnterior { get; set; }
        public decimal SaldoSaidasBeneficiado { get; set; }
        public decimal SaldoVendaCascaEstado { get; set; }
        public decimal SaldoVendaCascaInterestadual { get; set; }
        public decimal SaldoDevolucoesVendas { get; set; }
        public decimal SaldoEstoque { get; set; }
    }

    public class DadosBloco2EstoqueCdo 
    {
        public decimal SaldoEntradasMes { get; set; }
        public decimal SaldoAnterior { get; set; }
        public decimal SaldoTransferidoProprio { get; set; }
        public decimal SaldoDevolvido { get; set; }
        public decimal SaldoDiversosTransferencia { get; set; }
        public decimal SaldoEstoque { get; set; }
    }

    public class DadosBloco3EstoqueCdo 
    {
        public decimal SaldoAnterior { get; set; }
        public decimal SaldoProducao { get; set; }
        public decimal SaldoComprasEstado { get; set; }
        public decimal SaldoImportacoes { get; set; }
        public decimal SaldoDevolucaoVenda { get; set; }
        public decimal SaldoVendasEstaduais { get; set; }
        public decimal SaldoVendasInterestaduais { get; set; }
        public decimal SaldoEstoque { get; set; }
    }

    /// <summary>
    /// Each row holds prior balances for three rice stocks and a grain index, keyed by CD_SALDO and
    /// dated by DT_SALDO.
    /// </summary>
    [Table(Name = "TBL_CEREAIS_SALDO_ANTERIOR_CDO")]
    public class SaldoAnteriorCdo
    {
        [Column(Name = "CD_SALDO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "VL_SALDO_ARROZ_CASCA_PROPRIO")]
        public decimal ValorSaldoArrozCascaProprio { get; set; }

        [Column(Name = "VL_SALDO_ARROZ_CASCA_TERCEIRO")]
        public decimal ValorSaldoArrozCascaTerceiro { get; set; }

        [Column(Name = "VL_SALDO_ARROZ_BENEFICIADO")]
        public decimal ValorSaldoArrozBeneficiado { get; set; }

        [Column(Name = "VL_INDICE_GRAO")]
        public decimal ValorIndiceGrao { get; set; }

        /// <summary>
        /// This is a non-nullable DateTime, so LINQ to SQL cannot load a row whose DT_SALDO is
        /// NULL.
        /// </summary>
        [Column(Name = "DT_SALDO")]
        public System.DateTime Data { get; set; }
    }
}
