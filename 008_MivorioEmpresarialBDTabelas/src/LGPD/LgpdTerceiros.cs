/*
 * Maps TBL_LGPD_TERCEIROS, which links a field of an entity, named as text in DS_CAMPO, to a
 * third-party code.
 */
using LinqToDB.Mapping;
using System.ComponentModel.DataAnnotations.Schema;
using TableAttribute = LinqToDB.Mapping.TableAttribute;
using ColumnAttribute = LinqToDB.Mapping.ColumnAttribute;

namespace Mivorio.Empresarial.BD.Tabelas.LGPD
{
    /// <summary>
    /// Both imported namespaces define TableAttribute and ColumnAttribute, so the aliases above
    /// make [Table] and [Column] resolve to the LinqToDB versions instead of being ambiguous.
    /// </summary>
    [Table(Name = "TBL_LGPD_TERCEIROS")]
    public class LgpdTerceiros : TabelaBase
    {
        #region Construtores

        public LgpdTerceiros( )
        {
            
        }

        #endregion Construtores

        #region Propriedades

        [Column(Name = "CD_LGPD_TERCEIROS", IsPrimaryKey = true)]
        public int Codigo { get; set; }

        [Column(Name = "CD_ENTIDADE")]
        public int CodigoEntidade { get; set; }

        [Column(Name = "DS_CAMPO")]
        public string Campo { get; set; }
        
        [Column(Name = "CD_TERCEIRO")]
        public int CodigoTerceiro  { get; set; }

        #endregion Propriedades
    }
}
