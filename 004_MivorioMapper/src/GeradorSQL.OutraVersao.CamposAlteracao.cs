/*
 * Produces a comma-separated list of "column = value" pairs from an entity's public fields and
 * properties, dropping members marked Ignorar and those VerificarCampoLista flags; each remaining
 * member that passes VerificarColunaValida gets TratarValorEspeciais, else TratarValor.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

using Mivorio.Mapper.Anotacoes;
using Mivorio.Mapper.Anotacoes.Base;

using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Mivorio.Mapper
{
    public partial class GeradorSQL
    {
        private string ProcessarAlteracao(dynamic entidade)
        {
            List<dynamic> campos = RetornarCamposClasse(entidade);

            // For example, two valid members give "A = 1, B = 2", while no valid members give an
            // empty string.
            return string.Join(", ", campos
                .Where(x => VerificarColunaValida(x))
                .Select(x => RetornarNomeColuna(x) + " = " + (TratarValorEspeciais(x, entidade) ?? TratarValor(x, x.GetValue(entidade)))));
        }

        private List<dynamic> RetornarCamposClasse(dynamic entidade)
        {
            List<dynamic> campos = new List<dynamic>();

            // Fields are added before properties, so fields come first in the list.
            campos.AddRange(entidade?.GetType().GetFields());
            campos.AddRange(entidade?.GetType().GetProperties());

            return campos
                .Where(x =>
                {
                    Anotacoes.Base.Campo campoOculto = (x.GetCustomAttributes(typeof(Anotacoes.Base.Campo), true) as IEnumerable<Anotacoes.Base.Campo>)
                        .AsEnumerable()
                        .FirstOrDefault();

                    // Members without a Campo attribute are kept.
                    return !(campoOculto?.Ignorar ?? false);
                }).ToList()
                .Where(x => !VerificarCampoLista(x)).ToList();
        }
    }
}
