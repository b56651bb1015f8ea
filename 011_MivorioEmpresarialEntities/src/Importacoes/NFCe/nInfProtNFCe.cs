namespace Mivorio.Empresarial.Entities.Importacoes.NFCe
{
    /// <summary>
    /// Consumer invoice authorization protocol, as text: the same infProt fields as the NF-e's.
    /// </summary>
    public class nInfProtNFCe : NFe.nInfProt
    {
    }
}
