/*
 * Attribute that turns a source value into a target value in one of three ways, chosen by its
 * kind. It can map into a new object, parse into an enum, or map each item into a new collection.
 * Executar is the entry point, and the object and collection paths hand each value to
 * Mapeador.Mapear.
 */
using System;
using Mivorio.Mapper.Anotacoes;

namespace Mivorio.Mapper.Base
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class Mapeamento : Attribute
    {
        readonly TipoMapeamento _tipo;
        /// <summary>
        /// Holds the object, enum or collection type, depending on the path. Object and collection
        /// types need a parameterless constructor.
        /// </summary>
        readonly Type _tipoDestino;

        public TipoMapeamento Tipo => _tipo;
        public Mapeamento(TipoMapeamento tipo, Type tipoDestino)
        {
            _tipo = tipo;
            _tipoDestino = tipoDestino;
        }

        private object MapearDadoIndividual(dynamic dadoAtual)
        {
            return Mapeador.Mapear<object, object>(dadoAtual, Activator.CreateInstance(_tipoDestino));
        }

        private object MapearEnumerador(dynamic dadoAtual)
        {
            // Parses the source's text ignoring case, so a value Ativo maps to a target member
            // ATIVO. A name missing from the target throws.
            return dadoAtual == null ? null : Enum.Parse(_tipoDestino, dadoAtual.ToString(), true);
        }

        private object MapearLista(dynamic dadoAtual)
        {
            dynamic dadoDestino = Activator.CreateInstance(_tipoDestino);

            foreach (dynamic dado in dadoAtual)
            {
                // The item type is the first generic argument, so List<Foo> yields one new Foo per
                // source item.
                dynamic dadoLista = Activator.CreateInstance(dadoDestino.GetType().GenericTypeArguments[0]);

                dadoDestino.Add(Mapeador.Mapear<object, object>(dado, dadoLista));
            }

            return dadoDestino;
        }

        public object Executar(dynamic dadoAtual)
        {
            switch (_tipo)
            {
                case TipoMapeamento.Individual:
                    return MapearDadoIndividual(dadoAtual);
                // Padrao and Enum share value 2 with Enumerador, so they take this path too.
                case TipoMapeamento.Enumerador:
                    return MapearEnumerador(dadoAtual);
                default: //TipoMapeamento.Lista:
                    return MapearLista(dadoAtual);
            }
        }
    }
}
