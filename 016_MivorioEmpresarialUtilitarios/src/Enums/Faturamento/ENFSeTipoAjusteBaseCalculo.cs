namespace Mivorio.Empresarial.Utilitarios.Enums.Faturamento
{
    /// <summary>
    /// Tipo de ajuste da base de cálculo de um item de NFS-e (NR_TIPO_AJUSTE).
    /// Stored as its integer; no member is named by the code yet, 0 is what an unset column reads.
    /// </summary>
    public enum ENFSeTipoAjusteBaseCalculo
    {
        Nenhum = 0
    }
}
