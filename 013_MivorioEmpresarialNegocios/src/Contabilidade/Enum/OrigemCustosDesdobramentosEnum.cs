/*
 * Origin codes for cost breakdowns, one for each kind of source document or entry. Values run from
 * 0 to 25 with no gaps, and LancamentosContabeis jumps to 99, so a stored code between 26 and 98
 * matches no member.
 */
namespace Mivorio.Empresarial.Negocios.Contabilidade.Enum;

public enum OrigemCustosDesdobramentosEnum
{
    Nenhum = 0,
    NotasDeEntrada = 1,
    NotasDeVenda = 2,
    TitulosAPagar = 3,
    TitulosAReceber = 4,
    LancamentosDiarios = 5,
    Transferencias = 6,
    OutrasNotas = 7,
    OrdemDeServico = 8,
    Cte = 9,
    BaixaTitulosAPagar = 10,
    BaixaTitulosAReceber = 11,
    Pdv = 12,
    NotasDeEntradaItens = 13,
    TitulosAPagarParcelas = 14,
    TitulosAReceberParcelas = 15,
    Requisicao = 16,
    OrdemDeProducaoConsumo = 17,
    OrdemDeServicoItens = 18,
    OrdemDeCompra = 19,
    OrdemDeCompraItens = 20,
    ProjecaoFinanceira = 21,
    VeiculosHorasTrabalhadas = 22,
    NotasDeVendaServico = 23,
    OutrasNotasItens = 24,
    NotasDeVendaSimplificada = 25,
    LancamentosContabeis = 99
}
