using System;
using System.Linq;
using System.Reflection;

namespace Mivorio.Empresarial.Utilitarios
{
    public abstract class ValidacaoPropriedadeBase
    {
        #region Validações de propriedades
        /// <summary>
        /// Esta função realiza a PARSE de tipos de dados no constructor da classe que dele deriva.
        /// Para que a mesma possa operar é necessário passar em cada PROPRIEDADE a anotação [IgnoreProperty]
        /// para que a função desprezea a propriedade.
        /// </summary>
        /// <param name="propertyValues"></param>
        public virtual void ValidaDadosPropriedades(string[] propertyValues)
        {
            // Values are matched to properties by position, in GetProperties order, so the array
            // must follow that order with ignored properties left out.
            var properties = GetType()
                            .GetProperties()
                            .Where(pi => !pi.IsDefined(typeof(IgnorePropertyAttribute)))
                            .ToArray();

            for (var i = 0; i < properties.Length; i++)
            {
                #region Realiza o PARSE para devidas conversões de tipos de dados
                // The type is chosen by Name, so int? falls to default and a string is assigned to
                // it, which throws.
                switch (properties[i].PropertyType.Name)
                {
                    case "Int32":
                        // Parsing uses the current culture, so decimal separators depend on the
                        // machine. Too few values throws IndexOutOfRange.
                        properties[i].SetValue(this, int.Parse(propertyValues[i]));
                        break;

                    case "Double":
                        properties[i].SetValue(this, double.Parse(propertyValues[i]));
                        break;

                    case "Decimal":
                        properties[i].SetValue(this, decimal.Parse(propertyValues[i]));
                        break;

                    default:
                        properties[i].SetValue(this, propertyValues[i]);
                        break;
                }
                #endregion
            }
        }
        #endregion
    }

    /// <summary>
    /// Será utilizado onde for necessários atribuir a anotação nas classes que herdam de ValidacaoPropriedadeBase.
    /// </summary>
    public class IgnorePropertyAttribute : Attribute { }
}
