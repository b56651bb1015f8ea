/*
 * Five note kinds numbered 0 to 4; Faturamento is the default.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum TipoNota
    {
        Faturamento = 0,
        Entrada = 1,
        OutrasNotas = 2,
        PDV = 3,
        Servico = 4
    }
}
