namespace Mivorio.Empresarial.Entities.Cereais.Manifesto.Enum
{
    /// <summary>
    /// Verificar regras da transportadora pois podem variar na mesma sefaz do estado
    /// </summary>
    public enum StatusRetorno
    {
        /// <summary>
        /// Return status codes compared against the manifest service response.
        /// </summary>
        Sucesso = 135,
        NenhumDocumento = 137,
        Duplicidade = 573,
        Rejeicao = 641,
    }
}
