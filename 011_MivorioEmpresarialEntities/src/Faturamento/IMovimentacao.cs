namespace Mivorio.Empresarial.Entities.Faturamento
{
    /// <summary>
    /// Anything with a posting code.
    /// </summary>
    public interface IMovimentacao
    {
        /// <summary>
        /// Lançamento ID - Código base de identificação do lançamento, não pode haver 2 códigos iguais podendo ser único ou composto por empresa e filial
        /// </summary>
        int Codigo { get; set; }
    }
}
