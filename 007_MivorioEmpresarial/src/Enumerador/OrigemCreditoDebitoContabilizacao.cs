/*
 * NaoConfigurada at 0 is the default, and the seven other sources run from 1 to 7.
 */
namespace Mivorio.Empresarial.Enumerador
{
    public enum OrigemCreditoDebitoContabilizacao
    {
        NaoConfigurada = 0,
        Informada = 1,
        Cliente = 2,
        Fornecedor = 3,
        ProdutoServico = 4,
        Subgrupo = 5,
        ContaCorrente = 6,
        CustosAgregados = 7
    }
}
