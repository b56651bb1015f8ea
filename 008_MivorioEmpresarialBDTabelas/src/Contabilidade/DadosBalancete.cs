/*
 * Maps SRE_BALANCETE rows for LinqToDB. Each row is a posting with a date, one debit account, one
 * credit account, a company, a branch and a single value. No column is marked as a key.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas.Contabilidade
{
    [Table(Name = "SRE_BALANCETE")]
    public class DadosBalancete
    {
        [Column(Name = "CD_LANCAMENTO")]
        public int CodigoLancamento { get; set; }
        [Column(Name = "DT_LANCAMENTO")]
        public DateTime DataLancamento { get; set; }
        [Column(Name = "CD_CONTA_DEBITO")]
        public int CodigoContaDebito { get; set; }
        [Column(Name = "CD_CONTA_CREDITO")]
        public int CodigoContaCredito { get; set; }
        [Column(Name = "CD_EMPRESA")]
        public int CodigoEmpresa { get; set; }
        [Column(Name = "CD_FILIAL")]
        public int CodigoFilial { get; set; }
        [Column(Name = "VL_LANCAMENTO")]
        public decimal ValorLancamento { get; set; }
        /// <summary>
        /// Both AGCO columns are nullable and read as null when a posting has no value in them.
        /// </summary>
        [Column(Name = "NR_CONTA_VINCULADA_AGCO")]
        public int? NumeroContaVinculadaAgco { get; set; }
        [Column(Name = "NR_DEPARTAMENTO_AGCO")]
        public int? NumeroDepartamentoAgco { get; set; }

    }
}
