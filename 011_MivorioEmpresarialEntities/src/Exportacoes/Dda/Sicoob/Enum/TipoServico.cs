/*
 * Service-type codes for Sicoob DDA files, covering collection, reconciliation, payroll-deductible
 * loans, and payments to suppliers, taxes and salaries. The values are sparse, so a loop from the
 * lowest to the highest code passes undefined numbers.
 */
namespace Mivorio.Empresarial.Entities.Exportacoes.Dda.Sicoob.Enum
{
    public enum TipoServico
    {
        Cobranca = 1,
        BloqueioEltronico = 3,
        ConciliacaoBancaria = 4,
        Debito = 5,
        CustodiaCheques = 6,
        GestaoCaixa = 7,
        ConsultaInformacaoMargem = 8,
        AverbacaoConsignacaoRetencao = 9,
        PagamentoDividendos = 10,
        ManutencaoConsignacao = 11,
        ConsignacaoParcelas = 12,
        GlosaConsignacao = 13,
        ConsultaTributosPagar = 14,
        /// <summary>
        /// Codes jump from 14 to 20 here. PagamentoDividendos is 10 in this list but 4 in
        /// OperacoesCambio, so the two lists are not interchangeable.
        /// </summary>
        PagamentoFornecedor = 20,
        PagamentoContasTributosImpostos = 22,
        Compror = 25,
        ComprorRotativo = 26,
        AlegacaoSacado = 29,
        PagamentoSalarios = 30,
        PagamentoHonorarios = 32,
        PagamentoBolsaAuxilio = 33,
        PagamentoPrebenda = 34,
        Vendor = 40,
        VendorTermo = 41,
        PagamentoSinistroSegurados = 50,
        PagamentoDespesasViajanteTransito = 60,
        PagamentoAutorizado = 70,
        PagamentoCredenciados = 75,
        PagamentoRemuneracao = 77,
        PagamentoRepresentantes = 80,
        PagamentoBeneficios = 90,
        PagamentosDiversos = 98
    }
}
