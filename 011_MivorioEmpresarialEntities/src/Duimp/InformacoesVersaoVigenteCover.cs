/*
 * Numero, Versao and DataRegistro, all kept as strings without parsing.
 */
namespace Mivorio.Empresarial.Entities.Duimp
{
    public class InformacoesVersaoVigenteCover
    {
        public string Numero { get; set; }
        public string Versao { get; set; }
        public string DataRegistro { get; set; }
    }
}
