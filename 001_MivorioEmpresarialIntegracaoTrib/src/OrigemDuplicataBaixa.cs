/*
 * Invoice kinds a duplicate settlement can come from: outgoing, incoming or other.
 */
namespace Mivorio.Empresarial.IntegracaoTributario
{
    public enum OrigemDuplicataBaixa
    {
        NotaSaida = 1,
        OutrasNotas = 2,
        NotaEntrada = 3,
    }
}
