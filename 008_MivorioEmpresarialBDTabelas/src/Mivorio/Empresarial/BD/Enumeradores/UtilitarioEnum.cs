/*
 * Translates enum values to and from their Description labels by reflection. ObterDescricao reads
 * the label, or falls back to the member name. ObterEnumeradorDescricao scans the members for an
 * exact label and throws when none matches, so it never returns a default.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Mivorio.Empresarial.BD.Enumeradores;


/// <summary>
/// Marked obsolete, so each use raises a compiler warning.
/// </summary>
[Obsolete("Usar o UtilitarioEnumerador")]
public static class UtilitarioEnum
{
    public static string ObterDescricao(this Enum value)
    {
        // GetField returns null for a value that matches no member, such as (E)99, so the name
        // is returned in that case.
        if (value.GetType().GetField(value.ToString())
            ?.GetCustomAttributes(typeof(DescriptionAttribute), false) 
         is DescriptionAttribute[] attributes && attributes.Any())
        {
            return attributes.First().Description;
        }

        return value.ToString();
    }
    
    public static T? ObterEnumeradorDescricao<T>(this string description)
    {
        // The public fields include the enum's members. The first one in declaration order whose
        // label equals the text wins, compared case-sensitively.
        foreach (var field in typeof(T).GetFields())
        {
            if (Attribute.GetCustomAttribute(field,
                    typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
            {
                if (attribute.Description == description)
                {
                    return (T)field.GetValue(null);
                }
            }
        }

        throw new ArgumentException($@"Enum não encontrado {description}", nameof(description));
    }
}
