namespace Mivorio.Empresarial.IntegracaoNfseNotaFacil.Entidades.Empresa
{
    /// <summary>
    /// Tax settings and city-hall login of the issuing company.
    /// </summary>
    public class Configuracoes
    {
        public int? NaturezaOperacao { get; set; }
        public int RegimeTributacao { get; set; }
        public int RegimeEspecialTributacao { get; set; }
        public string UsuarioPrefeitura { get; set; }
        public string SenhaPrefeitura { get; set; }
    }
}
