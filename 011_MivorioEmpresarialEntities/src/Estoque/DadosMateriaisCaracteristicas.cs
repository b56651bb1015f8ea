/*
 * Maps rows of SEL_MATERIAIS_CARACTERISTICAS through LINQ to SQL attributes. Each row links one
 * characteristic of a material to its unit, specification, result and method, all kept as text.
 */
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;

namespace Mivorio.Empresarial.Entities.Estoque
{
    /// <summary>
    /// No column is marked IsPrimaryKey, so a DataContext can query these rows but cannot submit
    /// inserts, updates or deletes for them.
    /// </summary>
    [Table(Name = "SEL_MATERIAIS_CARACTERISTICAS")]
    public class DadosMateriaisCaracteristicas
    {
        [Column(Name = "CD_ID")]
        public int Codigo { get; set; }
        
        [Column(Name = "CD_MATERIAL")]
        public int CodigoMaterial { get; set; }
        
        [Column(Name = "DS_CARACTERISTICA")]
        public string Caracteristica { get; set; }
        
        [Column(Name = "DS_UNIDADE")]
        public string Unidade { get; set; }

        [Column(Name = "DS_ESPECIFICACAO")]
        public string Especificacao { get; set; }

        [Column(Name = "DS_RESULTADO")]
        public string Resultado { get; set; }

        [Column(Name = "DS_METODO")]
        public string Metodo { get; set; }


    }
}
