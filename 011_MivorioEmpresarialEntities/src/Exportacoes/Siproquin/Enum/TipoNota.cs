namespace Mivorio.Empresarial.Entities.Exportacoes.Siproquin.Enum
{
    /// <summary>
    /// Note type; 0 is purchase.
    /// </summary>
    public enum TipoNota
    {
        Compra = 0,
        Venda = 1,
        Outras = 2,
        // Named after the tables: purchase entries, invoices and other (issued) notes.
        Entrada = Compra,
        Faturamento = Venda,
        Emitida = Outras
    }
}
