/*
 * Describes one discount applied to a ticket, with column mappings but no Table attribute. The
 * percentage and degree are nullable, while the considered degree, value and tolerance are not. It
 * also flags whether the row came from a file and whether it is marked for removal.
 */
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Cereais
{
    public class DadosDescontoTicket
    {
        [Column(Name = "CD_DESCONTO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "DS_DESCONTO")]
        public string DescricaoDesconto { get; set; }

        /// <summary>
        /// Null here means no percentage was given, which is not the same as zero.
        /// </summary>
        [Column(Name = "VL_PERCENTUAL_DESCONTO")]
        public decimal? ValorPercentualDesconto { get; set; }

        [Column(Name = "NR_GRAU_CONSIDERADO")]
        public decimal NumeroGrauConsiderado { get; set; }

        [Column(Name = "NR_GRAU")]
        public decimal? NumeroGrau { get; set; }

        [Column(Name = "VL_DESCONTO")]
        public decimal ValorDesconto { get; set; }

        [Column(Name = "NR_TOLERANCIA")]
        public decimal NumeroTolerancia { get; set; }

        [Column(Name = "DS_REGRA_BASE")]
        public string DescricaoRegraBase { get; set; }

        [Column(Name = "X_ORIGEM_ARQUIVO")]
        public bool OrigemArquivo { get; set; }

        /// <summary>
        /// Not mapped to any column; it is derived on each read from OrigemArquivo, so false gives
        /// "Não" and true gives "Sim".
        /// </summary>
        public string DescricaoOrigemArquivo
        {
            get
            {
                if (!OrigemArquivo) return "Não";
                else return "Sim";
            }
        }

        /// <summary>
        /// Mapped to REMOVER like the other columns, so it is read and written as data rather than
        /// deleting anything by itself.
        /// </summary>
        [Column(Name = "REMOVER")]
        public bool Remover { get; set; }
    }
}
