/*
 * Company type codes: 1 for CPF and 2 for CNPJ, with no zero member.
 */
namespace Mivorio.Empresarial.Negocios.Exportacoes.Remessas.Santander;

public enum ETipoEmpresa
{
    CPF = 1,
    CNPJ = 2
}
