/*
 * Selects which kinds of movement an accounting export includes, with one bit per origin: account
 * transfers, daily postings, payables, receivables, received cheques, notes and requisitions.
 */
using System;

namespace Mivorio.Empresarial.Entities.Exportacoes.Belvevik.Enums
{
    /// <summary>
    /// Combine members with | and test them with &amp; or HasFlag; for example, NotasVenda |
    /// NotasCompra gives 0x2000 | 0x8000 = 0xA000.
    /// </summary>
    [Flags]
    public enum OrigemLancamentoContabil
    {
        TransferenciasEntreContasCorrentes = 0x02,
        SaidasLancamentoDiario = 0x08,
        SaidasViaContasAPagar = 0x20,
        EntradasViaContasAReceber = 0x80,
        EntradasLancamentosDiarios = 0x200,
        MovimentacoesChequesRecebidos = 0x800,
        NotasVenda = 0x2000,
        NotasCompra = 0x8000,
        OutrasNotas = 0x20000,
        Requisições = 0x80000,
        Todos = 0x02 | 0x08 | 0x20 | 0x80 | 0x200 | 0x800 | 0x2000 | 0x8000 | 0x20000 | 0x80000,
        // Other names the export and its repository use for the same origins.
        Transferencias = TransferenciasEntreContasCorrentes,
        LancamentosDiariosSaidas = SaidasLancamentoDiario,
        ContasAPagar = SaidasViaContasAPagar,
        ContasAReceber = EntradasViaContasAReceber,
        LancamentosDiariosEntradas = EntradasLancamentosDiarios,
        ChequesRecebidosMovimentacao = MovimentacoesChequesRecebidos,
        NotasVendas = NotasVenda,
        NotasCompras = NotasCompra,
        RequisicoesPecas = Requisições
    }
}
