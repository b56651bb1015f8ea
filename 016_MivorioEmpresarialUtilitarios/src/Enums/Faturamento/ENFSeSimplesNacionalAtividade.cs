namespace Mivorio.Empresarial.Utilitarios.Enums.Faturamento
{
    /// <summary>
    /// Simples Nacional activity of a service-invoice setting (NR_SIMPLES_NACIONAL_ATIVIDADE),
    /// kept as its stored number; the code names no member yet.
    /// </summary>
    public enum ENFSeSimplesNacionalAtividade
    {
    }
}
