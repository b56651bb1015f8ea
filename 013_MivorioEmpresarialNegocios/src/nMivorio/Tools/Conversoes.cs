namespace nMivorio.Tools
{
    /// <summary>
    /// Text conversions the business services use on typed-in values.
    /// </summary>
    public static class Conversoes
    {
        /// <summary>
        /// The text as an int; text that is empty or not a whole number gives 0.
        /// </summary>
        public static int ToInt(this string valor) => int.TryParse(valor?.Trim(), out var numero) ? numero : 0;
    }
}
