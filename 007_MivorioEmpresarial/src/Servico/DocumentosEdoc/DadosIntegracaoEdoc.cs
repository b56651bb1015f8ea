/*
 * Holds integration settings: url and chave, three category strings named for DANFE, XML and
 * boleto, and an automatic-integration flag.
 */
namespace Mivorio.Empresarial.Servico.DocumentosEdoc
{
    public class DadosIntegracaoEdoc
    {
        #region Propriedades

        public string url { get; set; }
        public string chave { get; set; }
        public string categoriaDanfe { get; set; }
        public string categoriaXml { get; set; }
        public string categoriaBoleto { get; set; }
        public bool integrarAutomaticamente { get; set; }

        #endregion Propriedades
    }
}
