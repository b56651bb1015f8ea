/*
 * Binds rows of TBL_FINANCEIRO_CONTA_CORRENTE_BACEN to objects through LINQ to SQL attributes,
 * keyed by CD_BACEN. It has no user or date columns and implements no interface.
 */
using System;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Financeiro
{
    [Table(Name = "TBL_FINANCEIRO_CONTA_CORRENTE_BACEN")]
    public class Bacen
    {
        #region Propriedades
        [Column(Name = "CD_BACEN", IsPrimaryKey=true)]
        public Int32 Codigo { get; set; }

        [Column(Name = "NR_BANCO")]
        public String NumeroBanco { get; set; }

        [Column(Name = "NR_BANCO_DV")]
        public String DigitoVerificadorBanco { get; set; }

        [Column(Name = "DS_BANCO")]
        public String DescricaoBanco { get; set; }
        #endregion
    }
}
