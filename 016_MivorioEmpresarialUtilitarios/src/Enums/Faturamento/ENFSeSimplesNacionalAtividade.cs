namespace Mivorio.Empresarial.Utilitarios.Enums.Faturamento
{
    /// <summary>
    /// Atividade do Simples Nacional na configuração da NFS-e (NR_SIMPLES_NACIONAL_ATIVIDADE).
    /// Stored as its integer; no member is named by the code yet, 0 is what an unset column reads.
    /// </summary>
    public enum ENFSeSimplesNacionalAtividade
    {
        Nenhum = 0
    }
}
