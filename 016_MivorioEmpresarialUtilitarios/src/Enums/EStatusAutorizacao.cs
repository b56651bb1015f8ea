namespace Mivorio.Empresarial.Utilitarios.Enums
{
    /// <summary>
    /// Enum que representa o status de autorizacao
    /// </summary>
    public enum EStatusAutorizacao
    {
        /// <summary>
        /// Pendente is 0, so it is the default value of the type.
        /// </summary>
        Pendente = 0,

        Autorizado = 1,

        Reprovado = 2
    }
}
