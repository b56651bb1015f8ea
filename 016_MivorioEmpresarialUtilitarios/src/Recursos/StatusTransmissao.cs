namespace Mivorio.Empresarial.Utilitarios.Recursos
{
    /// <summary>
    /// Outcome of a transmission, compared by number with the status stored for a transmitted prescription
    /// (EStatusReceituarioTransmissao: 0 to 3). Erro has no stored number anywhere: it takes the next free one.
    /// </summary>
    public enum StatusTransmissao
    {
        Erro = 4
    }
}
