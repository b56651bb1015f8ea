/*
 * Builds a comma-separated list of "column = value" assignments from an entity's fields, keeping
 * only the fields that pass VerificarColunaValida.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq.Mapping;
using Mivorio.Mapper;
using System.Linq.Expressions;
using System.Data;
using System.Data.Linq;

namespace Mivorio.Mapper
{
    public partial class GeradorSql
    {
        private string ProcessarAlteracao(dynamic entidade)
        {
            List<dynamic> listaRetorno = RetornarCamposClasse(entidade);

            // Each value comes from TratarValorEspeciais when it returns non-null. Otherwise the
            // field's raw value, read with GetValue, is formatted by TratarValor.
            return string.Join(", ", listaRetorno
                                     .Where(x => VerificarColunaValida(x))
                                     .Select(x => RetornarNomeColuna(x) + " = " + (TratarValorEspeciais(x, entidade) ?? TratarValor(x.GetValue(entidade)))));
        }

        private string ProcessarAlteracaoIgnorandoValoresPadrao<T>(T entidade)
        {
            // This differs from ProcessarAlteracao only in how the field list is obtained.
            // Filtering and value formatting are the same.
            List<dynamic> listaRetorno = RetornarCamposClasseAlteracao(entidade);

            return string.Join(", ", listaRetorno
                                     .Where(x => VerificarColunaValida(x))
                                     .Select(x => RetornarNomeColuna(x) + " = " + (TratarValorEspeciais(x, entidade) ?? TratarValor(x.GetValue(entidade)))));
        }
    }
}
