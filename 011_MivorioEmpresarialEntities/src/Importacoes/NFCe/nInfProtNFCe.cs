namespace Mivorio.Empresarial.Entities.Importacoes.NFCe
{
    /// <summary>
    /// Consumer invoice authorization protocol, as text.
    /// </summary>
    public class nInfProtNFCe
    {
        public string tpAmb { get; set; }
        public string verAplic { get; set; }
        public string chNFe { get; set; }
        public string dhRecbto { get; set; }
        public string nProt { get; set; }
        public string cStat { get; set; }
        public string xMotivo { get; set; }
    }
}
