/*
 * Holds the number, version, access key and registration fields as strings, with a nested
 * Importador; DataRegistro is text, so date parsing and format checks fall to callers.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class IdentificacaoDuimpConsultaCover
    {
        public string Numero { get; set; }
        public string Versao { get; set; }
        public ImportadorCover Importador { get; set; }
        public string DataRegistro { get; set; }
        public string ResponsavelRegistroNumero { get; set; }
        public string InformacaoComplementar { get; set; }
        public string ChaveAcesso { get; set; }
    }
}
