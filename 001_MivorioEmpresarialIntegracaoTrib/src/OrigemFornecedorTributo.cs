/*
 * Whether a tax supplier is an employee (1) or a third party (2).
 */
namespace Mivorio.Empresarial.IntegracaoTributario
{
    public enum OrigemFornecedorTributo
    {
        Funcionario = 1,
        Terceiro = 2,
    }
}
