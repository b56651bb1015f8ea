/*
 * Kind of PIX key: phone, email, CPF/CNPJ, random key or bank details.
 */
namespace Mivorio.Empresarial.Entities.Entidades
{
    public enum TipoChavePix
    {
        Telefone = 1,
        Email = 2,
        CpfCnpj = 3,
        ChaveAleatoria = 4,
        DadosBancarios = 5
    }
}
