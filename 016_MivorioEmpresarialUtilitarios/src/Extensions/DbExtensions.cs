namespace Mivorio.Empresarial.Utilitarios.Extensions;

/// <summary>
/// Fornece métodos de extensão para simplificar operações comuns de acesso a dados,
/// incluindo conversão segura de valores retornados do banco de dados para tipos .NET.
/// </summary>
/// <remarks>
/// Os métodos desta classe são projetados para lidar com valores provenientes de objetos descritos como <see cref="object"/>,
/// tratando automaticamente casos como valores nulos (<see cref="DBNull"/>). Isso torna o código mais robusto e legível
/// ao manipular retornos de consultas de bancos de dados por meio de ADO.NET, sem a necessidade de verificações explícitas
/// diretamente no código-cliente.
/// </remarks>
public static class DbExtensions
{
    /// <summary>
    /// Converte um valor genérico do tipo <see cref="object"/> para um inteiro (<see cref="int"/>),
    /// retornando 0 caso o valor seja nulo, <see cref="DBNull.Value"/> ou inválido para conversão.
    /// </summary>
    /// <param name="value">O objeto que contém o valor a ser convertido.</param>
    /// <returns>
    /// O valor convertido em <see cref="int"/>.
    /// Retorna 0 se o valor for <c>null</c>, <see cref="DBNull.Value"/> ou não puder ser convertido.
    /// </returns>
    /// <remarks>
    /// Este método é especialmente útil ao lidar com resultados de banco de dados,
    /// onde os valores podem ser retornados como <see cref="object"/> e devem ser convertidos de forma segura.
    /// </remarks>
    public static int ToInt(this object value)
    {
        // Null and DBNull both map to 0, so a NULL column cannot be told apart from a stored zero.
        if (value == null || value == DBNull.Value) return 0;

        // A boxed int is returned directly, skipping the string round trip.
        if (value is int i) return i;

        // Anything else goes through its text form: "12" gives 12, while "12.5", long values above
        // int.MaxValue or non-numeric text all give 0.
        return int.TryParse(value.ToString(), out var result) ? result : 0;
    }
}
