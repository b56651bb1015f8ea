namespace nMivorio.DeclaracaoImportacao.Entities
{
    /// <summary>
    /// Supplier of an import declaration, as the declaration service gives it; the code reads none
    /// of its fields yet.
    /// </summary>
    public class Fornecedor
    {
    }
}
