/*
 * Collects the public fields and properties of an entity type through reflection, dropping members
 * whose first Campo attribute sets Ignorar and members for which VerificarCampoLista returns true.
 * One overload reads the instance's runtime type and another reads T. The update variant also
 * keeps only members whose current value compares unequal to RetornarValorPadrao of that value.
 */
using Mivorio.Mapper.Anotacoes;
using Mivorio.Mapper.Anotacoes.Base;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Mivorio.Mapper
{
    public partial class GeradorSql
    {
        #region Métodos Privados

        private List<dynamic> RetornarCamposClasse(dynamic entidade)
        {
            var resultado = new List<dynamic>();

            // Uses the runtime type, so members declared on a subclass of the variable's declared
            // type are included.
            resultado.AddRange(entidade?.GetType().GetFields());
            resultado.AddRange(entidade?.GetType().GetProperties());

            // A member with no Campo attribute gets null from FirstOrDefault, and ?? false keeps
            // it. Inherited attributes count because the second argument is true.
            resultado = resultado.Where(x => !((x.GetCustomAttributes(typeof(Campo), true) as IEnumerable<Campo>).AsEnumerable()
                                    .FirstOrDefault()?.Ignorar ?? false))
                                 .ToList();

            return resultado.Where(x => !VerificarCampoLista(x))
                            .ToList();
        }

        private List<dynamic> RetornarCamposClasse<T>()
        {
            var resultado = new List<dynamic>();

            // Reads T statically, so no instance is needed and only members visible on T are
            // listed.
            resultado.AddRange(typeof(T).GetFields());
            resultado.AddRange(typeof(T).GetProperties());

            return resultado.Where(x => !((x.GetCustomAttributes(typeof(Campo), true) as IEnumerable<Campo>).AsEnumerable()
                                    .FirstOrDefault()?.Ignorar ?? false))
                            .ToList()
                            .Where(x => !VerificarCampoLista(x))
                            .ToList();
        }

        private List<dynamic> RetornarCamposClasseAlteracao<T>(T entidade)
        {
            var resultado = new List<dynamic>();

            // The comparison goes through dynamic, so the != operator is chosen from the runtime
            // types of both values.
            resultado.AddRange(typeof(T).GetFields()
                                        .Where(x => (dynamic)x.GetValue(entidade) != (dynamic)RetornarValorPadrao(x.GetValue(entidade))));
            resultado.AddRange(typeof(T).GetProperties()
                                        .Where(x => (dynamic)x.GetValue(entidade, null) != (dynamic)RetornarValorPadrao(x.GetValue(entidade, null))));

            return resultado.Where(x => !((x.GetCustomAttributes(typeof(Campo), true) as IEnumerable<Campo>).AsEnumerable()
                                    .FirstOrDefault()?.Ignorar ?? false))
                            .ToList()
                            .Where(x => !VerificarCampoLista(x))
                            .ToList();
        }

        #endregion
    }
}
