namespace Mivorio.Empresarial.Utilitarios.Enums.Cadastros
{
    /// <summary>
    /// Government body of a public purchase (tpEnteGov of gCompraGov); 0 when the document has
    /// none.
    /// </summary>
    public enum ETipoEnteGovernamental
    {
        Uniao = 1,
        Estado = 2,
        DistritoFederal = 3,
        Municipio = 4
    }
}
