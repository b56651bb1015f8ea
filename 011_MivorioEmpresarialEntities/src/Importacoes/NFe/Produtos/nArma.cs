namespace Mivorio.Empresarial.Entities.Importacoes.NFe.Produtos
{
    /// <summary>
    /// Weapon detail of an item, as text.
    /// </summary>
    public class nArma
    {
        public string tpArma { get; set; }
        public string nSerie { get; set; }
        public string nCano { get; set; }
        public string descr { get; set; }
    }
}
