/*
 * Maps TBL_CONVENIOS through LINQ to SQL, keyed by CD_CONVENIO, with two integer due-date
 * settings. The class applies no range check to either value.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Financeiro
{
    [Table(Name = "TBL_CONVENIOS")]
    public class Convenios
    {
        #region Propriedades
        [Column(Name = "CD_CONVENIO", IsPrimaryKey = true)]
        public Int32 Codigo { get; set; }

        [Column(Name = "NR_DIA_VENCIMENTO")]
        public Int32 NumeroDiaVencimento { get; set; }

        [Column(Name = "NR_DIAS_MINIMO_VENCIMENTO")]
        public Int32 NumeroDiasMinimoVencimento { get; set; }
        #endregion

    }
}
