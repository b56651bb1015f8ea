using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Mivorio.Mapper.Anotacoes;

namespace Mivorio.Mapper
{
    /// <summary>
    /// Copies values by member name from a source object into a target, running optional conversion
    /// and remapping markers along the way.
    /// </summary>
    public static class Mapeador
    {
		/// <summary>
		/// Realiza o mapeamento entre classes.
		/// </summary>
		/// <typeparam name="TRetorno"> Classe ou Interface de destino </typeparam>
		/// <typeparam name="TParametro"> Classe ou Interface de origem </typeparam>
		/// <param name="classeOrigem"> Objeto preenchido com os dados de origem </param>
		/// <param name="dadoRetorno"> Objeto criado e preenchido pelos dados de origem </param>
		public static TRetorno Mapear<TRetorno, TParametro>(this TParametro classeOrigem, dynamic dadoRetorno = null) where TRetorno : new()
        {
            // Kept dynamic so a caller-supplied target of any type is accepted; the final cast
            // throws if it is not a TRetorno.
            dynamic retorno;

            // Instancia o objeto para preencher os dados de origem
            retorno = dadoRetorno ?? new TRetorno();

            if (retorno == null || classeOrigem == null)
            {
                // A null source yields the target untouched, either the supplied object or a fresh
                // one with default values.
                return retorno;
            }

			// Cria uma lista com os campos e propriedades do objeto de origem
			List<dynamic> camposOrigem = new List<dynamic>();

			// Adiciona os campos na lista conforme seu tipo
			camposOrigem.AddRange(classeOrigem?.GetType().GetFields());
			// Members are read from the runtime type of the source, so members of derived types
			// are matched too.
			camposOrigem.AddRange(classeOrigem?.GetType().GetProperties());

			// Campos e propriedades do objeto de retorno
			var camposRetorno = (retorno.GetType().GetFields() as IEnumerable<dynamic>)?.Concat(retorno.GetType().GetProperties() as IEnumerable<dynamic>);

			// Relaciona cada campo do retorno ao campo de origem de mesmo nome
			var camposCorrespondentes = camposRetorno.Select(x => new Tuple<dynamic, dynamic>(x, camposOrigem.FirstOrDefault(y => y.Name == x.Name)))
				.Where(x => x.Item2 != null);

			// Realizar o mapeamento dos dados
			foreach (var x in camposCorrespondentes)
			{
				// A marker on the target member wins over one on the source. A marker that returns
				// null falls through to the next option, so a marker can never write null.
				try
				{
					// Campo ou propriedade de origem
					var campoOrigem = x.Item2;

					// Pega o valor da origem baseado no tipo
					var retornoOrigem = campoOrigem?.GetValue(classeOrigem);

					// Pega o atributo de conversoes na propriedade (Objeto de destino)
					var conversoes = Enumerable.FirstOrDefault(x.Item1?.GetCustomAttributes(typeof(ConversaoSet), true));

					// Realiza a conversao no Set ou, na falta dela, no Get do objeto de origem
					retornoOrigem = conversoes?.Executar(retornoOrigem, classeOrigem) ?? Enumerable.FirstOrDefault(x.Item2?.GetCustomAttributes(typeof(ConversaoGet), true))?.Executar(retornoOrigem, classeOrigem) ?? retornoOrigem;

					// Pega o atributo de mapeameto na propriedade (Objeto de destino)
					var mapeamento = Enumerable.FirstOrDefault(x.Item1?.GetCustomAttributes(typeof(MapeamentoSet), true));

					// Ignorar, no Set ou, na falta dele, no Get, deixa o membro de destino como está
					if ((mapeamento ?? Enumerable.FirstOrDefault(x.Item2?.GetCustomAttributes(typeof(MapeamentoGet), true)))?.Tipo == TipoMapeamento.Ignorar)
						continue;

					// Realiza o mapeamento no Set ou, na falta dele, no Get do objeto de origem
					retornoOrigem = mapeamento?.Executar(retornoOrigem) ?? Enumerable.FirstOrDefault(x.Item2?.GetCustomAttributes(typeof(MapeamentoGet), true))?.Executar(retornoOrigem) ?? retornoOrigem;

					// Verifica se é um campo
					if (x.Item1 is FieldInfo)
					{
						// Fields are always written; properties are written only when they have a
						// setter.
						x.Item1?.SetValue(retorno, retornoOrigem);
					}
					// Verifica se é uma propriedade
					else if ((x.Item1 as PropertyInfo).CanWrite)
					{ 
						(x.Item1 as PropertyInfo)?.SetValue(retorno, retornoOrigem, null);
					}
				}
				catch (Exception erro)
				{
					throw erro;
				}
			}

			// Retorna o objeto com os dados de origem
			return (TRetorno)retorno;
        }
    }
}
