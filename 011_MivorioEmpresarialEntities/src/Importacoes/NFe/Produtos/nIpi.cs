namespace Mivorio.Empresarial.Entities.Importacoes.NFe.Produtos
{
    /// <summary>
    /// IPI of an item, as text; TipoIPI tells an IPITrib group from IPINT.
    /// </summary>
    public class nIpi
    {
        public string CST { get; set; }
        public string vBC { get; set; }
        public string pIPI { get; set; }
        public string qUnid { get; set; }
        public string vUnid { get; set; }
        public string vIPI { get; set; }
        public string vIPIDevol { get; set; }
        public bool TipoIPI { get; set; }
    }
}
