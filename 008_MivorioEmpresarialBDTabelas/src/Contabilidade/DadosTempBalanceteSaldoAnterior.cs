/*
 * Maps TMP_BALANCETE_SALDO_ANTERIOR for LinqToDB, with the same balance columns as
 * DadosTempBalancete plus DS_CONTA_CTB. Each row pairs a user and an accounting account with the
 * previous balance, debit, credit, balance and nature. CD_ID is not marked as a key.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Contabilidade
{
    [Table(Name = "TMP_BALANCETE_SALDO_ANTERIOR")]
    public class DadosTempBalanceteSaldoAnterior
    {
        [Column(Name = "CD_ID")]
        public int Codigo { get; set; }
        [Column(Name = "CD_USUARIO")]
        public int CodigoUsuario { get; set; }
        [Column(Name = "CD_CONTA_CTB")]
        public int CodigoContaCTB { get; set; }
        /// <summary>
        /// This is the only column the class has beyond those of DadosTempBalancete.
        /// </summary>
        [Column(Name = "DS_CONTA_CTB")]
        public string DescricaoContaCTB { get; set; }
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
        /// <summary>
        /// NR_NATUREZA is read as a string even though its name begins with NR.
        /// </summary>
        [Column(Name = "NR_NATUREZA")]
        public string NumeroNatureza { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        /// <summary>
        /// Nullable branch code, so a NULL reads as null while CD_EMPRESA is always an int.
        /// </summary>
        [Column(Name = "CD_FILIAL")]
        public int? CodigoFilial { get; set; }
    }
}
