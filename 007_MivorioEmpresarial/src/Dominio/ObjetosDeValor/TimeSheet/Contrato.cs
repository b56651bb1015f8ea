/*
 * Contract search row whose properties are mapped by LINQ to SQL Column names to columns of
 * TBL_CONTRATOS_GESTAO, TBL_OBRAS and unqualified ones, and are labeled with Filter and
 * SearchColumn.
 */
using Mivorio.Empresarial.Dominio.Atributos;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.TimeSheet
{
    public sealed class Contrato
    {
        /// <summary>
        /// The column name here is table-qualified, and this column is marked as the primary key.
        /// </summary>
        [Column(Name = "TBL_CONTRATOS_GESTAO.CD_CONTRATO", IsPrimaryKey = true)]
        [Filter(Name = "Código")]
        [SearchColumn(Name = "Código", Width = 10)]
        public int cdContrato { get; set; }

        [Column(Name = "DS_ENTIDADE")]
        [Filter(Name = "Entidade Contrato")]
        [SearchColumn(Name = "Entidade Contrato", Width = 90)]
        public string dsEntidade { get; set; }

        /// <summary>
        /// cdEntidade and xEstrangeira use SearchColumn with no arguments, which leaves Name and
        /// Format null, Width at 0 and Order at 1, and neither one has a Filter.
        /// </summary>
        [Column(Name = "CD_ENTIDADE")]
        [SearchColumn()]
        public int cdEntidade { get; set; }

        [Column(Name = "X_ESTRANGEIRA")]
        [SearchColumn()]
        public int xEstrangeira { get; set; }
        
        [Column(Name = "TBL_CONTRATOS_GESTAO.CD_OBRA")]
        [Filter(Name = "Cód. Obra")]
        [SearchColumn(Name = "Cód. Obra", Width = 10)]
        public int? cdObra { get; set; }
        
        [Column(Name = "TBL_OBRAS.DS_OBRA")]
        [Filter(Name = "Obra")]
        [SearchColumn(Name = "Obra", Width = 90)]
        public string dsObra { get; set; }
        
        [Column(Name = "TBL_CONTRATOS_GESTAO.NR_CONTRATO")]
        [Filter(Name = "Nr. Contrato")]
        [SearchColumn(Name = "Nr. Contrato", Width = 90)]
        public string nrContrato { get; set; }
    }
}
