/*
 * Maps the bank accounts tied to an entity for credit analysis, using LinqToDB for the columns and
 * DataAnnotations Display names as the labels for branch and account.
 */
using LinqToDB.Mapping;
using System.ComponentModel.DataAnnotations;

namespace Mivorio.Empresarial.BD.Tabelas
{
    [Table(Name = "TBL_ANALISE_CREDITO_CONTAS")]
    public class AnaliseCreditoContas
    {
        [Column(Name = "CD_ID", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }

        [Display(Name = "Análise Crédito – Conta Bancária – Agência")]
        [Column(Name = "NR_AGENCIA")]
        public string Agencia { get; set; }

        [Display(Name = "Análise Crédito – Conta Bancária – Conta")]
        [Column(Name = "NR_CONTA")]
        public string Conta { get; set; }

        [Column(Name = "X_CONTA_PADRAO")]
        public bool ContaPadrao { get; set; }

        /// <summary>
        /// Stored as a string, unlike the int CodigoEntidade above, so values here are compared as
        /// text.
        /// </summary>
        [Column(Name = "CD_ENTIDADE_FAVORECIDO")]
        public string CodigoEntidadeFavorecido { get; set; }
        
    }
}
