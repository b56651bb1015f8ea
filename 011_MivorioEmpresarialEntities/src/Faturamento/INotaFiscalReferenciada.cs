namespace Mivorio.Empresarial.Entities.Faturamento
{
    /// <summary>
    /// A note referenced by another note, identified by series and number.
    /// </summary>
    public interface INotaFiscalReferenciada
    {
        /// <summary>
        /// Série da nota (Código do serviço)
        /// </summary>
        string Serie { get; set; }
        /// <summary>
        /// Número da nota
        /// </summary>
        int CodigoNota { get; set; }
    }
}
