/*
 * Maps one credit analysis row per entity code: founding, registration and update dates, plus a
 * limit and an annual revenue figure, all through LinqToDB column attributes.
 */
using System;
using LinqToDB.Mapping;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_ANALISE_CREDITO")]
    public class AnaliseCredito
    {
        /// <summary>
        /// Marked as the primary key but not SkipOnInsert, so the value held in Codigo is sent on
        /// insert.
        /// </summary>
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }

        [Column(Name = "DT_FUNDACAO")]
        public DateTime DataFundacao { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime DataCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime DataAtualizacao { get; set; }

        [Column(Name = "VL_LIMITE")]
        public decimal ValorLimite { get; set; }

        [Column(Name = "VL_FATURAMENTO_ANUAL")]
        public decimal ValorFaturamentoAnual { get; set; }
    }
}
