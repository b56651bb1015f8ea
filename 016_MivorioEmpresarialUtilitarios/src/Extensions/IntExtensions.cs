/*
 * Turns an int into a member of an enum. It returns the given default, null unless one is passed,
 * when the int is null or is not one of the enum's values.
 */
namespace Mivorio.Empresarial.Utilitarios.Extensions
{
    public static class IntExtensions
    {
        public static TEnum? ToEnumNew<TEnum>(this int valorEnum, TEnum? valorPadrao = null)
                                                where TEnum : struct
            => ToEnumNew(new int?(valorEnum), valorPadrao);

        public static TEnum? ToEnumNew<TEnum>(this int? valorEnum, TEnum? valorPadrao = null)
                                                where TEnum : struct
        {
            if (!typeof(TEnum).IsEnum)
                throw new ArgumentException("O tipo TEnum informado não é do tipo 'enum'");

            if (valorEnum is null)
                return valorPadrao;

            // An enum whose underlying type is not int makes Cast<int> throw.
            if (!Enum.GetValues(typeof(TEnum)).Cast<int>().Contains(valorEnum.Value))
                return valorPadrao;

            return (TEnum)(object)valorEnum.Value;
        }
    }
}
