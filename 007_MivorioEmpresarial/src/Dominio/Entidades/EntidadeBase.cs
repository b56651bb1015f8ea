/*
 * Declares the audit columns that derived entities share, and a generic DapperExtensions
 * ClassMapper whose constructor builds a table map from LINQ to SQL attributes. The constructor
 * takes the table name from the class's first attribute. It then walks every public property and
 * either maps it as the identity key, maps it to its named column, or ignores it.
 */
using DapperExtensions.Mapper;
using System;
using System.Data.Linq.Mapping;
using System.Reflection;
using System.Linq;

namespace Mivorio.Empresarial.Dominio.Entidades
{
    public abstract class EntidadeBase
    {
        [Column(Name = "CD_USUARIO")]
        public virtual int cdUsuario { get; set; }

        [Column(Name = "DS_USUARIO")]
        public virtual string dsUsuario { get; set; }

        [Column(Name = "CD_USUARIOAT")]
        public virtual int cdUsuarioAt { get; set; }

        [Column(Name = "DS_USUARIOAT")]
        public virtual string dsUsuarioAt { get; set; }

        [Column(Name = "DT_CADASTRO")]
        public DateTime dtCadastro { get; set; }

        [Column(Name = "DT_ATUALIZACAO")]
        public DateTime dtAtualizacao { get; set; }
    }

    public class EntidadeBaseMapper<T> : ClassMapper<T> where T : class
    {
        public EntidadeBaseMapper()
        {
            Table((typeof(T).GetCustomAttributes(false).FirstOrDefault() as TableAttribute)?.Name);

            foreach (PropertyInfo prp in typeof(T).GetProperties())
            {
                // Only the first attribute reflection returns is tested. A property whose first
                // attribute is not a ColumnAttribute drops to the final else and is ignored.
                ColumnAttribute column = prp.GetCustomAttributes(false).FirstOrDefault() as ColumnAttribute;

                if (column != null)
                {
                    if (column.IsPrimaryKey)
                        Map(prp).Column(column?.Name).Key(KeyType.Identity);
                    else
                    {                    
                        // Inherited properties report EntidadeBase as their DeclaringType, so this
                        // check skips both name columns for every subclass. A subclass that
                        // overrides either property would escape this check.
                        if (prp.DeclaringType == typeof(EntidadeBase) && (prp.Name == "dsUsuario" || prp.Name == "dsUsuarioAt"))
                        {
                            Map(prp).Ignore();
                            continue;
                        }                    

                        if (!string.IsNullOrWhiteSpace(column.Name))
                        {
                            // UpdateCheck.Never keeps the property on the class but leaves it out
                            // of the map. A Column with a blank name gets no mapping call at all.
                            if (column.UpdateCheck == UpdateCheck.Never)
                                Map(prp).Ignore();
                            else
                                Map(prp).Column(column.Name);
                        }
                    }
                }
                else Map(prp).Ignore();                
            }
        }
    }
}
