namespace Mivorio.ArquivosBancarios.Bancos.Banrisul.Entidade
{
    /// <summary>
    /// Segment A of a Banrisul CNAB 240 return (record type 3 at 8, "A" at 14). Its callers only
    /// count and list the segments, so it reads no field.
    /// </summary>
    [IdentificacaoRegistro(8, "3")]
    [IdentificacaoRegistro(14, "A")]
    public class RegistroDetalheBanrisulCnab240A
    {
    }
}
