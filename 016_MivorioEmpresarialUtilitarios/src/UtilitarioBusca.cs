using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Mivorio.Empresarial.Utilitarios
{
    public static class UtilitarioBusca
    {
        /// <summary>
        /// Sorts by a property named at run time. Returns null, not an empty list, when T has no
        /// such property, so callers must check for null.
        /// </summary>
        public static List<T> OrderListaPropriedade<T>(this List<T> lista, string propriedade)
        {
            if (typeof(T).GetProperty(propriedade) != null)
            {
                // OrderBy is stable and builds a new list, so the input list keeps its order.
                return lista.OrderBy(x => 
                {
                    return typeof(T).GetProperty(propriedade)?.GetValue(x, null);
                }).ToList();
            }
            else return null;
        }

        /// <summary>
        /// Esta função realiz a busca binária. Atente-se para passar o CÓDIGO como chave de pesquisa.
        /// A funçao "convert.toint64" faz a conversão de qualquer valor numérico para int64. Necessário
        /// para dádos de varinetes tipos. 
        /// Variaveis:
        ///     Lista: Lista de valores.
        ///     chaveBusca: Nome do campo chave de busca
        ///     chave: valor da chave buscada
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="lista"></param>
        /// <param name="chaveBusca"></param>
        /// <param name="chave"></param>
        /// <param name="ordenar"></param>
        /// <returns></returns>
        public static T PesquisaBinaria<T>(this List<T> lista, string chaveBusca, long chave, bool ordenar = false) where T : class
        {
            // The key property can be of any numeric type, because every probe goes through
            // Convert.ToInt64.
            bool haProp = typeof(T).GetProperties().ToList().Any(x => x.Name == chaveBusca);

            if (haProp && lista.Count > 0)
            {
                //Caso marcado, ordena a lista
                if (ordenar)
                {
                    // When ordenar is false the list must already be sorted ascending by the key,
                    // or the search can miss items that are present.
                    lista = OrderListaPropriedade(lista, chaveBusca);
                }//Fim OrderBy
                
                int meio;

                //Declarando os limites de início e fim da lista
                int inicioEmLista = 0, fimEmLista = lista.Count - 1;

                //Looping que irá buscar valores na lista
                do
                {
                    // Example: with 5 items the first probe is index (0+4)/2 = 2.
                    meio = (inicioEmLista + fimEmLista) / 2;

                    long chavePesquisaMeio = Convert.ToInt64(lista.ElementAt(meio).GetType().GetProperty(chaveBusca).GetValue(lista.ElementAt(meio)));

                    // With duplicate keys, whichever match the halving reaches first is returned,
                    // not necessarily the first one in the list.
                    if (chavePesquisaMeio == chave)
                        return lista.ElementAt(meio);
                    else if (chave > chavePesquisaMeio)
                        inicioEmLista = meio + 1;
                    else
                        fimEmLista = meio - 1;

                } while (inicioEmLista <= fimEmLista);

                // Null means either no match or an empty list or unknown property; the caller
                // cannot tell these apart.
                return null;
            }
            else
                return null;
        }// Fim PesquisaBinaria
    }//Fim classe
}//Namespace
