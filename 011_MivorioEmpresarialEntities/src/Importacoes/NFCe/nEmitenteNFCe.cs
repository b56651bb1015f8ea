namespace Mivorio.Empresarial.Entities.Importacoes.NFCe
{
    /// <summary>
    /// Consumer invoice issuer, as text: the same emit and enderEmit fields as the NF-e's.
    /// </summary>
    public class nEmitenteNFCe : NFe.nEmitente
    {
    }
}
