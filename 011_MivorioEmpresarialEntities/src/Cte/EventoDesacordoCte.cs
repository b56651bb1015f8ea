/*
 * Maps one row of TBL_CTE_EVENTO_DESACORDO to an object through LINQ to SQL attributes, with
 * CD_EVENTO as the primary key. Each property is bound to the column named in its Column
 * attribute, so a property can be renamed freely, but changing a Name breaks the mapping to the
 * table.
 */
using Mivorio.Empresarial.Entities.Cte.Enums;
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Cte
{
    [Table(Name = "TBL_CTE_EVENTO_DESACORDO")]
    public class EventoDesacordoCte
    {
        [Column(Name = "CD_EVENTO", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "DS_CNPJ_EMISSOR")]
        public string CnpjEmissor { get; set; }

        [Column(Name = "DS_CHAVE_CTE")]
        public string ChaveCte { get; set; }

        [Column(Name = "DS_SERIE_CTE")]
        public string SerieCte { get; set; }

        [Column(Name = "DS_DOCUMENTO")]
        public string Documento { get; set; }

        [Column(Name = "NR_ESPECIE")]
        public int NumeroEspecie { get; set; }

        [Column(Name = "DS_MOTIVO")]
        public string DescricaoMotivo { get; set; }

        [Column(Name = "DT_CTE")]
        public DateTime DateCte { get; set; }

        [Column(Name = "HR_CTE")]
        public DateTime HoraCte { get; set; }

        /// <summary>
        /// CD_STATUS is converted to and from the StatusCte enum rather than exposed as a raw
        /// number.
        /// </summary>
        [Column(Name = "CD_STATUS")]
        public StatusCte Status { get; set; }

        [Column(Name = "DS_PROTOCOLO_CTE")]
        public string ProtocoloCte { get; set; }
    }
}
