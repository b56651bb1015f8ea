/*
 * Builds comma-separated SQL fragments by reflection. For a type it builds a select list of
 * table-qualified columns aliased to member names. For an entity it builds the column list and
 * value list of an insert. The insert column and value lists use the same member source and
 * filter, so each value stays paired with its column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Mivorio.Mapper.Anotacoes;
using Mivorio.Mapper.Anotacoes.Base;
using Mivorio.Mapper.Enumeradores;

namespace Mivorio.Mapper
{
  public partial class GeradorSql
  {
    #region ProcessarCampos
    private string ProcessarCamposSelecao<T>()
    {
      var campos = new List<dynamic>();
      // Members without a Campo attribute are kept, because the missing attribute yields null and
      // falls back to false.
      campos.AddRange(typeof(T).GetFields()
        .Where(x => !((x.GetCustomAttributes(typeof(Campo), true).FirstOrDefault() as Campo)?.Ignorar ?? false)));
      campos.AddRange(typeof(T).GetProperties()
        .Where(x => !((x.GetCustomAttributes(typeof(Campo), true).FirstOrDefault() as Campo)?.Ignorar ?? false)));

      // For table Pessoa, column nome and member Nome, an entry reads "Pessoa.nome AS Nome".
      var retorno = campos.Where(x => !VerificarCampoLista(x))
        .Select(x => RetornarNomeTabela<T>() + "." + RetornarNomeColuna(x) + " AS " + x.Name);

      return String.Join(", ", retorno);
    }

    private string ProcessarCamposInsercao(dynamic entidade)
    {
      List<dynamic> campos = RetornarCamposClasse(entidade);
      var retorno = campos.Where(x => VerificarColunaValida(x)).Select(x => RetornarNomeColuna(x));

      return string.Join(", ", retorno);
    }

    private string ProcessarValores(dynamic entidade)
    {
      List<dynamic> campos = RetornarCamposClasse(entidade);
      // A non-null special value wins; otherwise the member's value is read from the entity and
      // formatted.
      var retorno = campos.Where(x => VerificarColunaValida(x)).Select(x => TratarValorEspeciais(x, entidade) ?? TratarValor(x.GetValue(entidade)));

      return string.Join(", ", retorno);
    }
    #endregion
  }
}
