namespace Mivorio.Empresarial.Utilitarios.Enums.Faturamento
{
    /// <summary>
    /// Kind of adjustment of a service item's tax base (NR_TIPO_AJUSTE), kept as its stored
    /// number; the code names no member yet.
    /// </summary>
    public enum ENFSeTipoAjusteBaseCalculo
    {
    }
}
