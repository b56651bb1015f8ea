/*
 * Maps TMP_BALANCETE for LinqToDB. For each user and accounting account, a row holds the previous
 * balance, debits, credits, the resulting balance, the nature and the last posting date. The
 * columns match DadosTempBalanceteSaldoAnterior, except that this class has no DS_CONTA_CTB.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Contabilidade
{
    [Table(Name = "TMP_BALANCETE")]
    public class DadosTempBalancete
    {
        /// <summary>
        /// CD_ID is not marked as a key, so LinqToDB sees no primary key for this class.
        /// </summary>
        [Column(Name = "CD_ID")]
        public int Codigo { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        [Column(Name = "CD_CONTA_CTB")]
        public int CodigoContaCTB { get; set; }
        /// <summary>
        /// X_TIPO is a plain int here, not an enum.
        /// </summary>
        [Column(Name = "X_TIPO")]
        public int Tipo { get; set; }
        [Column(Name = "DS_CLASSIFICACAO")]
        public string Classificacao { get; set; }
        [Column(Name = "DT_ULTIMO_LANCAMENTO")]
        public DateTime DataUltimoLancamento { get; set; }
        [Column(Name = "VL_SALDO_ANTERIOR")]
        public decimal ValorSaldoAnterior { get; set; }
        [Column(Name = "VL_DEBITO")]
        public decimal ValorDebito { get; set; }
        [Column(Name = "VL_CREDITO")]
        public decimal ValorCredito { get; set; }
        [Column(Name = "VL_SALDO")]
        public decimal ValorSaldo { get; set; }
        [Column(Name = "NR_NATUREZA")]
        public string NumeroNatureza { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        /// <summary>
        /// Nullable, so a row can have no branch code, while CD_EMPRESA is a non-nullable int.
        /// </summary>
        [Column(Name = "CD_FILIAL")]
        public int? CodigoFilial { get; set; }
    }
}
