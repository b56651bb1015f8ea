/*
 * Compares two objects, possibly of different types, member by member through reflection. Comparar
 * reads the public fields and properties of each declared type and filters both lists by the
 * optional name list. It then pairs members that share a name and compares their values. The first
 * differing pair ends the comparison with false, or with an exception when the instance was built
 * to throw.
 */
using Mivorio.Mapper.Enumeradores;
using Mivorio.Mapper.Excecoes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Mivorio.Mapper
{

    public class Comparador
    {
        #region Atributos Privados

        private readonly TipoAcaoLista _tipoListaExclusao;
        private readonly bool _dispararExcecao;

        #endregion

        #region Construtores

        public Comparador(bool dispararExcecao = false)
        {
            _dispararExcecao = dispararExcecao;
        }

        public Comparador(TipoAcaoLista tipoListaExclusao, bool dispararExcecao = false)
          : this(dispararExcecao)
        {
            _tipoListaExclusao = tipoListaExclusao;
        }

        #endregion


        #region Métodos Privados

        /// <summary>
        /// Uses the generic type argument, not the object's runtime type, so members declared only
        /// on a derived class are not read.
        /// </summary>
        private List<object> ObterCamposEPropriedadesClasse<T>()
        {
            var camposEPropriedades = new List<object>();
            camposEPropriedades.AddRange(typeof(T).GetFields());
            camposEPropriedades.AddRange(typeof(T).GetProperties());

            return camposEPropriedades;
        }

        private List<dynamic> TratarListExcecaocampos(List<dynamic> campos, List<string> nomesCamposExcecao)
        {
            if (nomesCamposExcecao != null)
            {
                // In Incluir mode only the listed names are kept; in any other mode the listed
                // names are removed. A null list keeps every member.
                campos = (from x in campos where (_tipoListaExclusao != TipoAcaoLista.Incluir ? !nomesCamposExcecao.Contains(x.Name) : nomesCamposExcecao.Contains(x.Name)) select x).ToList();
            }

            return campos;
        }

        private dynamic ObterValorCampoObjeto(dynamic campo, dynamic objeto)
        {
            // Properties are read with null index arguments, which fits properties that have no
            // indexer parameters.
            return campo is FieldInfo ? campo.GetValue(objeto) : campo.GetValue(objeto, null);
        }
        #endregion

        #region Métodos Públicos

        public bool Comparar<TPrimeiroObjeto, TSegundoObjeto>(TPrimeiroObjeto primeiroObjeto,
         TSegundoObjeto segundoObjeto, List<string> nomesCamposExcecao = null)
        {

            // Two nulls count as equal, while exactly one null makes the objects differ.
            if ((primeiroObjeto == null) || (segundoObjeto == null))
            {
                return ((primeiroObjeto == null) && (segundoObjeto == null));
            }

            var camposPrimeiroObjeto = TratarListExcecaocampos(this.ObterCamposEPropriedadesClasse<TPrimeiroObjeto>(), nomesCamposExcecao);
            var camposSegundoObjeto = TratarListExcecaocampos(ObterCamposEPropriedadesClasse<TSegundoObjeto>(), nomesCamposExcecao);

            // Members found in only one of the two types are skipped.
            foreach (var campoPrimeiroObjeto in camposPrimeiroObjeto.Where(x => camposSegundoObjeto.Any(y => y.Name == x.Name)))
            {
                var campoCorrespondente = camposSegundoObjeto.FirstOrDefault(x => x.Name == campoPrimeiroObjeto.Name);

                // The dynamic != binds to the values' runtime types, so two boxed ints 5 and 5
                // count as equal.
                if (this.ObterValorCampoObjeto(campoPrimeiroObjeto, primeiroObjeto) != this.ObterValorCampoObjeto(campoCorrespondente, segundoObjeto))
                {
                    if (_dispararExcecao)
                    {
                        throw new CampoValorDiferenteExcecao(campoPrimeiroObjeto.Name);
                    }

                    return false;
                }
            }

            return true;
        }

        #endregion
    }
}
