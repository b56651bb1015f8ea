namespace Mivorio.Empresarial.Utilitarios.Enums
{
    /// <summary>
    /// Enum que determina o tipo do imposto
    /// que está sendo tratado em impostos retidos de serviço
    /// </summary>
    public enum ETipoImposto
    {
        /// <summary>
        /// Numbering starts at 0, so IRRF is also the default value.
        /// </summary>
        IRRF = 0,
        PIS = 1,
        COFINS = 2,
        CSLL = 3,
        ISSQN = 4,
        INSS = 5
    }
}
