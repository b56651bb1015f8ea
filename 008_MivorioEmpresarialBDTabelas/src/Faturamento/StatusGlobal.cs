/*
 * Maps TBL_STATUS_GLOBAL rows keyed by CD_STATUS, each with a description, an X_FINALIZACAO flag
 * and an e-commerce status.
 */
using LinqToDB.Mapping;
using Mivorio.Empresarial.BD.Enumeradores;

namespace Mivorio.Empresarial.BD.Tabelas.Faturamento
{
    [Table(Name = "TBL_STATUS_GLOBAL")]
    public class StatusGlobal
    {
        [Column(Name = "CD_STATUS", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        /// <summary>
        /// This column is typed as EStatusEcommerce, so LinqToDB converts the stored value to and
        /// from that enum in reads, writes and query comparisons.
        /// </summary>
        [Column(Name = "CD_STATUS_ECOMMERCE")]
        public EStatusEcommerce CodigoStatusEcommerce { get; set; }

        [Column(Name = "DS_STATUS")]
        public string DescricaoStatus { get; set; }

        [Column(Name = "X_FINALIZACAO")]
        public bool Finalizacao { get; set; }
    }
}
