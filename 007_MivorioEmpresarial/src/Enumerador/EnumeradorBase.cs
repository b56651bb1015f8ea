using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Mivorio.Empresarial.Enumerador
{
    public class EnumeradorBase
    {
        // Gets the description for any enum value using Reflection
        public static string GetEnumDescription(Enum EnumConstant)
        {
            // GetField uses the value's name, so a value with no named member, such as a combined
            // flag, makes GetField return null and this throws.
            var attribute = (DescriptionAttribute[])EnumConstant
                .GetType()
                .GetField(EnumConstant.ToString())
                .GetCustomAttributes(typeof(DescriptionAttribute), false);

            // Falls back to the enum member name when no Description attribute is present.
            return attribute.Length > 0 ? attribute[0].Description : EnumConstant.ToString();
        }

        // Gets the display name for any enum value using Reflection
        public static string GetEnumDisplay(Enum EnumConstant)
        {
            var attribute = (DisplayAttribute[])EnumConstant
                .GetType()
                .GetField(EnumConstant.ToString())
                .GetCustomAttributes(typeof(DisplayAttribute), false);

            // Falls back to the enum member name when no Display attribute is present.
            return attribute.Length > 0 ? attribute[0].Name : EnumConstant.ToString();
        }
    }
}
