namespace Mivorio.Empresarial.Entities.Importacoes.NFe.Produtos
{
    /// <summary>
    /// Batch tracking of an item, as text.
    /// </summary>
    public class nRastro
    {
        public string nLote { get; set; }
        public string qLote { get; set; }
        public string dFab { get; set; }
        public string dVal { get; set; }
    }
}
